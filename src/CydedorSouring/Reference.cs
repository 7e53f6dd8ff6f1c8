#pragma warning disable 1591

namespace Eps.WebService.CydedorSouring {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ZENDENIXSouringSoapClient : System.ServiceModel.ClientBase<Eps.WebService.CydedorSouring.ZENDENIXSouringSoap>, Eps.WebService.CydedorSouring.ZENDENIXSouringSoap {
        
        public ZENDENIXSouringSoapClient() {
        }
        
        public ZENDENIXSouringSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ZENDENIXSouringSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ZENDENIXSouringSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ZENDENIXSouringSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string HelloWorld() {
            return base.Channel.HelloWorld();
        }
        
        public System.Threading.Tasks.Task<string> HelloWorldAsync() {
            return base.Channel.HelloWorldAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Eps.WebService.CydedorSouring.CreateInquiryResponse Eps.WebService.CydedorSouring.ZENDENIXSouringSoap.CreateInquiry(Eps.WebService.CydedorSouring.CreateInquiryRequest request) {
            return base.Channel.CreateInquiry(request);
        }
        
        public string CreateInquiry(Eps.WebService.CydedorSouring.MySoapHeader MySoapHeader, string strJsonData) {
            Eps.WebService.CydedorSouring.CreateInquiryRequest inValue = new Eps.WebService.CydedorSouring.CreateInquiryRequest();
            inValue.MySoapHeader = MySoapHeader;
            inValue.strJsonData = strJsonData;
            Eps.WebService.CydedorSouring.CreateInquiryResponse retVal = ((Eps.WebService.CydedorSouring.ZENDENIXSouringSoap)(this)).CreateInquiry(inValue);
            return retVal.CreateInquiryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Eps.WebService.CydedorSouring.CreateInquiryResponse> Eps.WebService.CydedorSouring.ZENDENIXSouringSoap.CreateInquiryAsync(Eps.WebService.CydedorSouring.CreateInquiryRequest request) {
            return base.Channel.CreateInquiryAsync(request);
        }
        
        public System.Threading.Tasks.Task<Eps.WebService.CydedorSouring.CreateInquiryResponse> CreateInquiryAsync(Eps.WebService.CydedorSouring.MySoapHeader MySoapHeader, string strJsonData) {
            Eps.WebService.CydedorSouring.CreateInquiryRequest inValue = new Eps.WebService.CydedorSouring.CreateInquiryRequest();
            inValue.MySoapHeader = MySoapHeader;
            inValue.strJsonData = strJsonData;
            return ((Eps.WebService.CydedorSouring.ZENDENIXSouringSoap)(this)).CreateInquiryAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Eps.WebService.CydedorSouring.EarlyStopInquiryResponse Eps.WebService.CydedorSouring.ZENDENIXSouringSoap.EarlyStopInquiry(Eps.WebService.CydedorSouring.EarlyStopInquiryRequest request) {
            return base.Channel.EarlyStopInquiry(request);
        }
        
        public string EarlyStopInquiry(Eps.WebService.CydedorSouring.MySoapHeader MySoapHeader, string strJsonData) {
            Eps.WebService.CydedorSouring.EarlyStopInquiryRequest inValue = new Eps.WebService.CydedorSouring.EarlyStopInquiryRequest();
            inValue.MySoapHeader = MySoapHeader;
            inValue.strJsonData = strJsonData;
            Eps.WebService.CydedorSouring.EarlyStopInquiryResponse retVal = ((Eps.WebService.CydedorSouring.ZENDENIXSouringSoap)(this)).EarlyStopInquiry(inValue);
            return retVal.EarlyStopInquiryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Eps.WebService.CydedorSouring.EarlyStopInquiryResponse> Eps.WebService.CydedorSouring.ZENDENIXSouringSoap.EarlyStopInquiryAsync(Eps.WebService.CydedorSouring.EarlyStopInquiryRequest request) {
            return base.Channel.EarlyStopInquiryAsync(request);
        }
        
        public System.Threading.Tasks.Task<Eps.WebService.CydedorSouring.EarlyStopInquiryResponse> EarlyStopInquiryAsync(Eps.WebService.CydedorSouring.MySoapHeader MySoapHeader, string strJsonData) {
            Eps.WebService.CydedorSouring.EarlyStopInquiryRequest inValue = new Eps.WebService.CydedorSouring.EarlyStopInquiryRequest();
            inValue.MySoapHeader = MySoapHeader;
            inValue.strJsonData = strJsonData;
            return ((Eps.WebService.CydedorSouring.ZENDENIXSouringSoap)(this)).EarlyStopInquiryAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Eps.WebService.CydedorSouring.CounterOfferResponse Eps.WebService.CydedorSouring.ZENDENIXSouringSoap.CounterOffer(Eps.WebService.CydedorSouring.CounterOfferRequest request) {
            return base.Channel.CounterOffer(request);
        }
        
        public string CounterOffer(Eps.WebService.CydedorSouring.MySoapHeader MySoapHeader, string strJsonData) {
            Eps.WebService.CydedorSouring.CounterOfferRequest inValue = new Eps.WebService.CydedorSouring.CounterOfferRequest();
            inValue.MySoapHeader = MySoapHeader;
            inValue.strJsonData = strJsonData;
            Eps.WebService.CydedorSouring.CounterOfferResponse retVal = ((Eps.WebService.CydedorSouring.ZENDENIXSouringSoap)(this)).CounterOffer(inValue);
            return retVal.CounterOfferResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Eps.WebService.CydedorSouring.CounterOfferResponse> Eps.WebService.CydedorSouring.ZENDENIXSouringSoap.CounterOfferAsync(Eps.WebService.CydedorSouring.CounterOfferRequest request) {
            return base.Channel.CounterOfferAsync(request);
        }
        
        public System.Threading.Tasks.Task<Eps.WebService.CydedorSouring.CounterOfferResponse> CounterOfferAsync(Eps.WebService.CydedorSouring.MySoapHeader MySoapHeader, string strJsonData) {
            Eps.WebService.CydedorSouring.CounterOfferRequest inValue = new Eps.WebService.CydedorSouring.CounterOfferRequest();
            inValue.MySoapHeader = MySoapHeader;
            inValue.strJsonData = strJsonData;
            return ((Eps.WebService.CydedorSouring.ZENDENIXSouringSoap)(this)).CounterOfferAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Eps.WebService.CydedorSouring.PricingCalibrationResponse Eps.WebService.CydedorSouring.ZENDENIXSouringSoap.PricingCalibration(Eps.WebService.CydedorSouring.PricingCalibrationRequest request) {
            return base.Channel.PricingCalibration(request);
        }
        
        public string PricingCalibration(Eps.WebService.CydedorSouring.MySoapHeader MySoapHeader, string strJsonData) {
            Eps.WebService.CydedorSouring.PricingCalibrationRequest inValue = new Eps.WebService.CydedorSouring.PricingCalibrationRequest();
            inValue.MySoapHeader = MySoapHeader;
            inValue.strJsonData = strJsonData;
            Eps.WebService.CydedorSouring.PricingCalibrationResponse retVal = ((Eps.WebService.CydedorSouring.ZENDENIXSouringSoap)(this)).PricingCalibration(inValue);
            return retVal.PricingCalibrationResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Eps.WebService.CydedorSouring.PricingCalibrationResponse> Eps.WebService.CydedorSouring.ZENDENIXSouringSoap.PricingCalibrationAsync(Eps.WebService.CydedorSouring.PricingCalibrationRequest request) {
            return base.Channel.PricingCalibrationAsync(request);
        }
        
        public System.Threading.Tasks.Task<Eps.WebService.CydedorSouring.PricingCalibrationResponse> PricingCalibrationAsync(Eps.WebService.CydedorSouring.MySoapHeader MySoapHeader, string strJsonData) {
            Eps.WebService.CydedorSouring.PricingCalibrationRequest inValue = new Eps.WebService.CydedorSouring.PricingCalibrationRequest();
            inValue.MySoapHeader = MySoapHeader;
            inValue.strJsonData = strJsonData;
            return ((Eps.WebService.CydedorSouring.ZENDENIXSouringSoap)(this)).PricingCalibrationAsync(inValue);
        }
    }
}

#pragma warning restore 1591
