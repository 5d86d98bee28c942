// Stand-in for the tax office's records behind its SOAP services: the taxpayers of contribuintes.xml,
// the numbered file registrations, the received uploads and the error reports, all kept in the data folder.
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Linq;
using Validador.Core.SvcValidarLivro;

namespace ServicosSEF
{
    public class RepositorioSEF
    {
        readonly string _pastaDados;
        readonly object _travaRegistros = new object();

        public RepositorioSEF(string pastaDados)
        {
            _pastaDados = pastaDados;
            Directory.CreateDirectory(PastaUploads);
            Directory.CreateDirectory(PastaExcecoes);
        }

        string PastaUploads => Path.Combine(_pastaDados, "uploads");

        string PastaExcecoes => Path.Combine(_pastaDados, "excecoes");

        string CaminhoRegistros => Path.Combine(_pastaDados, "registros.xml");

        /// <summary>
        /// A contribuintes.xml in the data folder replaces the one shipped beside the program.
        /// </summary>
        string CaminhoContribuintes
        {
            get
            {
                string caminho = Path.Combine(_pastaDados, "contribuintes.xml");
                return File.Exists(caminho) ? caminho : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "contribuintes.xml");
            }
        }

        /// <summary>
        /// The taxpayer's element, read from the file on each call; null for an unknown CF/DF.
        /// </summary>
        public XElement PegarContribuinte(string cfdf)
        {
            return XDocument.Load(CaminhoContribuintes).Root.Elements("Contribuinte").FirstOrDefault(c => (string)c.Attribute("CFDF") == cfdf);
        }

        public int InserirRegistro(string nomeArquivo, string extensao)
        {
            lock (_travaRegistros)
            {
                XDocument registros = File.Exists(CaminhoRegistros) ? XDocument.Load(CaminhoRegistros) : new XDocument(new XElement("Registros"));
                int codigo = registros.Root.Elements("Registro").Select(r => (int)r.Attribute("Codigo")).DefaultIfEmpty(0).Max() + 1;
                registros.Root.Add(new XElement("Registro",
                    new XAttribute("Codigo", codigo),
                    new XAttribute("NomeArquivo", nomeArquivo),
                    new XAttribute("Extensao", extensao ?? string.Empty),
                    new XAttribute("DataHora", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"))));
                registros.Save(CaminhoRegistros);
                return codigo;
            }
        }

        bool RegistroExiste(int codigo)
        {
            lock (_travaRegistros)
            {
                return File.Exists(CaminhoRegistros) && XDocument.Load(CaminhoRegistros).Root.Elements("Registro").Any(r => (int)r.Attribute("Codigo") == codigo);
            }
        }

        /// <summary>
        /// Keeps the bytes as uploads/codigo.zip and the complementary data as uploads/codigo.txt. The .txt is
        /// written only once every announced byte has arrived, so its presence marks a complete upload.
        /// </summary>
        public void ReceberUpload(int codigo, string dadosComplementares, long tamanhoEmBytes, Stream conteudo)
        {
            if (!RegistroExiste(codigo))
                throw new FaultException(string.Format("O registro de arquivo {0} não existe.", codigo));

            string caminhoZip = Path.Combine(PastaUploads, codigo + ".zip");
            string caminhoDados = Path.Combine(PastaUploads, codigo + ".txt");
            File.Delete(caminhoDados);

            long bytesRecebidos;
            try
            {
                using (FileStream arquivo = File.Create(caminhoZip))
                {
                    conteudo.CopyTo(arquivo);
                    bytesRecebidos = arquivo.Length;
                }
            }
            catch
            {
                File.Delete(caminhoZip);
                throw;
            }

            if (bytesRecebidos != tamanhoEmBytes)
            {
                File.Delete(caminhoZip);
                throw new FaultException(string.Format("Envio do registro {0} incompleto: recebidos {1} de {2} bytes.", codigo, bytesRecebidos, tamanhoEmBytes));
            }

            File.WriteAllText(caminhoDados, dadosComplementares ?? string.Empty);
        }

        public bool UploadCompleto(int codigo)
        {
            return File.Exists(Path.Combine(PastaUploads, codigo + ".zip")) && File.Exists(Path.Combine(PastaUploads, codigo + ".txt"));
        }

        public void GravarExcecao(MensagemExcecao excecao)
        {
            string caminho = Path.Combine(PastaExcecoes, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N") + ".xml");
            using (FileStream arquivo = File.Create(caminho))
            {
                new DataContractSerializer(typeof(MensagemExcecao)).WriteObject(arquivo, excecao);
            }
        }
    }
}
