using System;
using System.Web;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 供应商注册与合格报表WebService领域实体类
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class SupplierReport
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
        /// 注册数量
        /// </summary>	
        [DataMember]
        public int RegisterNum { get; set; }
        /// <summary>
        /// 合格数量
        /// </summary>	
        [DataMember]
        public int QualifiedNum { get; set; }
    }
}
