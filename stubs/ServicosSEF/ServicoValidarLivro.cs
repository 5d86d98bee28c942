// Stand-in for the tax office's book validation service (contract IValidarLivro), answering from RepositorioSEF.
using System;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Linq;
using Validador.Core.SvcValidarLivro;

namespace ServicosSEF
{
    // Mono's dispatcher sends a FaultException's message to the client only with IncludeExceptionDetailInFaults.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
    public class ServicoValidarLivro : IValidarLivro
    {
        readonly RepositorioSEF _repositorio;

        public ServicoValidarLivro(RepositorioSEF repositorio)
        {
            _repositorio = repositorio;
        }

        public string Dummy() => "ValidarLivro ativo em " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

        public Task<string> DummyAsync() => Task.FromResult(Dummy());

        public string DummyBarramento() => "Barramento ValidarLivro ativo em " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

        public Task<string> DummyBarramentoAsync() => Task.FromResult(DummyBarramento());

        public DateTime PegarHoraServidorSEF() => DateTime.Now;

        public Task<DateTime> PegarHoraServidorSEFAsync() => Task.FromResult(PegarHoraServidorSEF());

        public bool ValidarSimplesNacional(TOArquivo arquivo)
        {
            return (bool?)_repositorio.PegarContribuinte(arquivo.Cfdf)?.Attribute("SimplesNacional") == true;
        }

        public Task<bool> ValidarSimplesNacionalAsync(TOArquivo arquivo) => Task.FromResult(ValidarSimplesNacional(arquivo));

        /// <summary>
        /// A closed registration with a DataBaixa (MM/yyyy) is closed only for that period and the later ones.
        /// </summary>
        public bool VerificarArquivoBaixado(TOArquivo arquivo)
        {
            XElement contribuinte = _repositorio.PegarContribuinte(arquivo.Cfdf);
            if ((bool?)contribuinte?.Attribute("Baixado") != true)
                return false;

            string dataBaixa = (string)contribuinte.Attribute("DataBaixa");
            return string.IsNullOrEmpty(dataBaixa) || LerPeriodo(arquivo.PeriodoReferencia) >= LerPeriodo(dataBaixa);
        }

        public Task<bool> VerificarArquivoBaixadoAsync(TOArquivo arquivo) => Task.FromResult(VerificarArquivoBaixado(arquivo));

        public bool ValidarProcuracaoDigital(TOArquivo arquivo, string tipoPoder)
        {
            string poderes = (string)_repositorio.PegarContribuinte(arquivo.Cfdf)?.Attribute("Poderes") ?? string.Empty;
            return poderes.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Contains(tipoPoder);
        }

        public Task<bool> ValidarProcuracaoDigitalAsync(TOArquivo arquivo, string tipoPoder) => Task.FromResult(ValidarProcuracaoDigital(arquivo, tipoPoder));

        public string ValidarPNL(string cfdf)
        {
            XElement contribuinte = _repositorio.PegarContribuinte(cfdf);
            if (contribuinte == null)
                throw new FaultException(string.Format("Inscrição {0} não encontrada no cadastro fiscal.", cfdf));

            return (contribuinte.Element("PNL") ?? new XElement("PNL")).ToString(SaveOptions.DisableFormatting);
        }

        public Task<string> ValidarPNLAsync(string cfdf) => Task.FromResult(ValidarPNL(cfdf));

        public int InserirRegistroArquivo(MensagemInsercaoRegistroArquivo arquivo)
        {
            if (string.IsNullOrEmpty(arquivo?.NomeArquivo))
                throw new FaultException("Nome do arquivo não informado.");

            return _repositorio.InserirRegistro(arquivo.NomeArquivo, arquivo.Extensao);
        }

        public Task<int> InserirRegistroArquivoAsync(MensagemInsercaoRegistroArquivo arquivo) => Task.FromResult(InserirRegistroArquivo(arquivo));

        public void IncluirRegistroExcecao(MensagemExcecao dadosExcecao)
        {
            if (dadosExcecao == null)
                throw new FaultException("Exceção não informada.");

            _repositorio.GravarExcecao(dadosExcecao);
        }

        public Task IncluirRegistroExcecaoAsync(MensagemExcecao dadosExcecao)
        {
            IncluirRegistroExcecao(dadosExcecao);
            return Task.FromResult(0);
        }

        public UploadResponse Upload(TOUploadArquivo request)
        {
            _repositorio.ReceberUpload(request.CodigoRegistroArquivo, request.DadosComplementares, request.TamanhoEmBytes, request.Arquivo);
            return new UploadResponse();
        }

        public Task<UploadResponse> UploadAsync(TOUploadArquivo request) => Task.FromResult(Upload(request));

        public bool VerificarUploadArquivo(int codigoRegistroArquivo) => _repositorio.UploadCompleto(codigoRegistroArquivo);

        public Task<bool> VerificarUploadArquivoAsync(int codigoRegistroArquivo) => Task.FromResult(VerificarUploadArquivo(codigoRegistroArquivo));

        static DateTime LerPeriodo(string mesAno)
        {
            DateTime periodo;
            if (!DateTime.TryParseExact(mesAno, "MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out periodo))
                throw new FaultException(string.Format("Período de referência inválido: {0}", mesAno));

            return periodo;
        }
    }
}
