namespace Eps.WebService.ERPService_RALTARO {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.dsc.com.tw/tiptop/TIPTOPServiceGateWay", ConfigurationName="ERPService_RALTARO.TIPTOPServiceGateWaySoap")]
    public interface TIPTOPServiceGateWaySoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]

        [System.ServiceModel.XmlSerializerFormat(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]

        [return: System.ServiceModel.MessageParameterAttribute(Name="response")]

        string CreateApmi255(string request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]

        [return: System.ServiceModel.MessageParameterAttribute(Name="response")]

        System.Threading.Tasks.Task<string> CreateApmi255Async(string request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]

        [System.ServiceModel.XmlSerializerFormat(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]

        [return: System.ServiceModel.MessageParameterAttribute(Name="response")]

        string GetAimi100(string request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]

        [return: System.ServiceModel.MessageParameterAttribute(Name="response")]

        System.Threading.Tasks.Task<string> GetAimi100Async(string request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]

        [System.ServiceModel.XmlSerializerFormat(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]

        [return: System.ServiceModel.MessageParameterAttribute(Name="response")]

        string GetOrganizationList(string request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]

        [return: System.ServiceModel.MessageParameterAttribute(Name="response")]
        
        System.Threading.Tasks.Task<string> GetOrganizationListAsync(string request);
    }
}
