#pragma warning disable 1591

namespace Eps.WebService.CydedorOrder {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ZENDENIXOrderSoapClient : System.ServiceModel.ClientBase<Eps.WebService.CydedorOrder.ZENDENIXOrderSoap>, Eps.WebService.CydedorOrder.ZENDENIXOrderSoap {
        
        public ZENDENIXOrderSoapClient() {
        }
        
        public ZENDENIXOrderSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ZENDENIXOrderSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ZENDENIXOrderSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ZENDENIXOrderSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string HelloWorld() {
            return base.Channel.HelloWorld();
        }
        
        public System.Threading.Tasks.Task<string> HelloWorldAsync() {
            return base.Channel.HelloWorldAsync();
        }
        
        public string GetKey(string functionName, int customerId, string customerCode) {
            return base.Channel.GetKey(functionName, customerId, customerCode);
        }
        
        public System.Threading.Tasks.Task<string> GetKeyAsync(string functionName, int customerId, string customerCode) {
            return base.Channel.GetKeyAsync(functionName, customerId, customerCode);
        }
        
        public string WriteBackAuditResult(string token, int customerId, string orderCode, int status, string option, string sapCode) {
            return base.Channel.WriteBackAuditResult(token, customerId, orderCode, status, option, sapCode);
        }
        
        public System.Threading.Tasks.Task<string> WriteBackAuditResultAsync(string token, int customerId, string orderCode, int status, string option, string sapCode) {
            return base.Channel.WriteBackAuditResultAsync(token, customerId, orderCode, status, option, sapCode);
        }
        
        public string Order() {
            return base.Channel.Order();
        }
        
        public System.Threading.Tasks.Task<string> OrderAsync() {
            return base.Channel.OrderAsync();
        }
        
        public string GetOrderDetailStatus(string token, int customerId, long statusChangeTimeStamp) {
            return base.Channel.GetOrderDetailStatus(token, customerId, statusChangeTimeStamp);
        }
        
        public System.Threading.Tasks.Task<string> GetOrderDetailStatusAsync(string token, int customerId, long statusChangeTimeStamp) {
            return base.Channel.GetOrderDetailStatusAsync(token, customerId, statusChangeTimeStamp);
        }
        
        public string DeleteOrderDetail(string key, int createCompanyID, long auditCompleteTimeStamp, string orderCode, string sku) {
            return base.Channel.DeleteOrderDetail(key, createCompanyID, auditCompleteTimeStamp, orderCode, sku);
        }
        
        public System.Threading.Tasks.Task<string> DeleteOrderDetailAsync(string key, int createCompanyID, long auditCompleteTimeStamp, string orderCode, string sku) {
            return base.Channel.DeleteOrderDetailAsync(key, createCompanyID, auditCompleteTimeStamp, orderCode, sku);
        }
        
        public string SubmitOrder(string strJsonData) {
            return base.Channel.SubmitOrder(strJsonData);
        }
        
        public System.Threading.Tasks.Task<string> SubmitOrderAsync(string strJsonData) {
            return base.Channel.SubmitOrderAsync(strJsonData);
        }
        
        public string CancelOrder(string strJsonData) {
            return base.Channel.CancelOrder(strJsonData);
        }
        
        public System.Threading.Tasks.Task<string> CancelOrderAsync(string strJsonData) {
            return base.Channel.CancelOrderAsync(strJsonData);
        }
        
        public string RefundOrder(string strJsonData) {
            return base.Channel.RefundOrder(strJsonData);
        }
        
        public System.Threading.Tasks.Task<string> RefundOrderAsync(string strJsonData) {
            return base.Channel.RefundOrderAsync(strJsonData);
        }
        
        public string OrderGoodsReceive(string strJsonData) {
            return base.Channel.OrderGoodsReceive(strJsonData);
        }
        
        public System.Threading.Tasks.Task<string> OrderGoodsReceiveAsync(string strJsonData) {
            return base.Channel.OrderGoodsReceiveAsync(strJsonData);
        }
        
        public string GetPaidOrders(string key, int createCompanyID, long createTimeStamp) {
            return base.Channel.GetPaidOrders(key, createCompanyID, createTimeStamp);
        }
        
        public System.Threading.Tasks.Task<string> GetPaidOrdersAsync(string key, int createCompanyID, long createTimeStamp) {
            return base.Channel.GetPaidOrdersAsync(key, createCompanyID, createTimeStamp);
        }
        
        public string GetQctAuditPassOrders(string key, int createCompanyID, long auditCompleteTimeStamp) {
            return base.Channel.GetQctAuditPassOrders(key, createCompanyID, auditCompleteTimeStamp);
        }
        
        public System.Threading.Tasks.Task<string> GetQctAuditPassOrdersAsync(string key, int createCompanyID, long auditCompleteTimeStamp) {
            return base.Channel.GetQctAuditPassOrdersAsync(key, createCompanyID, auditCompleteTimeStamp);
        }
        
        public string GetCompleteOrders(string key, int createCompanyID, long completeTimeStamp) {
            return base.Channel.GetCompleteOrders(key, createCompanyID, completeTimeStamp);
        }
        
        public System.Threading.Tasks.Task<string> GetCompleteOrdersAsync(string key, int createCompanyID, long completeTimeStamp) {
            return base.Channel.GetCompleteOrdersAsync(key, createCompanyID, completeTimeStamp);
        }
        
        public string GetConfirmRecOrderDetail(string key, int createCompanyID, long confirmRecTimeStamp) {
            return base.Channel.GetConfirmRecOrderDetail(key, createCompanyID, confirmRecTimeStamp);
        }
        
        public System.Threading.Tasks.Task<string> GetConfirmRecOrderDetailAsync(string key, int createCompanyID, long confirmRecTimeStamp) {
            return base.Channel.GetConfirmRecOrderDetailAsync(key, createCompanyID, confirmRecTimeStamp);
        }
        
        public string GetReturnGoodsRecord(string key, int createCompanyID, long timeStamp) {
            return base.Channel.GetReturnGoodsRecord(key, createCompanyID, timeStamp);
        }
        
        public System.Threading.Tasks.Task<string> GetReturnGoodsRecordAsync(string key, int createCompanyID, long timeStamp) {
            return base.Channel.GetReturnGoodsRecordAsync(key, createCompanyID, timeStamp);
        }
        
        public string GetMPrice(string yctOrderCode, int sourceType, int customerId) {
            return base.Channel.GetMPrice(yctOrderCode, sourceType, customerId);
        }
        
        public System.Threading.Tasks.Task<string> GetMPriceAsync(string yctOrderCode, int sourceType, int customerId) {
            return base.Channel.GetMPriceAsync(yctOrderCode, sourceType, customerId);
        }
    }
}

#pragma warning restore 1591
