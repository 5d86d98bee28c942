/*
 * Keeps the record of validated books in ArquivosValidados.xml, one Arquivo element per
 * CaminhoENome, and rebuilds Arquivo objects from it. It also decrypts a book's summary, appends
 * the sending data and encrypts it again, and reads and writes the XML-serialized Configuracao.
 * Each method loads its file afresh and saves it whole, so no state is kept between calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Validador.Core.Enums;
using Validador.Core.Modelo;
using Validador.Core.TO;

namespace Validador.Core.Util
{
    /// <summary>
    /// The local XML records: the files validated and not yet sent, and the configuration.
    /// </summary>
    public static class HelperXml
    {
        static string PathArquivosValidados => Path.Combine(HelperEstrutura.DirDadosEncrypt, "ArquivosValidados.xml");
        static string PathConfiguracao => Path.Combine(HelperEstrutura.DirBase, "Configuracao.xml");

        static XDocument CarregarArquivosValidados()
        {
            // A missing file reads as an empty root, so the first add creates the file.
            return File.Exists(PathArquivosValidados) ? XDocument.Load(PathArquivosValidados) : new XDocument(new XElement("ArquivosValidados"));
        }

        public static void AdicionarArquivoValidadoNoXml(string dataHoraValidacao, string caminhoENome, string caminhoENomeValidado, string hash, string nomeGerado, bool validado)
        {
            var xml = CarregarArquivosValidados();
            // Any earlier record for the same path is dropped first, so each path keeps at most
            // one record and the latest call wins.
            xml.Root.Elements("Arquivo").Where(e => (string)e.Attribute("CaminhoENome") == caminhoENome).Remove();
            xml.Root.Add(new XElement("Arquivo",
                new XAttribute("DataHoraValidacao", dataHoraValidacao),
                new XAttribute("CaminhoENome", caminhoENome),
                new XAttribute("CaminhoENomeValidado", caminhoENomeValidado),
                new XAttribute("Hash", hash),
                new XAttribute("NomeGerado", nomeGerado),
                new XAttribute("Validado", validado)));
            xml.Save(PathArquivosValidados);
        }

        public static void RemoverArquivoValidadoDoXml(string caminhoENome)
        {
            var xml = CarregarArquivosValidados();
            xml.Root.Elements("Arquivo").Where(e => (string)e.Attribute("CaminhoENome") == caminhoENome).Remove();
            xml.Save(PathArquivosValidados);
        }

        /// <summary>
        /// The recorded files whose validated copy still exists. A book moved or deleted since is read
        /// from that copy.
        /// </summary>
        public static List<Arquivo> ListarArquivosValidados()
        {
            var arquivos = new List<Arquivo>();
            // Only records saved with validado true are listed; a record without a Validado
            // attribute makes the bool cast throw.
            foreach (var registro in CarregarArquivosValidados().Root.Elements("Arquivo").Where(e => (bool)e.Attribute("Validado")))
            {
                var caminhoENome = (string)registro.Attribute("CaminhoENome");
                var caminhoENomeValidado = (string)registro.Attribute("CaminhoENomeValidado");
                // Records whose validated copy is gone are skipped but stay in the file.
                if (!File.Exists(caminhoENomeValidado))
                    continue;

                // The constructor reads the 0000 header from whichever copy exists, and the
                // initializer then restores the recorded path and name, so the derived paths still
                // use the original file name. If either copy's header is invalid the constructor
                // throws and the whole listing fails. Example: a deleted C:\L\a.txt is read from
                // its a.txt.validado copy but still reports CaminhoENome C:\L\a.txt.
                arquivos.Add(new Arquivo(File.Exists(caminhoENome) ? caminhoENome : caminhoENomeValidado)
                {
                    CaminhoENome = caminhoENome,
                    Nome = Path.GetFileName(caminhoENome),
                    Hash = (string)registro.Attribute("Hash"),
                    NomeGeradoParaOArquivo = (string)registro.Attribute("NomeGerado"),
                    DataHoraValidacao = (string)registro.Attribute("DataHoraValidacao"),
                    ValidadoComSucesso = true,
                    Situacao = SituacaoArquivo.Validado
                });
            }
            return arquivos;
        }

        /// <summary>
        /// Adds the sending data to the book's encrypted summary.
        /// </summary>
        public static void AtualizarResumoLivroComEnvio(string caminhoResumoLivro, TODadosEnvio dadosEnvio)
        {
            var resumo = new XmlDocument();
            // The file holds the text from HelperCriptografia.Criptografar, so it is decrypted
            // before it is parsed.
            resumo.LoadXml(HelperCriptografia.Descriptografar(File.ReadAllBytes(caminhoResumoLivro)));

            var envio = resumo.CreateElement("DadosEnvio");
            foreach (var propriedade in typeof(TODadosEnvio).GetProperties())
            {
                // One element per public property of TODadosEnvio, in the order GetProperties
                // returns them; a null value becomes an empty element. The cast assumes every
                // property is a string.
                envio.AppendChild(resumo.CreateElement(propriedade.Name)).InnerText = (string)propriedade.GetValue(dadosEnvio) ?? string.Empty;
            }
            // Each call appends another DadosEnvio, so sending twice leaves two of them.
            resumo.DocumentElement.AppendChild(envio);

            // The file is overwritten with the re-encrypted XML.
            File.WriteAllBytes(caminhoResumoLivro, HelperCriptografia.Criptografar(resumo.OuterXml));
        }

        public static Configuracao DadosConfiguracao
        {
            get
            {
                // Without a saved file the defaults apply, such as QuantidadeErros = 100.
                if (!File.Exists(PathConfiguracao))
                    return new Configuracao();

                using (var leitor = File.OpenRead(PathConfiguracao))
                {
                    // Every read deserializes a new object, so changes to a returned instance are
                    // kept only when it is assigned back.
                    return (Configuracao)new XmlSerializer(typeof(Configuracao)).Deserialize(leitor);
                }
            }
            set
            {
                // File.Create truncates an existing file before the new configuration is written.
                using (var escritor = File.Create(PathConfiguracao))
                {
                    new XmlSerializer(typeof(Configuracao)).Serialize(escritor, value);
                }
            }
        }
    }
}
