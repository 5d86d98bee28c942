/*
 * Fetches manifesto.xml from the configured address. For each file it lists, the copy in DirBin is
 * kept if its SHA-256 matches; otherwise the file is downloaded and its hash is checked again. The
 * first failure ends the run with an exception, and files already handled stay as they are.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Validador.Core.TO;
using Validador.Core.Util;

namespace Validador
{
    /// <summary>
    /// Brings the files listed in the update server's manifest into HelperEstrutura.DirBin,
    /// downloading only those that are missing or whose hash differs.
    /// </summary>
    public class Atualizador
    {
        /// <summary>
        /// File names are appended to this value as is, so it must end with a slash.
        /// </summary>
        readonly string _enderecoAtualizacao = ConfigurationManager.AppSettings["EnderecoAtualizacao"];

        public void ExecutarAtualizacao()
        {
            using (var cliente = new WebClient())
            {
                foreach (var arquivo in BaixarManifesto(cliente))
                {
                    // The manifest name was cut down to its file name, so downloads land only in
                    // DirBin.
                    var caminho = Path.Combine(HelperEstrutura.DirBin, arquivo.Nome);

                    // The hashes are compared as exact strings against GerarHashDeArquivo's
                    // uppercase hex, so the manifest must use the same form.
                    if (File.Exists(caminho) && HelperCriptografia.GerarHashDeArquivo(caminho) == arquivo.Hash)
                    {
                        continue;
                    }

                    try
                    {
                        // DownloadFile writes over any local copy.
                        cliente.DownloadFile(_enderecoAtualizacao + arquivo.Nome, caminho);
                    }
                    catch (Exception ex)
                    {
                        throw new AtualizacoesDownloadExcecao("Não foi possível baixar o arquivo de atualização " + arquivo.Nome + ".", ex);
                    }

                    // A complete download whose hash differs stays on disk. A DLL raises
                    // DllCorrompidaExcecao; any other type raises AtualizacoesDownloadExcecao.
                    if (HelperCriptografia.GerarHashDeArquivo(caminho) != arquivo.Hash)
                    {
                        if (arquivo.Tipo == TipoArquivo.DLL)
                        {
                            throw new DllCorrompidaExcecao("O arquivo " + arquivo.Nome + " foi baixado corrompido.");
                        }
                        throw new AtualizacoesDownloadExcecao("O arquivo de atualização " + arquivo.Nome + " foi baixado com conteúdo diferente do esperado.");
                    }
                }
            }
        }

        ArquivoAtualizacao[] BaixarManifesto(WebClient cliente)
        {
            try
            {
                // The whole manifest is read into memory before it is parsed.
                using (var manifesto = new MemoryStream(cliente.DownloadData(_enderecoAtualizacao + "manifesto.xml")))
                {
                    // An unknown or missing TipoArquivo makes Enum.Parse throw. That case, a
                    // missing root and any network error all surface as DownloadXmlExcecao.
                    return XDocument.Load(manifesto).Root.Elements("Arquivo")
                                    .Select(arquivo => new ArquivoAtualizacao
                                                       {
                                                           Nome = Path.GetFileName((string)arquivo.Attribute("Nome")),
                                                           Tipo = (TipoArquivo)Enum.Parse(typeof(TipoArquivo), (string)arquivo.Attribute("TipoArquivo")),
                                                           Hash = (string)arquivo.Attribute("Hash")
                                                       })
                                    .ToArray();
                }
            }
            catch (Exception ex)
            {
                throw new DownloadXmlExcecao("Não foi possível obter a lista de atualizações.", ex);
            }
        }

        class ArquivoAtualizacao
        {
            public string Nome;
            public TipoArquivo Tipo;
            public string Hash;
        }
    }
}
