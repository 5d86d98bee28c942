/*
 * Runs ServiceValidacao.ValidarArquivos on single books built by the shared fixture and checks the
 * outcome, the log, the validated copy and the register of validated books. The good header
 * passes. The other tests alter the header to reach different failures: a CNPJ that does not match
 * the registration, a period the validator rejects, a missing company name, and a taxpayer pair
 * the services refuse.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Validador.Core.Enums;
using Validador.Core.Service;
using Validador.Core.TO;
using Validador.Core.Util;
using Xunit;

namespace Validador.Testes.Core
{
    [Collection("Validador")]
    public class ValidacaoTestes
    {
        readonly AmbienteValidador _ambiente;

        public ValidacaoTestes(AmbienteValidador ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// Assert.Single fails unless exactly one result comes back for the one book, and returns
        /// that result.
        /// </summary>
        TOResultadoValidacao Validar(Arquivo arquivo)
        {
            return Assert.Single(ServiceValidacao.ValidarArquivos(new List<Arquivo> { arquivo }, _ambiente.Certificado));
        }

        [Fact]
        public void LivroBomEValidadoECopiadoComResumoLogERegistro()
        {
            var arquivo = _ambiente.CriarLivro(AmbienteValidador.CabecalhoBom);

            var resultado = Validar(arquivo);

            Assert.Equal(ResultadoValidacao.Sucesso, resultado.Resultado);
            // On success the validated copy holds the same text as the original.
            Assert.Equal(File.ReadAllText(arquivo.CaminhoENome), File.ReadAllText(arquivo.CaminhoENomeValidado));
            Assert.Contains("validado com sucesso", File.ReadAllText(arquivo.CaminhoENomeLogValidacao));

            // The generated name has 56 characters. It starts with LFE, then the state
            // registration, the CNPJ, the period as MMYYYY and then 01. The period 062024 comes
            // from the header's start date 01062024.
            Assert.Equal(56, arquivo.NomeGeradoParaOArquivo.Length);
            Assert.StartsWith("LFE0734567800123" + "11222333000181" + "062024" + "01", arquivo.NomeGeradoParaOArquivo);

            // A freshly validated book has no Retorno element in its decrypted summary, only book
            // data such as the company name.
            var resumo = XDocument.Parse(HelperCriptografia.Descriptografar(File.ReadAllBytes(arquivo.CaminhoENomeResumoLivro)));
            Assert.Equal("EMPRESA TESTE LTDA", (string)resumo.Root.Element("DadosLivro").Element("NomeEmpresa"));
            Assert.Null(resumo.Root.Element("Retorno"));

            // The register must hold exactly one entry for this path, with the same hash and
            // generated name as the Arquivo object.
            var registrado = Assert.Single(HelperXml.ListarArquivosValidados(), a => a.CaminhoENome == arquivo.CaminhoENome);
            Assert.Equal(arquivo.Hash, registrado.Hash);
            Assert.Equal(arquivo.NomeGeradoParaOArquivo, registrado.NomeGeradoParaOArquivo);
        }

        [Fact]
        public void InscricaoDeOutroContribuinteNaoChegaAoValidador()
        {
            // Only the CNPJ changes and the state registration stays, so the pair no longer
            // belongs to one taxpayer. The message must appear both in the returned log and in the
            // log file, and no validated copy is written.
            var arquivo = _ambiente.CriarLivro(AmbienteValidador.CabecalhoBom.Replace("11222333000181", "11444777000161"));

            var resultado = Validar(arquivo);

            Assert.Equal(ResultadoValidacao.Erros, resultado.Resultado);
            Assert.Contains("não pertencem ao mesmo contribuinte", resultado.LogValidacao);
            Assert.Contains("não pertencem ao mesmo contribuinte", File.ReadAllText(arquivo.CaminhoENomeLogValidacao));
            Assert.False(File.Exists(arquivo.CaminhoENomeValidado));
        }

        [Fact]
        public void LivroRejeitadoPeloValidadorTrazOsErrosSemCopiaValidada()
        {
            // Moving the end date into the following month gives a header that the validator
            // itself rejects. It reports the error with its "--@ ERRO. Linha 1" marker, which
            // points at the header line.
            var arquivo = _ambiente.CriarLivro(AmbienteValidador.CabecalhoBom.Replace("|01062024|30062024|", "|01062024|31072024|"));

            var resultado = Validar(arquivo);

            Assert.Equal(ResultadoValidacao.Erros, resultado.Resultado);
            Assert.Contains("--@ ERRO. Linha 1", resultado.LogValidacao);
            Assert.False(File.Exists(arquivo.CaminhoENomeValidado));
            Assert.DoesNotContain(HelperXml.ListarArquivosValidados(), a => a.CaminhoENome == arquivo.CaminhoENome);
        }

        [Fact]
        public void SimplesNacionalComCamposInvalidosNaoChegaAoValidador()
        {
            // This header leaves the company name empty. The check that catches it runs before the
            // validator, so the log carries no "Linha" marker.
            var arquivo = _ambiente.CriarLivro("|0000|017|0|01062024|30062024||11444777000161||DF|0734567800204|5300108|||A|1|");

            var resultado = Validar(arquivo);

            Assert.Equal(ResultadoValidacao.Erros, resultado.Resultado);
            Assert.Contains("nome empresarial não foi informado", resultado.LogValidacao);
            Assert.DoesNotContain("Linha", resultado.LogValidacao);
        }

        [Fact]
        public void InscricaoBaixadaERejeitada()
        {
            // A CNPJ and registration that match each other, yet validation fails with a message
            // about another registration in the fiscal register.
            var arquivo = _ambiente.CriarLivro(AmbienteValidador.CabecalhoBom.Replace("11222333000181", "45723174000110").Replace("0734567800123", "0734567800387"));

            var resultado = Validar(arquivo);

            Assert.Equal(ResultadoValidacao.Erros, resultado.Resultado);
            Assert.Contains("possuir outra inscrição no cadastro fiscal", resultado.LogValidacao);
        }
    }
}
