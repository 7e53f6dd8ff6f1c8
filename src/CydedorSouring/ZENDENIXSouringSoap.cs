namespace Eps.WebService.CydedorSouring {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CydedorSouring.ZENDENIXSouringSoap")]
    public interface ZENDENIXSouringSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/HelloWorld", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string HelloWorld();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/HelloWorld", ReplyAction="*")]
        System.Threading.Tasks.Task<string> HelloWorldAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CreateInquiry", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateInquiryResponse CreateInquiry(CreateInquiryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CreateInquiry", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateInquiryResponse> CreateInquiryAsync(CreateInquiryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/EarlyStopInquiry", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EarlyStopInquiryResponse EarlyStopInquiry(EarlyStopInquiryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/EarlyStopInquiry", ReplyAction="*")]
        System.Threading.Tasks.Task<EarlyStopInquiryResponse> EarlyStopInquiryAsync(EarlyStopInquiryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CounterOffer", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CounterOfferResponse CounterOffer(CounterOfferRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CounterOffer", ReplyAction="*")]
        System.Threading.Tasks.Task<CounterOfferResponse> CounterOfferAsync(CounterOfferRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PricingCalibration", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PricingCalibrationResponse PricingCalibration(PricingCalibrationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PricingCalibration", ReplyAction="*")]
        System.Threading.Tasks.Task<PricingCalibrationResponse> PricingCalibrationAsync(PricingCalibrationRequest request);
    }
}
