using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 网上竞价供应商报价表WebService领域实体类
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class OnlinePriProSBidQuote
    {
        /// <summary>
        /// 供应商报价ID
        /// </summary>	
        [DataMember]
        public int  OnlinePriProSBidQuoteId { get; set; }
        /// <summary>
        /// 网上竞价ID
        /// </summary>	
        [DataMember]
        public int  OnlinePricingProjectId { get; set; }
        /// <summary>
        /// 询价响应单ID
        /// </summary>	
        [DataMember]
        public int  OnlineSupQuoteId { get; set; }
        /// <summary>
        /// 响应首页ID
        /// </summary>	
        [DataMember]
        public int  OnlineSupQuoteFirstId { get; set; }
        /// <summary>
        /// 供应商投标ID
        /// </summary>	
        [DataMember]
        public int   OnlineSupBidTendersId { get; set; }
        /// <summary>
        /// 供应商邀请ID
        /// </summary>	
        [DataMember]
        public int  OnlinePriProTendersId { get; set; }
        /// <summary>
        /// 网上竞价明细清单ID
        /// </summary>	
        [DataMember]
        public int OnlinePriProBidId { get; set; }
        /// <summary>
        /// 组织ID
        /// </summary>	  
        [DataMember]
        public string OrganizationId { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>	
        [DataMember]
        public int OnlinePriProSupId { get; set; }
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
        public double  ExchangeQuotePrice { get; set; }
        /// <summary>
        /// 税率
        /// </summary>	
        [DataMember]
        public int TaxRate { get; set; }
        /// <summary>
        /// 含税单价
        /// </summary>	
        [DataMember]
        public double  TaxUnitPrice { get; set; }
        /// <summary>
        /// 含税单价Encrypt
        /// </summary>	
        [DataMember]
        public string TaxUnitPriceEn { get; set; }
        /// <summary>
        /// 未税单价
        /// </summary>	
        [DataMember]
        public double NotaxUnitPrice { get; set; }
        /// <summary>
        /// 含税单价（汇率）
        /// </summary>	
        [DataMember]
        public double ExchangeTaxUnitPrice { get; set; }
        /// <summary>
        /// 未税单价（汇率)
        /// </summary>	
        [DataMember]
        public double  ExchangeNotaxUnitPrice { get; set; }
       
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
        public double NotaxTotalPrice { get; set; }
        /// <summary>
        /// 含税总额（汇率）
        /// </summary>	
        [DataMember]
        public double  ExchangeTaxTotalPrice { get; set; }
        /// <summary>
        /// 未税总额(汇率）
        /// </summary>	
        [DataMember]
        public double  ExchangeNotaxTotalPrice { get; set; }
        /// <summary>
        /// 报价数量
        /// </summary>	
        [DataMember]
        public double  QuoteCount { get; set; }
        /// <summary>
        /// 报价时间
        /// </summary>	
        [DataMember]
        public DateTime QuoteDate { get; set; }
        /// <summary>
        /// 交货日期
        /// </summary>	
        [DataMember]
        public DateTime DeliveryDate { get; set; }
        /// <summary>
        /// 交货地点
        /// </summary>	
        [DataMember]
        public string DeliveryPlace { get; set; }
        /// <summary>
        /// 备注
        /// </summary>	
        [DataMember]
        public string  QuoteDesc { get; set; }
        /// <summary>
        /// 附件
        /// </summary>	
        [DataMember]
        public string QuoteAttachment { get; set; }
        /// <summary>
        /// 报价状态(0，1)
        /// </summary>	
        [DataMember]
        public int QuoteStatus { get; set; }
        /// <summary>
        /// 是否要洽谈(0，1)
        /// </summary>	
        [DataMember]
        public int ConsultFlag { get; set; }
        /// <summary>
        /// 单价排名
        /// </summary>	
        [DataMember]
        public int  QuotePriceSort { get; set; }
        /// <summary>
        /// 含税总价排名
        /// </summary>	
        [DataMember]
        public int  TaxTotalPriceSort { get; set; }
        /// <summary>
        /// 未税总价排名
        /// </summary>	
        [DataMember]
        public int  NotaxTotalPriceSort { get; set; }
        /// <summary>
        /// 比价中标单价
        /// </summary>	
        [DataMember]
        public double  AwardPrice { get; set; }
        /// <summary>
        /// 比价中标数量
        /// </summary>	
        [DataMember]
        public double  AwardAmount { get; set; }
        /// <summary>
        /// 比价中标比例
        /// </summary>	
        [DataMember]
        public double  AwardPercent { get; set; }
        /// <summary>
        /// 比价中标金额
        /// </summary>	
        [DataMember]
        public double  AwardPriceSum { get; set; }
        /// <summary>
        /// 比价节约金额
        /// </summary>	
        [DataMember]
        public double  SavingPriceSum { get; set; }
        /// <summary>
        /// 是否中标项( 0为未中标，1为中标)
        /// </summary>	
        [DataMember]
        public int  IsAward { get; set; }
        /// <summary>
        /// 报价单形式(0=网上报价，1=EXCEL模板)
        /// </summary>	
        [DataMember]
        public int QuoteForm { get; set; }
        /// <summary>
        /// 是否允许下载报价单(0=不允许，1=允许
        /// </summary>	
        [DataMember]
        public int  IsQuoteForm { get; set; }
        /// <summary>
        /// 单报价全集ID（供应商做出价用）
        /// </summary>	
        [DataMember]
        public int  QuotationGoodsId { get; set; }
    }
}
