using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 网上竞价明细清单表WebService领域实体类
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class OnlinePriProBid
    {
        /// <summary>
        /// 网上竞价明细清单ID
        /// </summary>	
        [DataMember]
        public int OnlinePriProBidId { get; set; }
        /// <summary>
        /// 网上竞价项目ID
        /// </summary>	
        [DataMember]
        public int OnlinePricingProjectId { get; set; }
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
        /// 采报数量
        /// </summary>	
        [DataMember]
        public int  MaterialCount { get; set; }
        /// <summary>
        /// 交货日期
        /// </summary>	
        [DataMember]
        public DateTime DeliveryDate { get; set; }
    }
}
