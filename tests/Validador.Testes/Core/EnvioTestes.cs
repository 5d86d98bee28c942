/*
 * Exercises sending a validated book through FormEnvioArquivos against the services that the
 * shared AmbienteValidador fixture starts, then inspects what reached the upload folder and what
 * changed locally. Each test first validates a fresh book with Validado, then drives the send
 * dialog through Enviar and checks the single TOResultadoEnvio it records. The cases are a
 * successful send, a book edited after validation, and a certificate that may not send for the
 * header's taxpayer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Validador.Core.Service;
using Validador.Core.TO;
using Validador.Core.Util;
using Xunit;

namespace Validador.Testes.Core
{
    /// <summary>
    /// Being in the Validador collection lets these tests share one AmbienteValidador, and xunit
    /// does not run them in parallel with the other classes that use its folders, ports and
    /// environment variables.
    /// </summary>
    [Collection("Validador")]
    public class EnvioTestes
    {
        readonly AmbienteValidador _ambiente;

        public EnvioTestes(AmbienteValidador ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// The default header is the one whose taxpayer matches the fixture's certificate. The
        /// validation result is not checked here, so a test that depends on success asserts it
        /// itself.
        /// </summary>
        Arquivo Validado(string cabecalho = AmbienteValidador.CabecalhoBom)
        {
            var arquivo = _ambiente.CriarLivro(cabecalho);
            ServiceValidacao.ValidarArquivos(new List<Arquivo> { arquivo }, _ambiente.Certificado);
            return arquivo;
        }

        /// <summary>
        /// The result is read after ShowDialog returns. Assert.Single fails unless the form
        /// recorded exactly one result for the one book it was given, and returns that result.
        /// </summary>
        TOResultadoEnvio Enviar(Arquivo arquivo)
        {
            using (var form = new FormEnvioArquivos(new List<Arquivo> { arquivo }, _ambiente.Certificado))
            {
                form.ShowDialog();
                return Assert.Single(form.ResultadosProcessamento);
            }
        }

        [Fact]
        public void LivroAssinadoCompactadoComSenhaChegaInteiroEResumoGanhaDadosDoEnvio()
        {
            var arquivo = Validado();

            var resultado = Enviar(arquivo);

            // The exception text is the assertion message, so a failed send shows its cause.
            Assert.True(resultado.Sucesso, resultado.Excecao?.ToString());
            // Finds the upload whose .txt companion mentions this book's generated name, so
            // uploads from other tests in the same folder do not interfere. Single fails if no
            // file or more than one file matches.
            var dados = Directory.GetFiles(Path.Combine(_ambiente.Raiz, "sef", "uploads"), "*.txt").Single(f => File.ReadAllText(f).Contains(arquivo.NomeGeradoParaOArquivo));
            using (var zip = new ZipFile(Path.ChangeExtension(dados, ".zip")))
            {
                // Reading the entry without a password must throw, which shows the archive is
                // encrypted.
                Assert.Throws<ZipException>(() => zip.GetInputStream(zip[0]));

                zip.Password = Seguranca.SenhaCompressao;
                Assert.Equal(arquivo.NomeGeradoParaOArquivo + ".xml", zip[0].Name);
                // Whitespace is kept because dropping it would change the signed content and make
                // CheckSignature fail.
                var assinado = new XmlDocument { PreserveWhitespace = true };
                assinado.Load(zip.GetInputStream(zip[0]));
                var assinatura = new SignedXml(assinado);
                assinatura.LoadXml((XmlElement)assinado.GetElementsByTagName("Signature")[0]);
                // Passing true checks only the signature against the certificate's key, without
                // validating the certificate chain.
                Assert.True(assinatura.CheckSignature(_ambiente.Certificado.X509, true));
                // The Conteudo element carries the original book in Base64, so decoding it must
                // give back the file byte for byte.
                Assert.Equal(File.ReadAllBytes(arquivo.CaminhoENome), Convert.FromBase64String(assinado.DocumentElement["Conteudo"].InnerText));
            }

            // The summary is stored encrypted. After the send it gains a DadosEnvio section with
            // the generated name and the certificate's CNPJ.
            var resumo = XDocument.Parse(HelperCriptografia.Descriptografar(File.ReadAllBytes(arquivo.CaminhoENomeResumoLivro)));
            Assert.Equal(arquivo.NomeGeradoParaOArquivo, (string)resumo.Root.Element("DadosEnvio").Element("NomeArquivo"));
            Assert.Equal("11222333000181", (string)resumo.Root.Element("DadosEnvio").Element("DadosCertificado"));
            // A sent book drops out of the list of validated books and loses its validated copy.
            Assert.DoesNotContain(HelperXml.ListarArquivosValidados(), a => a.CaminhoENome == arquivo.CaminhoENome);
            Assert.False(File.Exists(arquivo.CaminhoENomeValidado));
        }

        [Fact]
        public void LivroAlteradoAposAValidacaoERecusado()
        {
            var arquivo = Validado();
            // Appending a line to the validated copy changes its content after validation and
            // leaves the original untouched.
            File.AppendAllText(arquivo.CaminhoENomeValidado, "|C100|alterado|\r\n");

            var resultado = Enviar(arquivo);

            Assert.False(resultado.Sucesso);
            Assert.Equal("O conteúdo do arquivo foi alterado após a validação. Ele deverá ser validado novamente.", resultado.Excecao.Message);
            // A refused send also deletes the validated copy and the summary, so the book has to
            // be validated again.
            Assert.False(File.Exists(arquivo.CaminhoENomeValidado));
            Assert.False(File.Exists(arquivo.CaminhoENomeResumoLivro));
        }

        [Fact]
        public void CertificadoSemProcuracaoDoContribuinteERecusadoSemEnvio()
        {
            // Swapping in another CNPJ and state registration gives a header for a different
            // taxpayer. Validation still accepts it, as the next line checks.
            var arquivo = Validado(AmbienteValidador.CabecalhoBom.Replace("11222333000181", "06990590000123").Replace("0734567800123", "0734567800549"));
            Assert.True(arquivo.ValidadoComSucesso);

            var resultado = Enviar(arquivo);

            // Unlike the altered-book case, this refusal leaves the validated copy in place.
            Assert.Equal("O certificado digital 11.222.333/0001-81 não possui poderes para a entrega do arquivo do contribuinte de CF/DF0734567800549", resultado.Excecao.Message);
            Assert.True(File.Exists(arquivo.CaminhoENomeValidado));
        }
    }
}
