// Stand-in for the tax office's servers: hosts IValidarLivro and IUploadLivro with basicHttpBinding on 127.0.0.1 and
// serves the update (manifesto.xml built from the updates folder, and each of its files) over HTTP.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Validador.Core.SvcUploadLivro;
using Validador.Core.SvcValidarLivro;
using Validador.Core.TO;
using Validador.Core.Util;

namespace ServicosSEF
{
    public sealed class ServidorSEF : IDisposable
    {
        const string CaminhoAtualizacoes = "/atualizacoes/";

        readonly ServiceHost _hostValidarLivro;
        readonly ServiceHost _hostUploadLivro;
        readonly HttpListener _servidorAtualizacoes = new HttpListener();
        readonly string _pastaAtualizacoes;

        ServidorSEF(int porta, int portaAtualizacao, string pastaDados, string pastaAtualizacoes)
        {
            RepositorioSEF repositorio = new RepositorioSEF(pastaDados);
            _pastaAtualizacoes = pastaAtualizacoes;

            _hostValidarLivro = new ServiceHost(new ServicoValidarLivro(repositorio));
            _hostValidarLivro.AddServiceEndpoint(typeof(IValidarLivro), CriarBinding(TransferMode.Buffered), EnderecoValidarLivro(porta));

            _hostUploadLivro = new ServiceHost(new ServicoUploadLivro(repositorio));
            _hostUploadLivro.AddServiceEndpoint(typeof(IUploadLivro), CriarBinding(TransferMode.Streamed), EnderecoUploadLivro(porta));

            _servidorAtualizacoes.Prefixes.Add(EnderecoAtualizacoes(portaAtualizacao));
        }

        public static string EnderecoValidarLivro(int porta) => string.Format("http://127.0.0.1:{0}/ValidarLivro.svc", porta);

        public static string EnderecoUploadLivro(int porta) => string.Format("http://127.0.0.1:{0}/UploadLivro.svc", porta);

        public static string EnderecoAtualizacoes(int portaAtualizacao) => string.Format("http://127.0.0.1:{0}{1}", portaAtualizacao, CaminhoAtualizacoes);

        /// <summary>
        /// Opens both services and the update server; disposing the result closes them.
        /// </summary>
        public static IDisposable Iniciar(int porta, int portaAtualizacao, string pastaDados, string pastaAtualizacoes)
        {
            ServidorSEF servidor = new ServidorSEF(porta, portaAtualizacao, pastaDados, pastaAtualizacoes);
            try
            {
                servidor._hostValidarLivro.Open();
                servidor._hostUploadLivro.Open();
                servidor._servidorAtualizacoes.Start();
                new Thread(servidor.AtenderAtualizacoes) { IsBackground = true }.Start();
                return servidor;
            }
            catch
            {
                servidor.Dispose();
                throw;
            }
        }

        static BasicHttpBinding CriarBinding(TransferMode modo)
        {
            return new BasicHttpBinding
            {
                TransferMode = modo,
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };
        }

        void AtenderAtualizacoes()
        {
            for (;;)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = _servidorAtualizacoes.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Responder(contexto);
                    contexto.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    contexto.Response.Abort();
                }
            }
        }

        /// <summary>
        /// Serves manifesto.xml and the files the manifest lists; anything else is 404.
        /// </summary>
        void Responder(HttpListenerContext contexto)
        {
            string caminho = Uri.UnescapeDataString(contexto.Request.Url.AbsolutePath);
            string nome = caminho.StartsWith(CaminhoAtualizacoes) ? caminho.Substring(CaminhoAtualizacoes.Length) : string.Empty;
            string arquivo = ArquivosAtualizacao().FirstOrDefault(a => Path.GetFileName(a) == nome);

            byte[] conteudo;
            if (nome == "manifesto.xml")
            {
                conteudo = Encoding.UTF8.GetBytes(GerarManifesto().ToString());
                contexto.Response.ContentType = "text/xml; charset=utf-8";
            }
            else if (arquivo != null)
            {
                conteudo = File.ReadAllBytes(arquivo);
                contexto.Response.ContentType = "application/octet-stream";
            }
            else
            {
                contexto.Response.StatusCode = 404;
                return;
            }

            contexto.Response.ContentLength64 = conteudo.Length;
            contexto.Response.OutputStream.Write(conteudo, 0, conteudo.Length);
        }

        string[] ArquivosAtualizacao()
        {
            if (!Directory.Exists(_pastaAtualizacoes))
                return new string[0];

            return Directory.GetFiles(_pastaAtualizacoes)
                .Where(a => new[] { ".dll", ".so", ".xml" }.Contains(Path.GetExtension(a).ToLowerInvariant()) && Path.GetFileName(a) != "manifesto.xml")
                .OrderBy(a => a, StringComparer.Ordinal)
                .ToArray();
        }

        XElement GerarManifesto()
        {
            return new XElement("Atualizacao", ArquivosAtualizacao().Select(a => new XElement("Arquivo",
                new XAttribute("Nome", Path.GetFileName(a)),
                new XAttribute("TipoArquivo", Path.GetExtension(a).ToLowerInvariant() == ".xml" ? TipoArquivo.XML : TipoArquivo.DLL),
                new XAttribute("Hash", HelperCriptografia.GerarHashDeArquivo(a)))));
        }

        public void Dispose()
        {
            foreach (ServiceHost host in new[] { _hostValidarLivro, _hostUploadLivro })
            {
                try
                {
                    host.Close();
                }
                catch (Exception)
                {
                    host.Abort();
                }
            }

            _servidorAtualizacoes.Close();
        }
    }
}
