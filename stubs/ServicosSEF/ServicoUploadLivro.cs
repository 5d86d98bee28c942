// Stand-in for the tax office's book upload service (contract IUploadLivro), answering from RepositorioSEF.
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Linq;
using Validador.Core.SvcUploadLivro;
using UploadResponse = Validador.Core.SvcValidarLivro.UploadResponse;

namespace ServicosSEF
{
    // Mono's dispatcher sends a FaultException's message to the client only with IncludeExceptionDetailInFaults.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
    public class ServicoUploadLivro : IUploadLivro
    {
        readonly RepositorioSEF _repositorio;

        public ServicoUploadLivro(RepositorioSEF repositorio)
        {
            _repositorio = repositorio;
        }

        public string Dummy() => "UploadLivro ativo em " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

        public Task<string> DummyAsync() => Task.FromResult(Dummy());

        public string DummyBarramento() => "Barramento UploadLivro ativo em " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

        public Task<string> DummyBarramentoAsync() => Task.FromResult(DummyBarramento());

        public DateTime PegarHoraServidorTELRADOR() => DateTime.Now;

        public Task<DateTime> PegarHoraServidorTELRADORAsync() => Task.FromResult(PegarHoraServidorTELRADOR());

        public UploadResponse Upload(TOUploadArquivo request)
        {
            _repositorio.ReceberUpload(request.CodigoRegistroArquivo, request.DadosComplementares, request.TamanhoEmBytes, request.Arquivo);
            return new UploadResponse();
        }

        public Task<UploadResponse> UploadAsync(TOUploadArquivo request) => Task.FromResult(Upload(request));

        /// <summary>
        /// True when the CF/DF registration and the CNPJ or CPF belong to the same taxpayer.
        /// </summary>
        public bool ValidaInscricaoCNPF(string inscricao, string cnpf)
        {
            XElement contribuinte = _repositorio.PegarContribuinte(inscricao);
            return contribuinte != null && !string.IsNullOrEmpty(cnpf) && (string)contribuinte.Attribute("Documento") == cnpf;
        }

        public Task<bool> ValidaInscricaoCNPFAsync(string inscricao, string cnpf) => Task.FromResult(ValidaInscricaoCNPF(inscricao, cnpf));
    }
}
