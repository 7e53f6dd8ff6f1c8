using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class OnlineSupQuote
    {
        /// <summary>
        /// 询价响应ID
        /// </summary>	
        [DataMember]
        public int  OnlineSupQuoteId { get; set; }
        /// <summary>
        /// 响应首页ID
        /// </summary>	
        [DataMember]
        public int OnlineSupQuoteFirstId { get; set; }
        /// <summary>
        /// 网上竞价ID
        /// </summary>	
        [DataMember]
        public int OnlinePricingProjectId { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>	
        [DataMember]
        public int OnlinePriProSupId { get; set; }
        /// <summary>
        /// 报价类型
        /// </summary>	
        [DataMember]
        public int QuoteType { get; set; }
        /// <summary>
        /// 报价币种ID
        /// </summary>	
        [DataMember]
        public int QuoteCurrencyId { get; set; }
        /// <summary>
        /// 整体报价金额
        /// </summary>	
        [DataMember]
        public double  QuotePriceSum { get; set; }
        /// <summary>
        /// 下浮点总价
        /// </summary>	
        [DataMember]
        public string QuotePriceSumEncrypt { get; set; }
        /// <summary>
        /// 整体报价总金额 -----未税
        /// </summary>	
        [DataMember]
        public double  QuoteNotaxPriceSum { get; set; }
        /// <summary>
        /// 含税汇率报价金额
        /// </summary>	
        [DataMember]
        public double  ExchangePriceSum { get; set; }
        /// <summary>
        /// 含税汇率报价总金额
        /// </summary>	
        [DataMember]
        public double  ExchangeTaxPriceSum { get; set; }
        /// <summary>
        /// 未税汇率报价总金额
        /// </summary>	
        [DataMember]
        public double  ExchangeNotaxPriceSum { get; set; }
        /// <summary>
        /// 响应日期
        /// </summary>	
        [DataMember]
        public DateTime QuoteDate { get; set; }
        /// <summary>
        /// Free-text description of the quote state. It sits beside the numeric BuzStatus and
        /// InvaildReason, but nothing here keeps the text in step with those numbers, so it may be
        /// null or disagree with them. The DataMember attribute sets no Name, so the property name
        /// is the element name on the wire; renaming it breaks existing clients. It sets no Order
        /// either, so members are written in alphabetical order; adding a member can move this
        /// one's position. [Serializable] also ties binary serialization to the backing field name,
        /// which follows the property name.
        /// </summary>
        [DataMember]
        public string QuoteStateDesc { get; set; }
        /// <summary>
        /// 报价说明
        /// </summary>	
        [DataMember]
        public string QuoteDesc { get; set; }
        /// <summary>
        /// 报价附件
        /// </summary>	
        [DataMember]
        public string  QuoteAttachment { get; set; }
        /// <summary>
        /// 状态
        /// </summary>	
        [DataMember]
        public int BuzStatus { get; set; }

        /// <summary>
        /// 无效原因
        /// </summary>	
        [DataMember]
        public int InvaildReason { get; set; }
        /// <summary>
        /// 排名
        /// </summary>	
        [DataMember]
        public int TotalSort { get; set; }
        /// <summary>
        /// 中标金额
        /// </summary>	
        [DataMember]
        public double  AwardPriceSum { get; set; }
        /// <summary>
        /// 节约金额
        /// </summary>	
        [DataMember]
        public double  SavingPriceSum { get; set; }
        /// <summary>
        /// 节约率
        /// </summary>	
        [DataMember]
        public double AwardPricePer { get; set; }
        /// <summary>
        /// 建始人
        /// </summary>	
        [DataMember]
        public int CreateBy { get; set; }
        /// <summary>
        /// 建始人业务角色
        /// </summary>	
        [DataMember]
        public int  CreateBusinessRole { get; set; }
        /// <summary>
        /// 建始日期
        /// </summary>	
        [DataMember]
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// 更新人
        /// </summary>	
        [DataMember]
        public int UpdateBy { get; set; }
        /// <summary>
        /// 更新人业务角色
        /// </summary>	
        [DataMember]
        public int UpdateBusinessRole { get; set; }
        /// <summary>
        /// 更新日期
        /// </summary>	
        [DataMember]
        public DateTime UpdateDate { get; set; }
    }
}
