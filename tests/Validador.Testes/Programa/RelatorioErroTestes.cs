/*
 * Builds the exception report that the error form sends and submits it through ClienteValidacaoLVR
 * with the fixture's certificate. It then reads back the file the local services stored under
 * sef/excecoes, to confirm that the message, the details and the certificate's document arrived
 * unchanged.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Validador.Core.ServiceReferences;
using Validador.Core.SvcValidarLivro;
using Xunit;

namespace Validador.Testes.Programa
{
    [Collection("Validador")]
    public class RelatorioErroTestes
    {
        readonly AmbienteValidador _ambiente;

        public RelatorioErroTestes(AmbienteValidador ambiente)
        {
            _ambiente = ambiente;
        }

        [Fact]
        public async Task ErroReportadoFicaGuardadoComMensagemEDetalhes()
        {
            // A GUID in the message lets the stored file be told apart from reports left there by
            // other runs.
            var excecao = new InvalidOperationException("Falha de teste " + Guid.NewGuid().ToString("N"));
            var certificado = _ambiente.Certificado;
            // The message FormErro's "Reportar" builds.
            var mensagem = new MensagemExcecao
                           {
                               Mensagem = excecao.Message,
                               Detalhes = excecao.ToString(),
                               DocumentoCertificado = certificado.isECnpj(certificado.X509) ? certificado.cnpj : certificado.CPF
                           };

            // The call runs on a thread-pool thread, as in the fixture's startup, which keeps it
            // off xunit's synchronization context.
            await Task.Run(() =>
            {
                using (var cliente = new ClienteValidacaoLVR(certificado))
                {
                    cliente.IncluirRegistroExcecao(mensagem);
                }
            });

            var guardada = Assert.Single(Directory.GetFiles(Path.Combine(_ambiente.Raiz, "sef", "excecoes")), f => File.ReadAllText(f).Contains(excecao.Message));
            using (var arquivo = File.OpenRead(guardada))
            {
                // The stored file is the DataContract serialization of the received
                // MensagemExcecao, so the same serializer reads it back.
                var recebida = (MensagemExcecao)new DataContractSerializer(typeof(MensagemExcecao)).ReadObject(arquivo);
                Assert.Equal(excecao.Message, recebida.Mensagem);
                Assert.Equal(excecao.ToString(), recebida.Detalhes);
                // The test certificate is an e-CNPJ, so the document sent is its CNPJ rather than
                // a CPF.
                Assert.Equal("11222333000181", recebida.DocumentoCertificado);
            }
        }
    }
}
