namespace Eps.WebService.SAPService_AcceptPR {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sap.com/xi/WebService/soap1.1", ConfigurationName="SAPService_AcceptPR.si_eldafen_mm023_eps_ob")]
    public interface si_eldafen_mm023_eps_ob {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sap.com/xi/WebService/soap1.1/si_eldafen_mm023_eps_ob", ReplyAction="http://sap.com/xi/WebService/soap1.1/si_eldafen_mm023_eps_ob/si_eldafen_mm023_eps_obResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        si_eldafen_mm023_eps_obResponse si_eldafen_mm023_eps_ob(si_eldafen_mm023_eps_obRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MT_ELDAFEN_MM023_EPS_REQ", WrapperNamespace="http://sap.com/xi/SAPGlobal20/Global", IsWrapped=true)]
    public partial class si_eldafen_mm023_eps_obRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ITEM")]
        public dt_eldafen_mm023_reqData[] mt_eldafen_mm023_eps_req;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MT_ELDAFEN_MM023_EPS_RES", WrapperNamespace="http://sap.com/xi/SAPGlobal20/Global", IsWrapped=true)]
    public partial class si_eldafen_mm023_eps_obResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ITEM")]
        public dt_eldafen_mm023_resData[] mt_eldafen_mm023_eps_res;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class si_eldafen_mm023_eps_obClient : System.ServiceModel.ClientBase<Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_ob>, Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_ob {
        
        public si_eldafen_mm023_eps_obClient() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_obResponse Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_ob.si_eldafen_mm023_eps_ob(Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_obRequest request) {
            return base.Channel.si_eldafen_mm023_eps_ob(request);
        }
        
        public Eps.WebService.SAPService_AcceptPR.dt_eldafen_mm023_resData[] si_eldafen_mm023_eps_ob(Eps.WebService.SAPService_AcceptPR.dt_eldafen_mm023_reqData[] mt_eldafen_mm023_eps_req) {
            Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_obRequest inValue = new Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_obRequest();
            inValue.mt_eldafen_mm023_eps_req = mt_eldafen_mm023_eps_req;
            Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_obResponse retVal = ((Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_ob)(this)).si_eldafen_mm023_eps_ob(inValue);
            return retVal.mt_eldafen_mm023_eps_res;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    public partial class dt_eldafen_mm023_reqData {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string BANFN { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string BNFPO { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string Status { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    public partial class dt_eldafen_mm023_resData {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Msgty { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string Message { get; set; }
    }
}
