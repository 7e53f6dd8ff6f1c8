using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class BidQuoteDto
    {
        /// <summary>
        /// 询价响应ID
        /// </summary>	   
        [DataMember]
        public int OnlineSupQuoteId { get; set; } 
        /// <summary>
        /// 网上竞价供应商ID
        /// </summary>	
        [DataMember]
        public int  OnlinePriProSupId { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>	
        [DataMember]
        public int  SupplierId { get; set; }      
    }
}
