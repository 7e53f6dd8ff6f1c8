namespace Eps.WebService.SAPService_Invoice {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sap.com/xi/WebService/soap1.1", ConfigurationName="SAPService_Invoice.si_eldafen_mm062_eps_ob")]
    public interface si_eldafen_mm062_eps_ob {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sap.com/xi/WebService/soap1.1/si_eldafen_mm062_eps_ob", ReplyAction="http://sap.com/xi/WebService/soap1.1/si_eldafen_mm062_eps_ob/si_eldafen_mm062_eps_obResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        si_eldafen_mm062_eps_obResponse si_eldafen_mm062_eps_ob(si_eldafen_mm062_eps_obRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MT_ELDAFEN_MM062_EPS_REQ", WrapperNamespace="http://sap.com/xi/SAPGlobal20/Global", IsWrapped=true)]
    public partial class si_eldafen_mm062_eps_obRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global", Order=0)]
        public dt_eldafen_mm062_req mt_eldafen_mm062_eps_req;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MT_ELDAFEN_MM062_EPS_RES", WrapperNamespace="http://sap.com/xi/SAPGlobal20/Global", IsWrapped=true)]
    public partial class si_eldafen_mm062_eps_obResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ITEM")]
        public dt_eldafen_mm062_resData[] mt_eldafen_mm062_eps_res;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class si_eldafen_mm062_eps_obClient : System.ServiceModel.ClientBase<Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_ob>, Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_ob {
        
        public si_eldafen_mm062_eps_obClient() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_obResponse Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_ob.si_eldafen_mm062_eps_ob(Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_obRequest request) {
            return base.Channel.si_eldafen_mm062_eps_ob(request);
        }
        
        public Eps.WebService.SAPService_Invoice.dt_eldafen_mm062_resData[] si_eldafen_mm062_eps_ob(Eps.WebService.SAPService_Invoice.dt_eldafen_mm062_req mt_eldafen_mm062_eps_req) {
            Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_obRequest inValue = new Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_obRequest();
            inValue.mt_eldafen_mm062_eps_req = mt_eldafen_mm062_eps_req;
            Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_obResponse retVal = ((Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_ob)(this)).si_eldafen_mm062_eps_ob(inValue);
            return retVal.mt_eldafen_mm062_eps_res;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    public partial class dt_eldafen_mm062_req {
        
        [System.Xml.Serialization.XmlElementAttribute("miro", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public dt_eldafen_mm062_reqMiro_header[] miro { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string flag { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    public partial class dt_eldafen_mm062_reqMiro_header {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string BUKRS { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string VORGANG { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string BLDAT { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string BUDAT { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string WRBTR { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string WMWST { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string MWSKZ { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string SGTXT { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string ZTERM { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public string LIFRE { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public string LIFRE1 { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public string WAERS { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("miro_item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=12)]
        public dt_eldafen_mm062_reqMiro_headerMiro_item[] miro_item { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    public partial class dt_eldafen_mm062_reqMiro_headerMiro_item {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string RBLGP { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string EBELN { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string EBELP { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string ZMWSKZ { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string WRBTR { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string MEINS { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string MENGE { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string LFBNR { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string ZEILE { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    public partial class dt_eldafen_mm062_resData {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Msgty { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string Message { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string BELNR { get; set; }
    }
}
