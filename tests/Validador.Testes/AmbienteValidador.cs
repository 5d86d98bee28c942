using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using ServicosSEF;
using Validador.Core.TO;
using Validador.Core.Util;
using Xunit;

namespace Validador.Testes
{
    /// <summary>
    /// The program's surroundings as a user has them: local folders (under a temporary
    /// XDG_DATA_HOME), the services stand-in, the validator library delivered by the update, and
    /// the test certificate (CN "EMPRESA TESTE LTDA:11222333000181").
    /// </summary>
    public class AmbienteValidador : IDisposable
    {
        public const string CabecalhoBom = "|0000|017|0|01062024|30062024|EMPRESA TESTE LTDA|11222333000181||DF|0734567800123|5300108|||A|1|";

        readonly IDisposable _servidor;

        public AmbienteValidador()
        {
            Raiz = Path.Combine(Path.GetTempPath(), "ValidadorTestes-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Raiz, "usuario"));
            HelperEstrutura.CriarEstruturaPastasLocais();
            Directory.CreateDirectory(Path.Combine(Raiz, "livros"));

            // Started off xunit's synchronization context, which the services would otherwise wait on.
            _servidor = Task.Run(() => ServidorSEF.Iniciar(18731, 18732, Path.Combine(Raiz, "sef"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "atualizacoes"))).Result;
            new Atualizador().ExecutarAtualizacao();
            HelperDLLNaoGerenciada.CarregarDLLValidador();

            Certificado = new TOCertificadoDigital(new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados", "certificado-teste.pfx"), "teste"));
        }

        public string Raiz { get; private set; }
        public TOCertificadoDigital Certificado { get; private set; }

        /// <summary>
        /// A book with the given header, a few records and the closing 9999 record.
        /// </summary>
        public Arquivo CriarLivro(string cabecalho)
        {
            var linhas = new[] { cabecalho, "|C100|0|1|00001|55|00|001|123|0|01062024|01062024|100,00|", "|C190|000|5102|18,00|100,00|100,00|18,00|" };
            var caminho = Path.Combine(Raiz, "livros", Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(caminho, string.Join("\r\n", linhas) + "\r\n|9999|" + (linhas.Length + 1) + "|\r\n");
            return new Arquivo(caminho);
        }

        public void Dispose()
        {
            _servidor.Dispose();
        }
    }

    [CollectionDefinition("Validador")]
    public class ColecaoValidador : ICollectionFixture<AmbienteValidador>
    {
    }
}
