namespace Validador.Core.SvcUploadLivro {
    using System;
    using UploadResponse = Validador.Core.SvcValidarLivro.UploadResponse;
    
    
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
    public class UploadLivroClient : System.ServiceModel.ClientBase<IUploadLivro>, IUploadLivro {
        
        public UploadLivroClient() {
        }
        
        public UploadLivroClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UploadLivroClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UploadLivroClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UploadLivroClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public String Dummy() {
            return base.Channel.Dummy();
        }

        public System.Threading.Tasks.Task<string> DummyAsync() {
            return base.Channel.DummyAsync();
        }

    public String DummyBarramento() {
        return base.Channel.DummyBarramento();
    }

    public System.Threading.Tasks.Task<string> DummyBarramentoAsync() {
        return base.Channel.DummyBarramentoAsync();
    }

    public System.DateTime PegarHoraServidorTELRADOR() {
        return base.Channel.PegarHoraServidorTELRADOR();
    }

    public System.Threading.Tasks.Task<System.DateTime> PegarHoraServidorTELRADORAsync() {
        return base.Channel.PegarHoraServidorTELRADORAsync();
    }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadResponse IUploadLivro.Upload(TOUploadArquivo request) {
            return base.Channel.Upload(request);
        }
        
        public void Upload(int CodigoRegistroArquivo, string DadosComplementares, long TamanhoEmBytes, System.IO.Stream Arquivo) {
            TOUploadArquivo inValue = new TOUploadArquivo();
            inValue.CodigoRegistroArquivo = CodigoRegistroArquivo;
            inValue.DadosComplementares = DadosComplementares;
            inValue.TamanhoEmBytes = TamanhoEmBytes;
            inValue.Arquivo = Arquivo;
            UploadResponse retVal = ((IUploadLivro)(this)).Upload(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadResponse> IUploadLivro.UploadAsync(TOUploadArquivo request) {
            return base.Channel.UploadAsync(request);
        }
        
        public System.Threading.Tasks.Task<UploadResponse> UploadAsync(int CodigoRegistroArquivo, string DadosComplementares, long TamanhoEmBytes, System.IO.Stream Arquivo) {
            TOUploadArquivo inValue = new TOUploadArquivo();
            inValue.CodigoRegistroArquivo = CodigoRegistroArquivo;
            inValue.DadosComplementares = DadosComplementares;
            inValue.TamanhoEmBytes = TamanhoEmBytes;
            inValue.Arquivo = Arquivo;
            return ((IUploadLivro)(this)).UploadAsync(inValue);
        }

        public bool ValidaInscricaoCNPF(string inscricao, string cnpf) {
            return base.Channel.ValidaInscricaoCNPF(inscricao, cnpf);
        }

        public System.Threading.Tasks.Task<bool> ValidaInscricaoCNPFAsync(string inscricao, string cnpf) {
            return base.Channel.ValidaInscricaoCNPFAsync(inscricao, cnpf);
        }
    }
}
