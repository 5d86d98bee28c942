namespace Validador.Core.SvcValidarLivro
{
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SvcValidarLivro.IValidarLivro")]
    public interface IValidarLivro {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/Dummy", ReplyAction="http://tempuri.org/IValidarLivro/DummyResponse")]
        string Dummy();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/Dummy", ReplyAction="http://tempuri.org/IValidarLivro/DummyResponse")]
        System.Threading.Tasks.Task<string> DummyAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/DummyBarramento", ReplyAction="http://tempuri.org/IValidarLivro/DummyBarramentoResponse")]
        string DummyBarramento();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/DummyBarramento", ReplyAction="http://tempuri.org/IValidarLivro/DummyBarramentoResponse")]
        System.Threading.Tasks.Task<string> DummyBarramentoAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/PegarHoraServidorTELRADOR", ReplyAction="http://tempuri.org/IValidarLivro/PegarHoraServidorTELRADORResponse")]
        System.DateTime PegarHoraServidorSEF();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/PegarHoraServidorTELRADOR", ReplyAction="http://tempuri.org/IValidarLivro/PegarHoraServidorTELRADORResponse")]
        System.Threading.Tasks.Task<System.DateTime> PegarHoraServidorSEFAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/ValidarSimplesNacional", ReplyAction="http://tempuri.org/IValidarLivro/ValidarSimplesNacionalResponse")]
        bool ValidarSimplesNacional(Validador.Core.SvcValidarLivro.TOArquivo arquivo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/ValidarSimplesNacional", ReplyAction="http://tempuri.org/IValidarLivro/ValidarSimplesNacionalResponse")]
        System.Threading.Tasks.Task<bool> ValidarSimplesNacionalAsync(Validador.Core.SvcValidarLivro.TOArquivo arquivo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IValidarLivro/VerificarArquivoBaixado", ReplyAction = "http://tempuri.org/IValidarLivro/VerificarArquivoBaixadoResponse")]
        bool VerificarArquivoBaixado(Validador.Core.SvcValidarLivro.TOArquivo arquivo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IValidarLivro/VerificarArquivoBaixado", ReplyAction = "http://tempuri.org/IValidarLivro/VerificarArquivoBaixadoResponse")]
        System.Threading.Tasks.Task<bool> VerificarArquivoBaixadoAsync(Validador.Core.SvcValidarLivro.TOArquivo arquivo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/ValidarProcuracaoDigital", ReplyAction="http://tempuri.org/IValidarLivro/ValidarProcuracaoDigitalResponse")]
        bool ValidarProcuracaoDigital(Validador.Core.SvcValidarLivro.TOArquivo arquivo, string tipoPoder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/ValidarProcuracaoDigital", ReplyAction="http://tempuri.org/IValidarLivro/ValidarProcuracaoDigitalResponse")]
        System.Threading.Tasks.Task<bool> ValidarProcuracaoDigitalAsync(Validador.Core.SvcValidarLivro.TOArquivo arquivo, string tipoPoder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/ValidarPNL", ReplyAction="http://tempuri.org/IValidarLivro/ValidarPNLResponse")]
        string ValidarPNL(string cfdf);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/ValidarPNL", ReplyAction="http://tempuri.org/IValidarLivro/ValidarPNLResponse")]
        System.Threading.Tasks.Task<string> ValidarPNLAsync(string cfdf);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/InserirRegistroArquivo", ReplyAction="http://tempuri.org/IValidarLivro/InserirRegistroArquivoResponse")]
        int InserirRegistroArquivo(Validador.Core.SvcValidarLivro.MensagemInsercaoRegistroArquivo arquivo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/InserirRegistroArquivo", ReplyAction="http://tempuri.org/IValidarLivro/InserirRegistroArquivoResponse")]
        System.Threading.Tasks.Task<int> InserirRegistroArquivoAsync(Validador.Core.SvcValidarLivro.MensagemInsercaoRegistroArquivo arquivo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/IncluirRegistroExcecao", ReplyAction="http://tempuri.org/IValidarLivro/IncluirRegistroExcecaoResponse")]
        void IncluirRegistroExcecao(Validador.Core.SvcValidarLivro.MensagemExcecao dadosExcecao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/IncluirRegistroExcecao", ReplyAction="http://tempuri.org/IValidarLivro/IncluirRegistroExcecaoResponse")]
        System.Threading.Tasks.Task IncluirRegistroExcecaoAsync(Validador.Core.SvcValidarLivro.MensagemExcecao dadosExcecao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/Upload", ReplyAction="http://tempuri.org/IValidarLivro/UploadResponse")]
        UploadResponse Upload(TOUploadArquivo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/Upload", ReplyAction="http://tempuri.org/IValidarLivro/UploadResponse")]
        System.Threading.Tasks.Task<UploadResponse> UploadAsync(TOUploadArquivo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/VerificarUploadArquivo", ReplyAction="http://tempuri.org/IValidarLivro/VerificarUploadArquivoResponse")]
        bool VerificarUploadArquivo(int codigoRegistroArquivo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidarLivro/VerificarUploadArquivo", ReplyAction="http://tempuri.org/IValidarLivro/VerificarUploadArquivoResponse")]
        System.Threading.Tasks.Task<bool> VerificarUploadArquivoAsync(int codigoRegistroArquivo);
    }
}
