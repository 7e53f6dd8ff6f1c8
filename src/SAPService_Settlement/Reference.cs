namespace Eps.WebService.SAPService_Settlement {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.8.3761.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="dt_eldafen_mm036_reqData", Namespace="http://sap.com/xi/SAPGlobal20/Global")]
    [System.SerializableAttribute()]
    public partial class dt_eldafen_mm036_reqData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BELNRField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BIZSYSTEMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BUKRSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GJAHRField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PROJECTNOField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JSRField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GJAHR_BZField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WERKSField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MBLNRField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MJAHRField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZEILEField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FLAGField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BELNR {
            get {
                return this.BELNRField;
            }
            set {
                if ((object.ReferenceEquals(this.BELNRField, value) != true)) {
                    this.BELNRField = value;
                    this.RaisePropertyChanged("BELNR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BIZSYSTEM {
            get {
                return this.BIZSYSTEMField;
            }
            set {
                if ((object.ReferenceEquals(this.BIZSYSTEMField, value) != true)) {
                    this.BIZSYSTEMField = value;
                    this.RaisePropertyChanged("BIZSYSTEM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BUKRS {
            get {
                return this.BUKRSField;
            }
            set {
                if ((object.ReferenceEquals(this.BUKRSField, value) != true)) {
                    this.BUKRSField = value;
                    this.RaisePropertyChanged("BUKRS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string GJAHR {
            get {
                return this.GJAHRField;
            }
            set {
                if ((object.ReferenceEquals(this.GJAHRField, value) != true)) {
                    this.GJAHRField = value;
                    this.RaisePropertyChanged("GJAHR");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string PROJECTNO {
            get {
                return this.PROJECTNOField;
            }
            set {
                if ((object.ReferenceEquals(this.PROJECTNOField, value) != true)) {
                    this.PROJECTNOField = value;
                    this.RaisePropertyChanged("PROJECTNO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string JSR {
            get {
                return this.JSRField;
            }
            set {
                if ((object.ReferenceEquals(this.JSRField, value) != true)) {
                    this.JSRField = value;
                    this.RaisePropertyChanged("JSR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string GJAHR_BZ {
            get {
                return this.GJAHR_BZField;
            }
            set {
                if ((object.ReferenceEquals(this.GJAHR_BZField, value) != true)) {
                    this.GJAHR_BZField = value;
                    this.RaisePropertyChanged("GJAHR_BZ");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string WERKS {
            get {
                return this.WERKSField;
            }
            set {
                if ((object.ReferenceEquals(this.WERKSField, value) != true)) {
                    this.WERKSField = value;
                    this.RaisePropertyChanged("WERKS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string MBLNR {
            get {
                return this.MBLNRField;
            }
            set {
                if ((object.ReferenceEquals(this.MBLNRField, value) != true)) {
                    this.MBLNRField = value;
                    this.RaisePropertyChanged("MBLNR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string MJAHR {
            get {
                return this.MJAHRField;
            }
            set {
                if ((object.ReferenceEquals(this.MJAHRField, value) != true)) {
                    this.MJAHRField = value;
                    this.RaisePropertyChanged("MJAHR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ZEILE {
            get {
                return this.ZEILEField;
            }
            set {
                if ((object.ReferenceEquals(this.ZEILEField, value) != true)) {
                    this.ZEILEField = value;
                    this.RaisePropertyChanged("ZEILE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FLAG {
            get {
                return this.FLAGField;
            }
            set {
                if ((object.ReferenceEquals(this.FLAGField, value) != true)) {
                    this.FLAGField = value;
                    this.RaisePropertyChanged("FLAG");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace Eps.WebService.SAPService_Settlement {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sap.com/xi/WebService/soap1.1", ConfigurationName="SAPService_Settlement.si_eldafen_mm036_eps_ob")]
    public interface si_eldafen_mm036_eps_ob {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sap.com/xi/WebService/soap1.1/si_eldafen_mm036_eps_ob", ReplyAction="http://sap.com/xi/WebService/soap1.1/si_eldafen_mm036_eps_ob/si_eldafen_mm036_eps_obRespo" +
            "nse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        void si_eldafen_mm036_eps_ob(si_eldafen_mm036_eps_ob1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sap.com/xi/WebService/soap1.1/si_eldafen_mm036_eps_ob", ReplyAction="http://sap.com/xi/WebService/soap1.1/si_eldafen_mm036_eps_ob/si_eldafen_mm036_eps_obRespo" +
            "nse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task si_eldafen_mm036_eps_obAsync(si_eldafen_mm036_eps_ob1 request);
    }
}

namespace Eps.WebService.SAPService_Settlement {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MT_ELDAFEN_MM036_EPS_REQ", WrapperNamespace="http://sap.com/xi/SAPGlobal20/Global", IsWrapped=true)]
    public partial class si_eldafen_mm036_eps_ob1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sap.com/xi/SAPGlobal20/Global", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ITEM")]
        public dt_eldafen_mm036_reqData[] mt_eldafen_mm036_eps_req;
        
        public si_eldafen_mm036_eps_ob1() {
        }
        
        public si_eldafen_mm036_eps_ob1(dt_eldafen_mm036_reqData[] mt_eldafen_mm036_eps_req) {
            this.mt_eldafen_mm036_eps_req = mt_eldafen_mm036_eps_req;
        }
    }
}

namespace Eps.WebService.SAPService_Settlement {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface si_eldafen_mm036_eps_obChannel : Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class si_eldafen_mm036_eps_obClient : System.ServiceModel.ClientBase<Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob>, Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob {
        
        public si_eldafen_mm036_eps_obClient() {
        }
        
        public si_eldafen_mm036_eps_obClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public si_eldafen_mm036_eps_obClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public si_eldafen_mm036_eps_obClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public si_eldafen_mm036_eps_obClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob.si_eldafen_mm036_eps_ob(Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob1 request) {
            base.Channel.si_eldafen_mm036_eps_ob(request);
        }
        
        public void si_eldafen_mm036_eps_ob(Eps.WebService.SAPService_Settlement.dt_eldafen_mm036_reqData[] mt_eldafen_mm036_eps_req) {
            Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob1 inValue = new Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob1();
            inValue.mt_eldafen_mm036_eps_req = mt_eldafen_mm036_eps_req;
            ((Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob)(this)).si_eldafen_mm036_eps_ob(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob.si_eldafen_mm036_eps_obAsync(Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob1 request) {
            return base.Channel.si_eldafen_mm036_eps_obAsync(request);
        }
        
        public System.Threading.Tasks.Task si_eldafen_mm036_eps_obAsync(Eps.WebService.SAPService_Settlement.dt_eldafen_mm036_reqData[] mt_eldafen_mm036_eps_req) {
            Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob1 inValue = new Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob1();
            inValue.mt_eldafen_mm036_eps_req = mt_eldafen_mm036_eps_req;
            return ((Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_ob)(this)).si_eldafen_mm036_eps_obAsync(inValue);
        }
    }
}
