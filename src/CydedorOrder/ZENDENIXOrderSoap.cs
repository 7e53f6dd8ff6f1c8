namespace Eps.WebService.CydedorOrder {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CydedorOrder.ZENDENIXOrderSoap")]
    public interface ZENDENIXOrderSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/HelloWorld", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string HelloWorld();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/HelloWorld", ReplyAction="*")]
        System.Threading.Tasks.Task<string> HelloWorldAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetKey(string functionName, int customerId, string customerCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetKey", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetKeyAsync(string functionName, int customerId, string customerCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/WriteBackAuditResult", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string WriteBackAuditResult(string token, int customerId, string orderCode, int status, string option, string sapCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/WriteBackAuditResult", ReplyAction="*")]
        System.Threading.Tasks.Task<string> WriteBackAuditResultAsync(string token, int customerId, string orderCode, int status, string option, string sapCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Order", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Order();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Order", ReplyAction="*")]
        System.Threading.Tasks.Task<string> OrderAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetOrderDetailStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetOrderDetailStatus(string token, int customerId, long statusChangeTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetOrderDetailStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetOrderDetailStatusAsync(string token, int customerId, long statusChangeTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DeleteOrderDetail", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DeleteOrderDetail(string key, int createCompanyID, long auditCompleteTimeStamp, string orderCode, string sku);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DeleteOrderDetail", ReplyAction="*")]
        System.Threading.Tasks.Task<string> DeleteOrderDetailAsync(string key, int createCompanyID, long auditCompleteTimeStamp, string orderCode, string sku);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SubmitOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string SubmitOrder(string strJsonData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SubmitOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<string> SubmitOrderAsync(string strJsonData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CancelOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string CancelOrder(string strJsonData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CancelOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<string> CancelOrderAsync(string strJsonData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RefundOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string RefundOrder(string strJsonData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RefundOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<string> RefundOrderAsync(string strJsonData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/OrderGoodsReceive", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string OrderGoodsReceive(string strJsonData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/OrderGoodsReceive", ReplyAction="*")]
        System.Threading.Tasks.Task<string> OrderGoodsReceiveAsync(string strJsonData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetPaidOrders", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetPaidOrders(string key, int createCompanyID, long createTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetPaidOrders", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetPaidOrdersAsync(string key, int createCompanyID, long createTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetQctAuditPassOrders", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetQctAuditPassOrders(string key, int createCompanyID, long auditCompleteTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetQctAuditPassOrders", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetQctAuditPassOrdersAsync(string key, int createCompanyID, long auditCompleteTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetCompleteOrders", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetCompleteOrders(string key, int createCompanyID, long completeTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetCompleteOrders", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetCompleteOrdersAsync(string key, int createCompanyID, long completeTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetConfirmRecOrderDetail", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetConfirmRecOrderDetail(string key, int createCompanyID, long confirmRecTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetConfirmRecOrderDetail", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetConfirmRecOrderDetailAsync(string key, int createCompanyID, long confirmRecTimeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetReturnGoodsRecord", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetReturnGoodsRecord(string key, int createCompanyID, long timeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetReturnGoodsRecord", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetReturnGoodsRecordAsync(string key, int createCompanyID, long timeStamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetMPrice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetMPrice(string yctOrderCode, int sourceType, int customerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetMPrice", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetMPriceAsync(string yctOrderCode, int sourceType, int customerId);
    }
}
