using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class OnlinePriProSBidDTO
    {
        /// <summary>
        /// 供应商报价ID
        /// </summary>	
        [DataMember]
        public int OnlinePriProSBidQuoteId { get; set; }
        /// <summary>
        /// 网上竞价ID
        /// </summary>	
        [DataMember]
        public int OnlinePricingProjectId { get; set; }
        /// <summary>
        /// 报价数量
        /// </summary>	
        [DataMember]
        public double  QuoteCount { get; set; }
        /// <summary>
        /// 报价
        /// </summary>	
        [DataMember]
        public double  QuotePrice { get; set; }
        /// <summary>
        /// 报价Encrypt
        /// </summary>	
        [DataMember]
        public string QuotePriceEncrypt { get; set; }
        /// <summary>
        /// 汇率报价
        /// </summary>	
        [DataMember]
        public double ExchangeQuotePrice { get; set; }
        /// <summary>
        /// 税率
        /// </summary>	
        [DataMember]
        public int  TaxRate { get; set; }
        /// <summary>
        /// 含税单价
        /// </summary>	
        [DataMember]
        public double TaxUnitPrice { get; set; }
        /// <summary>
        /// 含税单价Encrypt
        /// </summary>	
        [DataMember]
        public string TaxUnitPriceEn { get; set; }
        /// <summary>
        /// 未税单价
        /// </summary>	
        [DataMember]
        public double  NotaxUnitPrice { get; set; }
        /// <summary>
        /// 含税单价（汇率）
        /// </summary>	
        [DataMember]
        public double ExchangeTaxUnitPrice { get; set; }
        /// <summary>
        /// 未税单价（汇率)
        /// </summary>	
        [DataMember]
        public double ExchangeNotaxUnitPrice { get; set; }

        /// <summary>
        /// 含税总额
        /// </summary>	
        [DataMember]
        public double  TaxTotalPrice { get; set; }
        /// <summary>
        /// 含税总额Encrypt
        /// </summary>	
        [DataMember]
        public string TaxTotalPriceEn { get; set; }
        /// <summary>
        /// 未税总额
        /// </summary>	
        [DataMember]
        public double  NotaxTotalPrice { get; set; }
        /// <summary>
        /// 含税总额（汇率）
        /// </summary>	
        [DataMember]
        public double ExchangeTaxTotalPrice { get; set; }
        /// <summary>
        /// 未税总额(汇率）
        /// </summary>	
        [DataMember]
        public double  ExchangeNotaxTotalPrice { get; set; }
        /// <summary>
        /// 客户询价明细ID
        /// </summary>	
        [DataMember]
        public string ClientInquiryGoodsId { get; set; }
        /// <summary>
        /// 询价明细ID
        /// </summary>	
        [DataMember]
        public int InquiryGoodsId { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>	
        [DataMember]
        public int SupplierId { get; set; }
    }
}
