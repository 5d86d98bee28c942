/*
 * Checks that text encrypted with the configured key, or with a given key, decrypts back to the
 * original. It also checks that text which is not a cipher comes back unchanged and that a missing
 * configuration parameter throws.
 */
using System;
using Symelix.CCR.Utilitarios;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class CriptografadorTestes
    {
        [Fact]
        public void TextoCifradoComAChaveDaConfiguracaoVolta()
        {
            string cifrado = "Livro fiscal 01/2024".Criptografar();
            Assert.NotEqual("Livro fiscal 01/2024", cifrado);
            Assert.Equal("Livro fiscal 01/2024", cifrado.Descriptografar());
        }

        [Fact]
        public void CifraAmigavelParaUrlEChaveCurtaCompletada()
        {
            string texto = new string('?', 19);
            // With the URL-friendly flag the output contains no "+" or "/". Decrypting with
            // "abczzzzz" works, which shows the short key "abc" is padded with "z" to eight
            // characters.
            string cifrado = Criptografador.Criptografar(texto, "abc", true);
            Assert.DoesNotContain("+", cifrado);
            Assert.DoesNotContain("/", cifrado);
            Assert.Equal(texto, Criptografador.Descriptografar(cifrado, "abczzzzz", true));
        }

        [Fact]
        public void TextoNaoCifradoVoltaComoEsta()
        {
            Assert.Equal("não é cifra", "não é cifra".Descriptografar());
        }

        [Fact]
        public void ParametroAusenteLancaErro()
        {
            // The error is the base Exception type, and its message names the missing key.
            var erro = Assert.Throws<Exception>(() => Configuracao.GetParametro("ChaveInexistente"));
            Assert.Contains("ChaveInexistente", erro.Message);
        }
    }
}
