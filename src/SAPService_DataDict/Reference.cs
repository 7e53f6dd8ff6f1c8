namespace Eps.WebService.SAPService_DataDict {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sap.com/xi/WebService/soap1.1", ConfigurationName="SAPService_DataDict.SOS_BaseInfo_Query")]
    public interface SOS_BaseInfo_Query {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sap.com/xi/WebService/soap1.1/SOS_BaseInfo_Query", ReplyAction="http://sap.com/xi/WebService/soap1.1/SOS_BaseInfo_Query/SOS_BaseInfo_QueryResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        SOS_BaseInfo_QueryResponse SOS_BaseInfo_Query(SOS_BaseInfo_QueryRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MT_BASEINFO_QUERY_REQ", WrapperNamespace="http://sap.com/xi/SAPGlobal20/Global", IsWrapped=true)]
    public partial class SOS_BaseInfo_QueryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global", Order=0)]
        public object MT_BaseInfo_Query_Req;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MT_BASEINFO_QUERY_RES", WrapperNamespace="http://sap.com/xi/SAPGlobal20/Global", IsWrapped=true)]
    public partial class SOS_BaseInfo_QueryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global", Order=0)]
        public DT_BaseInfo_Query_Res MT_BaseInfo_Query_Res;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SOS_BaseInfo_QueryClient : System.ServiceModel.ClientBase<Eps.WebService.SAPService_DataDict.SOS_BaseInfo_Query>, Eps.WebService.SAPService_DataDict.SOS_BaseInfo_Query {
        
        public SOS_BaseInfo_QueryClient() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Eps.WebService.SAPService_DataDict.SOS_BaseInfo_QueryResponse Eps.WebService.SAPService_DataDict.SOS_BaseInfo_Query.SOS_BaseInfo_Query(Eps.WebService.SAPService_DataDict.SOS_BaseInfo_QueryRequest request) {
            return base.Channel.SOS_BaseInfo_Query(request);
        }
        
        public Eps.WebService.SAPService_DataDict.DT_BaseInfo_Query_Res SOS_BaseInfo_Query(object MT_BaseInfo_Query_Req) {
            Eps.WebService.SAPService_DataDict.SOS_BaseInfo_QueryRequest inValue = new Eps.WebService.SAPService_DataDict.SOS_BaseInfo_QueryRequest();
            inValue.MT_BaseInfo_Query_Req = MT_BaseInfo_Query_Req;
            Eps.WebService.SAPService_DataDict.SOS_BaseInfo_QueryResponse retVal = ((Eps.WebService.SAPService_DataDict.SOS_BaseInfo_Query)(this)).SOS_BaseInfo_Query(inValue);
            return retVal.MT_BaseInfo_Query_Res;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    public partial class DT_BaseInfo_Query_Res {
        
        [System.Xml.Serialization.XmlElementAttribute("IT_INFO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public DT_BaseInfo_Query_ResIT_INFO[] IT_INFO { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    public partial class DT_BaseInfo_Query_ResIT_INFO {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string ZDLX { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string BM { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string SM { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string MC { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string VALUE { get; set; }
    }
}
