using System;
using System.Web;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 订单统计报表WebService领域实体类
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class OrderReport
    {
        /// <summary>
        /// 统计年
        /// </summary>	
        [DataMember]
        public int ReportYear { get; set; }
        /// <summary>
        /// 统计月
        /// </summary>	
        [DataMember]
        public int ReportMonth { get; set; }
        /// <summary>
        /// 统计日
        /// </summary>	
        [DataMember]
        public int ReportDate { get; set; }
        /// <summary>
        /// 订单数量
        /// </summary>	
        [DataMember]
        public int OrderNum { get; set; }
        /// <summary>
        /// 订单总额
        /// </summary>	
        [DataMember]
        public double TotalPrice { get; set; }
    }
}
