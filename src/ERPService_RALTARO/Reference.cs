#pragma warning disable 1591

namespace Eps.WebService.ERPService_RALTARO {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TIPTOPServiceGateWaySoapClient : System.ServiceModel.ClientBase<Eps.WebService.ERPService_RALTARO.TIPTOPServiceGateWaySoap>, Eps.WebService.ERPService_RALTARO.TIPTOPServiceGateWaySoap {
        
        public TIPTOPServiceGateWaySoapClient() {
        }
        
        public TIPTOPServiceGateWaySoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TIPTOPServiceGateWaySoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TIPTOPServiceGateWaySoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TIPTOPServiceGateWaySoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string CreateApmi255(string request) {
            return base.Channel.CreateApmi255(request);
        }
        
        public System.Threading.Tasks.Task<string> CreateApmi255Async(string request) {
            return base.Channel.CreateApmi255Async(request);
        }
        
        public string GetAimi100(string request) {
            return base.Channel.GetAimi100(request);
        }
        
        public System.Threading.Tasks.Task<string> GetAimi100Async(string request) {
            return base.Channel.GetAimi100Async(request);
        }
        
        public string GetOrganizationList(string request) {
            return base.Channel.GetOrganizationList(request);
        }
        
        public System.Threading.Tasks.Task<string> GetOrganizationListAsync(string request) {
            return base.Channel.GetOrganizationListAsync(request);
        }
    }
}

#pragma warning restore 1591
