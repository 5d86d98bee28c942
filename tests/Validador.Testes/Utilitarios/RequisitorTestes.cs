/*
 * Runs a small HttpListener on a free loopback port and checks Requisitor.Baixar against it. A
 * page body comes back as text. A 404 gives null by default, or a WebException when the caller
 * asks for it.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Symelix.CCR.Utilitarios;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class RequisitorTestes
    {
        private static string Servir(HttpListener servidor)
        {
            // Binding a TcpListener to port 0 lets the system choose a free port. It is stopped
            // again so that HttpListener can take the same port.
            var porta = new TcpListener(IPAddress.Loopback, 0);
            porta.Start();
            string prefixo = "http://127.0.0.1:" + ((IPEndPoint)porta.LocalEndpoint).Port + "/";
            porta.Stop();
            servidor.Prefixes.Add(prefixo);
            servidor.Start();
            Task.Run(() =>
            {
                // Answers each request with "página " followed by its path, using status 404 for
                // /falta and 200 otherwise, until the test disposes the listener.
                while (servidor.IsListening)
                {
                    var contexto = servidor.GetContext();
                    byte[] corpo = Encoding.UTF8.GetBytes("página " + contexto.Request.Url.AbsolutePath);
                    contexto.Response.StatusCode = contexto.Request.Url.AbsolutePath == "/falta" ? 404 : 200;
                    contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                    contexto.Response.Close();
                }
            });
            return prefixo;
        }

        [Fact]
        public void BaixaOTextoDaPagina()
        {
            using (var servidor = new HttpListener())
                Assert.Equal("página /livros", Requisitor.Baixar(Servir(servidor) + "livros"));
        }

        [Fact]
        public void ErroEngolidoOuLancado()
        {
            using (var servidor = new HttpListener())
            {
                string url = Servir(servidor) + "falta";
                // Without the second argument the error is swallowed and null is returned. With
                // true, the WebException propagates.
                Assert.Null(Requisitor.Baixar(url));
                Assert.Throws<WebException>(() => Requisitor.Baixar(url, true));
            }
        }
    }
}
