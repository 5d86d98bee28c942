namespace Validador.Core.SvcUploadLivro
{
    using System;
    using UploadResponse = Validador.Core.SvcValidarLivro.UploadResponse;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SvcUploadLivro.IUploadLivro")]
    public interface IUploadLivro
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUploadLivro/Dummy", ReplyAction = "http://tempuri.org/IUploadLivro/DummyResponse")]
        string Dummy();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUploadLivro/Dummy", ReplyAction = "http://tempuri.org/IUploadLivro/DummyResponse")]
        System.Threading.Tasks.Task<string> DummyAsync();

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUploadLivro/DummyBarramento", ReplyAction="http://tempuri.org/IUploadLivro/DummyBarramentoResponse")]
    string DummyBarramento();

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUploadLivro/DummyBarramento", ReplyAction="http://tempuri.org/IUploadLivro/DummyBarramentoResponse")]
    System.Threading.Tasks.Task<string> DummyBarramentoAsync();

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUploadLivro/PegarHoraServidorTELRADOR", ReplyAction="http://tempuri.org/IUploadLivro/PegarHoraServidorTELRADORResponse")]
    System.DateTime PegarHoraServidorTELRADOR();

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUploadLivro/PegarHoraServidorTELRADOR", ReplyAction="http://tempuri.org/IUploadLivro/PegarHoraServidorTELRADORResponse")]
    System.Threading.Tasks.Task<System.DateTime> PegarHoraServidorTELRADORAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUploadLivro/Upload", ReplyAction="http://tempuri.org/IUploadLivro/UploadResponse")]
        UploadResponse Upload(TOUploadArquivo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUploadLivro/Upload", ReplyAction="http://tempuri.org/IUploadLivro/UploadResponse")]
        System.Threading.Tasks.Task<UploadResponse> UploadAsync(TOUploadArquivo request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUploadLivro/ValidaInscricaoCNPF", ReplyAction = "http://tempuri.org/IUploadLivro/ValidaInscricaoCNPFResponse")]
        bool ValidaInscricaoCNPF(string inscricao, string cnpf);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUploadLivro/ValidaInscricaoCNPF", ReplyAction = "http://tempuri.org/IUploadLivro/ValidaInscricaoCNPFResponse")]
        System.Threading.Tasks.Task<bool> ValidaInscricaoCNPFAsync(string inscricao, string cnpf);
    }
}
