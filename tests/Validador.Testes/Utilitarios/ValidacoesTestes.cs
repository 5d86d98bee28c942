/*
 * Checks CPF and CNPJ check digits, email, password and digits-only formats, and bank agency and
 * account digits that may be letters.
 */
using System;
using System.Threading.Tasks;
using Symelix.CCR.Utilitarios;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class ValidacoesTestes
    {
        [Fact]
        public void CpfCnpjValidosSaoAceitos()
        {
            Assert.True("52998224725".ValidarCpfOuCnpj());
            Assert.True("11444777000161".ValidarCpfOuCnpj());
        }

        [Fact]
        public void CpfVerificaOsDoisDigitosEODigitoZero()
        {
            // For 123456789 the first weighted sum is 210, and 210 mod 11 = 1, which is below 2,
            // so the first check digit is 0. The second sum is 255, and 255 mod 11 = 2, giving 11
            // - 2 = 9.
            Assert.True("12345678909".ValidarCPF());
            // Changing the first check digit, changing the second, or dropping a digit each makes
            // the CPF fail.
            Assert.False("52998224735".ValidarCPF());
            Assert.False("52998224726".ValidarCPF());
            Assert.False("5299822472".ValidarCPF());
        }

        [Fact]
        public void CnpjRejeitaZerosEDigitoErrado()
        {
            // All zeros is rejected even though its check digits would both come out as 0.
            // Changing either check digit also fails.
            Assert.False("00000000000000".ValidarCNPJ());
            Assert.False("11444777000162".ValidarCNPJ());
            Assert.False("11444777000171".ValidarCNPJ());
        }

        [Fact]
        public async Task FormatosDeEmailSenhaENumero()
        {
            Assert.True("fulano.tal@exemplo.com.br".ValidarEmail());
            Assert.False("fulano@exemplo".ValidarEmail());
            // These two addresses are checked on a worker task with a 10-second limit, so a
            // pattern that is slow to reject them fails the test instead of hanging it.
            var enderecoLongo = Task.Run(() => "fulanodetalsilvasantosoliveira".ValidarEmail() || "fulano@contabilidadesilvasantosoliveira".ValidarEmail());
            Assert.Same(enderecoLongo, await Task.WhenAny(enderecoLongo, Task.Delay(TimeSpan.FromSeconds(10))));
            Assert.False(await enderecoLongo);
            Assert.False("senha 123".ValidarSenha());
            Assert.False("12a".ValidarSomenteNumero());
        }

        [Fact]
        public void DigitosBancariosComLetra()
        {
            // Agency 0006 takes the letter X as its check digit, and 0 is refused.
            Assert.True(Validacoes.validaBBAgencia("0006-X"));
            Assert.False(Validacoes.validaBBAgencia("0006-0"));
            // Account 0000006 accepts both P and 0 as its digit, but not 1.
            Assert.True(Validacoes.validaBradescoContaCorrente("0000006-P"));
            Assert.True(Validacoes.validaBradescoContaCorrente("0000006-0"));
            Assert.False(Validacoes.validaBradescoContaCorrente("0000006-1"));
        }
    }
}
