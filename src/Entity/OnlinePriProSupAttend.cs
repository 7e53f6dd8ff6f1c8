using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 网上竞价供应商邀请表WebService领域实体类
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class OnlinePriProSupAttend
    {
        /// <summary>
        /// 网上竞价供应商邀请ID
        /// </summary>	
        [DataMember]
        public int OnlinePriProSupAttendId { get; set; }
        /// <summary>
        /// 网上竞价项目ID
        /// </summary>	
        [DataMember]
        public int OnlinePricingProjectId { get; set; }
        /// <summary>
        /// 网上竞价供应商ID
        /// </summary>	
        [DataMember]
        public int OnlinePriProSupId { get; set; }
        /// <summary>
        /// 受邀类型(0寻源邀请，1定时下载
        /// </summary>	
        [DataMember]
        public int  AttendType { get; set; }
        /// <summary>
        /// 受邀状态（0未受邀 1已受邀 2拒绝接受受邀 3接受受邀）
        /// </summary>	
        [DataMember]
        public int  AttendStatus { get; set; }
        /// <summary>
        /// 邀请次数
        /// </summary>	
        [DataMember]
        public int  InviteTimes { get; set; }
        /// <summary>
        /// 查看权限(只读权限)，0否1是
        /// </summary>	
        [DataMember]
        public int CanViewBid { get; set; }
        /// <summary>
        /// 报价权限:0否1是
        /// </summary>	
        [DataMember]
        public int CanQuoteBid { get; set; }
        /// <summary>
        /// 供应商已经缴纳了招标文件费用;比价文件费用
        /// </summary>	  
        [DataMember]
        public int BidFileFee { get; set; }
        /// <summary>
        /// 保证金费用
        /// </summary>	
        [DataMember]
        public int MarginFee { get; set; }
        /// <summary>
        /// 供应商已经进入询价详细
        /// </summary>	
        [DataMember]
        public int IsEnterDetail { get; set; }
        /// <summary>
        /// 是否签到
        /// </summary>	
        [DataMember]
        public int IsSignIn { get; set; }
        /// <summary>
        /// 签到日期
        /// </summary>	
        [DataMember]
        public DateTime SignInDate { get; set; }
        /// <summary>
        /// 资格审查结果(0=未及格，1=及格)
        /// </summary>	
        [DataMember]
        public int  QualifyAuditResult { get; set; }
        /// <summary>
        /// 关系审批未及格的原因
        /// </summary>	
        [DataMember]
        public string QualifyAuditDesc { get; set; }
        /// <summary>
        /// 关系审批附件
        /// </summary>	
        [DataMember]
        public string QualifyAuditAttachment { get; set; }
        /// <summary>
        /// 被邀请原因
        /// </summary>	
        [DataMember]
        public string ReinviteDesc { get; set; }
        /// <summary>
        /// 退回人
        /// </summary>	
        [DataMember]
        public int  InvialBy { get; set; }
        /// <summary>
        /// 被退回日期
        /// </summary>	
        [DataMember]
        public DateTime InvialDate { get; set; }
        /// <summary>
        /// 被退回原因
        /// </summary>	
        [DataMember]
        public string InvialDesc { get; set; }
        /// <summary>
        /// 被退回的附件
        /// </summary>	
        [DataMember]
        public string InvialAttachment { get; set; }
        /// <summary>
        /// 最近一次的客户端响应时长,单位毫秒
        /// </summary>	
        [DataMember]
        public double ClientResponseMsec { get; set; }
        /// <summary>
        /// 最近一次的客户端时间
        /// </summary>	
        [DataMember]
        public DateTime ClientResponseTime { get; set; }
        /// <summary>
        /// 最近一次客户端IP
        /// </summary>	
        [DataMember]
        public string ClientIp { get; set; }
        /// <summary>
        /// 最近一次客户端状态
        /// </summary>	
        [DataMember]
        public int ClientOnlineStatus { get; set; }
        /// <summary>
        /// 报名日期
        /// </summary>	
        [DataMember]
        public DateTime SignUpDate { get; set; }
        /// <summary>
        /// ‘报价日期
        /// </summary>      	
        [DataMember]
        public DateTime QuoteDate { get; set; }
        /// <summary>
        /// 是否允许报价(0=允许报价，1=不允许报价)
        /// </summary>	
        [DataMember]
        public int IsAllowQuote { get; set; } 
    }
}
