namespace Validador.Core.SvcValidarLivro {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TOUploadArquivo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class TOUploadArquivo {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int CodigoRegistroArquivo;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string DadosComplementares;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long TamanhoEmBytes;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream Arquivo;
        
        public TOUploadArquivo() {
        }
        
        public TOUploadArquivo(int CodigoRegistroArquivo, string DadosComplementares, long TamanhoEmBytes, System.IO.Stream Arquivo) {
            this.CodigoRegistroArquivo = CodigoRegistroArquivo;
            this.DadosComplementares = DadosComplementares;
            this.TamanhoEmBytes = TamanhoEmBytes;
            this.Arquivo = Arquivo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UploadResponse {
        
        public UploadResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ValidarLivroClient : System.ServiceModel.ClientBase<Validador.Core.SvcValidarLivro.IValidarLivro>, Validador.Core.SvcValidarLivro.IValidarLivro {
        
        public ValidarLivroClient() {
        }
        
        public ValidarLivroClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ValidarLivroClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ValidarLivroClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ValidarLivroClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Dummy() {
            return base.Channel.Dummy();
        }
        
        public System.Threading.Tasks.Task<string> DummyAsync() {
            return base.Channel.DummyAsync();
        }
        
        public string DummyBarramento() {
            return base.Channel.DummyBarramento();
        }
        
        public System.Threading.Tasks.Task<string> DummyBarramentoAsync() {
            return base.Channel.DummyBarramentoAsync();
        }
        
        public System.DateTime PegarHoraServidorSEF() {
            return base.Channel.PegarHoraServidorSEF();
        }
        
        public System.Threading.Tasks.Task<System.DateTime> PegarHoraServidorSEFAsync() {
            return base.Channel.PegarHoraServidorSEFAsync();
        }
        
        public bool ValidarSimplesNacional(Validador.Core.SvcValidarLivro.TOArquivo arquivo) {
            return base.Channel.ValidarSimplesNacional(arquivo);
        }
        
        public System.Threading.Tasks.Task<bool> ValidarSimplesNacionalAsync(Validador.Core.SvcValidarLivro.TOArquivo arquivo) {
            return base.Channel.ValidarSimplesNacionalAsync(arquivo);
        }
        
        public bool VerificarArquivoBaixado(Validador.Core.SvcValidarLivro.TOArquivo arquivo) {
            return base.Channel.VerificarArquivoBaixado(arquivo);
        }
        
        public System.Threading.Tasks.Task<bool> VerificarArquivoBaixadoAsync(Validador.Core.SvcValidarLivro.TOArquivo arquivo) {
            return base.Channel.VerificarArquivoBaixadoAsync(arquivo);
        }
        
        public bool ValidarProcuracaoDigital(Validador.Core.SvcValidarLivro.TOArquivo arquivo, string tipoPoder) {
            return base.Channel.ValidarProcuracaoDigital(arquivo, tipoPoder);
        }
        
        public System.Threading.Tasks.Task<bool> ValidarProcuracaoDigitalAsync(Validador.Core.SvcValidarLivro.TOArquivo arquivo, string tipoPoder) {
            return base.Channel.ValidarProcuracaoDigitalAsync(arquivo, tipoPoder);
        }
        
        public string ValidarPNL(string cfdf) {
            return base.Channel.ValidarPNL(cfdf);
        }
        
        public System.Threading.Tasks.Task<string> ValidarPNLAsync(string cfdf) {
            return base.Channel.ValidarPNLAsync(cfdf);
        }
        
        public int InserirRegistroArquivo(Validador.Core.SvcValidarLivro.MensagemInsercaoRegistroArquivo arquivo) {
            return base.Channel.InserirRegistroArquivo(arquivo);
        }
        
        public System.Threading.Tasks.Task<int> InserirRegistroArquivoAsync(Validador.Core.SvcValidarLivro.MensagemInsercaoRegistroArquivo arquivo) {
            return base.Channel.InserirRegistroArquivoAsync(arquivo);
        }
        
        public void IncluirRegistroExcecao(Validador.Core.SvcValidarLivro.MensagemExcecao dadosExcecao) {
            base.Channel.IncluirRegistroExcecao(dadosExcecao);
        }
        
        public System.Threading.Tasks.Task IncluirRegistroExcecaoAsync(Validador.Core.SvcValidarLivro.MensagemExcecao dadosExcecao) {
            return base.Channel.IncluirRegistroExcecaoAsync(dadosExcecao);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Validador.Core.SvcValidarLivro.UploadResponse Validador.Core.SvcValidarLivro.IValidarLivro.Upload(Validador.Core.SvcValidarLivro.TOUploadArquivo request) {
            return base.Channel.Upload(request);
        }
        
        public void Upload(int CodigoRegistroArquivo, string DadosComplementares, long TamanhoEmBytes, System.IO.Stream Arquivo) {
            Validador.Core.SvcValidarLivro.TOUploadArquivo inValue = new Validador.Core.SvcValidarLivro.TOUploadArquivo();
            inValue.CodigoRegistroArquivo = CodigoRegistroArquivo;
            inValue.DadosComplementares = DadosComplementares;
            inValue.TamanhoEmBytes = TamanhoEmBytes;
            inValue.Arquivo = Arquivo;
            Validador.Core.SvcValidarLivro.UploadResponse retVal = ((Validador.Core.SvcValidarLivro.IValidarLivro)(this)).Upload(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Validador.Core.SvcValidarLivro.UploadResponse> Validador.Core.SvcValidarLivro.IValidarLivro.UploadAsync(Validador.Core.SvcValidarLivro.TOUploadArquivo request) {
            return base.Channel.UploadAsync(request);
        }
        
        public System.Threading.Tasks.Task<Validador.Core.SvcValidarLivro.UploadResponse> UploadAsync(int CodigoRegistroArquivo, string DadosComplementares, long TamanhoEmBytes, System.IO.Stream Arquivo) {
            Validador.Core.SvcValidarLivro.TOUploadArquivo inValue = new Validador.Core.SvcValidarLivro.TOUploadArquivo();
            inValue.CodigoRegistroArquivo = CodigoRegistroArquivo;
            inValue.DadosComplementares = DadosComplementares;
            inValue.TamanhoEmBytes = TamanhoEmBytes;
            inValue.Arquivo = Arquivo;
            return ((Validador.Core.SvcValidarLivro.IValidarLivro)(this)).UploadAsync(inValue);
        }
        
        public bool VerificarUploadArquivo(int codigoRegistroArquivo) {
            return base.Channel.VerificarUploadArquivo(codigoRegistroArquivo);
        }
        
        public System.Threading.Tasks.Task<bool> VerificarUploadArquivoAsync(int codigoRegistroArquivo) {
            return base.Channel.VerificarUploadArquivoAsync(codigoRegistroArquivo);
        }
    }
}

namespace Validador.Core.SvcValidarLivro {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TOArquivo", Namespace="http://schemas.datacontract.org/2004/07/Validador.Servico")]
    public partial class TOArquivo : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Cfdf { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentoIdentificacao { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PeriodoReferencia { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MensagemInsercaoRegistroArquivo", Namespace="http://schemas.datacontract.org/2004/07/Validador.Servico")]
    public partial class MensagemInsercaoRegistroArquivo : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Extensao { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NomeArquivo { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MensagemExcecao", Namespace="http://schemas.datacontract.org/2004/07/Validador.Servico")]
    public partial class MensagemExcecao : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentoCertificado { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mensagem { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Detalhes { get; set; }
    }
}
