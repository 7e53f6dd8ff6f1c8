using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 网上竞价项目表WebService领域实体类
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class OnlinePricingProject
    {
        /// <summary>
        /// 网上竞价项目ID
        /// </summary>	
        [DataMember]
        public int OnlinePricingProjectId { get; set; }
        /// <summary>
        /// 寻源项目类型，0=零星采购项目，1=寻源项目
        /// </summary>	
        [DataMember]
        public int  ProjectType { get; set; }
        /// <summary>
        /// 网上竞价项目编号
        /// </summary>	
        [DataMember]
        public string ProjectCode { get; set; }
        /// <summary>
        /// 网上竞价项目名称
        /// </summary>	
        [DataMember]
        public string ProjectName { get; set; }
        /// <summary>
        /// Application deadline. It is a non-nullable DateTime, so a value that was never set
        /// arrives as DateTime.MinValue, not null.
        /// </summary>
        [DataMember]
        public DateTime ApplyEndDate { get; set; }
        /// <summary>
        /// Final application deadline, paired with ApplyEndDate the way BidFinalEndDate pairs with
        /// BidEndDate. Nothing in this class keeps it on or after ApplyEndDate, so callers must not
        /// assume that order.
        /// </summary>
        [DataMember]
        public DateTime ApplyFinalEndDate { get; set; }
        /// <summary>
        /// 报价结束时间
        /// </summary>	
        [DataMember]
        public DateTime BidEndDate { get; set; }
        /// <summary>
        /// 报价最终结束时间
        /// </summary>	
        [DataMember]
        public DateTime BidFinalEndDate { get; set; }
        /// <summary>
        /// 供应商选择类型0：手动，1：自动
        /// </summary>	
        [DataMember]
        public int SupplierSelectType { get; set; }
        /// <summary>
        /// 报价类型，0=整体，1=细目；
        /// </summary>	
        [DataMember]
        public int  QuoteType { get; set; }
        /// <summary>
        /// 默认含税(0=不含税，1=含税)
        /// </summary>	
        [DataMember]
        public int QuoteIsTax { get; set; }
        /// <summary>
        /// 状态(0=保存,1=启动,99=删除)
        /// </summary>	
        [DataMember]
        public int BuzStatus { get; set; }
        /// <summary>
        /// 客户询价ID
        /// </summary>	
        [DataMember]
        public string ClientInquiryId { get; set; }
        /// <summary>
        /// 询价ID
        /// </summary>	
        [DataMember]
        public int InquiryId { get; set; }
        /// <summary>
        /// 币种
        /// </summary>	
        [DataMember]
        public int ProjectCurrency  { get; set; }
        /// <summary>
        /// 报价允许部分物料报价(0：不允许，1：允许)
        /// </summary>	
        [DataMember]
        public int PartQuoteAllow { get; set; }
        /// <summary>
        /// 组织ID
        /// </summary>	
        [DataMember]
        public int OrganizationId { get; set; }
        /// <summary>
        /// 物料种类ID
        /// </summary>	
        [DataMember]
        public int MaterialCategoryId { get; set; }
    }
}
