namespace Eps.WebService.SAPService_Stock {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.Threading.Tasks;
    using System.ComponentModel;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_ob")]
    public interface si_eldafen_mm040_eps_ob {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sap.com/xi/WebService/soap1.1", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_req_et))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_req_et[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_req_it))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_req_it[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_res_et))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_res_et[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_res_it))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_res_it[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_reqData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_reqData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_resData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dt_eldafen_mm040_resData[]))]
        si_eldafen_mm040_eps_obResponse si_eldafen_mm040_eps_ob(si_eldafen_mm040_eps_obRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sap.com/xi/WebService/soap1.1", ReplyAction="*")]
        System.Threading.Tasks.Task<si_eldafen_mm040_eps_obResponse> si_eldafen_mm040_eps_obAsync(si_eldafen_mm040_eps_obRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class si_eldafen_mm040_eps_obRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.garvilia.com.cn/eps_eldafen/MM040", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("data", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Eps.WebService.SAPService_Stock.dt_eldafen_mm040_reqData[] mt_eldafen_mm040_eps_req;
        
        public si_eldafen_mm040_eps_obRequest() {
        }
        
        public si_eldafen_mm040_eps_obRequest(Eps.WebService.SAPService_Stock.dt_eldafen_mm040_reqData[] mt_eldafen_mm040_eps_req) {
            this.mt_eldafen_mm040_eps_req = mt_eldafen_mm040_eps_req;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class si_eldafen_mm040_eps_obResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.garvilia.com.cn/eps_eldafen/MM040", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("data", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Eps.WebService.SAPService_Stock.dt_eldafen_mm040_resData[] mt_eldafen_mm040_eps_res;
        
        public si_eldafen_mm040_eps_obResponse() {
        }
        
        public si_eldafen_mm040_eps_obResponse(Eps.WebService.SAPService_Stock.dt_eldafen_mm040_resData[] mt_eldafen_mm040_eps_res) {
            this.mt_eldafen_mm040_eps_res = mt_eldafen_mm040_eps_res;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class si_eldafen_mm040_eps_obClient : System.ServiceModel.ClientBase<Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_ob>, Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_ob {
        
        public si_eldafen_mm040_eps_obClient() {
        }
        
        public si_eldafen_mm040_eps_obClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public si_eldafen_mm040_eps_obClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public si_eldafen_mm040_eps_obClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public si_eldafen_mm040_eps_obClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obResponse Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_ob.si_eldafen_mm040_eps_ob(Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obRequest request) {
            return base.Channel.si_eldafen_mm040_eps_ob(request);
        }
        
        public Eps.WebService.SAPService_Stock.dt_eldafen_mm040_resData[] si_eldafen_mm040_eps_ob(Eps.WebService.SAPService_Stock.dt_eldafen_mm040_reqData[] mt_eldafen_mm040_eps_req) {
            Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obRequest inValue = new Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obRequest();
            inValue.mt_eldafen_mm040_eps_req = mt_eldafen_mm040_eps_req;
            Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obResponse retVal = ((Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_ob)(this)).si_eldafen_mm040_eps_ob(inValue);
            return retVal.mt_eldafen_mm040_eps_res;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obResponse> Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_ob.si_eldafen_mm040_eps_obAsync(Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obRequest request) {
            return base.Channel.si_eldafen_mm040_eps_obAsync(request);
        }
        
        public System.Threading.Tasks.Task<Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obResponse> si_eldafen_mm040_eps_obAsync(Eps.WebService.SAPService_Stock.dt_eldafen_mm040_reqData[] mt_eldafen_mm040_eps_req) {
            Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obRequest inValue = new Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obRequest();
            inValue.mt_eldafen_mm040_eps_req = mt_eldafen_mm040_eps_req;
            return ((Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_ob)(this)).si_eldafen_mm040_eps_obAsync(inValue);
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garvilia.com.cn/eps_eldafen/MM040")]
    public partial class dt_eldafen_mm040_reqData {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string WERKS { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string MATNR { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string LIFNR { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string SOBKZ { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garvilia.com.cn/eps_eldafen/MM040")]
    public partial class dt_eldafen_mm040_resData {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string WERKS { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string MATNR { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string SOBKZ { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string LIFNR { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string MENGE { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string MEINS { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garvilia.com.cn/eps_eldafen/MM040")]
    public partial class dt_eldafen_mm040_req_it {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garvilia.com.cn/eps_eldafen/MM040")]
    public partial class dt_eldafen_mm040_req_et {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garvilia.com.cn/eps_eldafen/MM040")]
    public partial class dt_eldafen_mm040_res_it {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garvilia.com.cn/eps_eldafen/MM040")]
    public partial class dt_eldafen_mm040_res_et {
    }
}
