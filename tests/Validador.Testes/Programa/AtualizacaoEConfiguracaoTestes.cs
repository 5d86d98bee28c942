/*
 * Checks that the updater restores the validator library when it is missing from the local bin
 * folder. It also checks that the configured error limit reaches the validator and caps the number
 * of errors reported.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Validador.Core.Enums;
using Validador.Core.Modelo;
using Validador.Core.Service;
using Validador.Core.TO;
using Validador.Core.Util;
using Xunit;

namespace Validador.Testes.Programa
{
    [Collection("Validador")]
    public class AtualizacaoEConfiguracaoTestes
    {
        readonly AmbienteValidador _ambiente;

        public AtualizacaoEConfiguracaoTestes(AmbienteValidador ambiente)
        {
            _ambiente = ambiente;
        }

        [Fact]
        public void AtualizacaoBaixaDeNovoOValidadorQueFaltaNaPastaLocal()
        {
            var biblioteca = Path.Combine(HelperEstrutura.DirBin, HelperDLLNaoGerenciada.NomeDLLValidador);
            var hash = HelperCriptografia.GerarHashDeArquivo(biblioteca);
            // Moving the library aside leaves the folder without the file and keeps the original.
            // The hash taken beforehand proves that the restored copy is identical.
            File.Move(biblioteca, biblioteca + ".anterior");

            new Atualizador().ExecutarAtualizacao();

            Assert.Equal(hash, HelperCriptografia.GerarHashDeArquivo(biblioteca));
        }

        [Fact]
        public void QuantidadeDeErrosConfiguradaChegaAoValidador()
        {
            var arquivo = _ambiente.CriarLivro(AmbienteValidador.CabecalhoBom);
            // Several malformed lines and a 9999 count of 9 for five lines give the validator more
            // errors than the limit of two.
            File.WriteAllLines(arquivo.CaminhoENome, new[] { AmbienteValidador.CabecalhoBom, "sem delimitador", "|C1|", "outra linha", "|9999|9|" });
            // DadosConfiguracao is shared static state, so the finally block restores a default
            // Configuracao for the other tests in the collection.
            HelperXml.DadosConfiguracao = new Configuracao { QuantidadeErros = 2 };
            try
            {
                var resultado = ServiceValidacao.ValidarArquivos(new List<Arquivo> { arquivo }, _ambiente.Certificado).Single();

                Assert.Equal(ResultadoValidacao.Erros, resultado.Resultado);
                // Exactly two "--@ ERRO" markers show that the validator stopped at the configured
                // count.
                Assert.Equal(2, Regex.Matches(resultado.LogValidacao, "--@ ERRO").Count);
            }
            finally
            {
                HelperXml.DadosConfiguracao = new Configuracao();
            }
        }
    }
}
