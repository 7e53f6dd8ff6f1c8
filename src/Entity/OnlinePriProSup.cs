using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 网上竞价供应商表WebService领域实体类
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class OnlinePriProSup
    {
        /// <summary>
        /// 网上竞价供应商ID
        /// </summary>	
        [DataMember]
        public int OnlinePriProSupId { get; set; }
        /// <summary>
        /// 网上竞价ID
        /// </summary>	
        [DataMember]
        public int OnlinePricingProjectId { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>	
        [DataMember]
        public int  SupplierId { get; set; }
        /// <summary>
        /// 是否是临时供应商(0否，1是)
        /// </summary>	
        [DataMember]
        public int  IsTemporary { get; set; }
        /// <summary>
        /// 供应商代码
        /// </summary>	
        [DataMember]
        public string  SupplierCode { get; set; }
        /// <summary>
        /// 供应商名称（单位名称）
        /// </summary>	
        [DataMember]
        public string  SupplierName { get; set; }
        /// <summary>
        /// 供应商营业执照
        /// </summary>	
        [DataMember]
        public string SupplierBusinessLicense { get; set; }
        /// <summary>
        /// 供应商税号
        /// </summary>	
        [DataMember]
        public string  SupplierTaxid { get; set; }
        /// <summary>
        /// 首要联系人
        /// </summary>	
        [DataMember]
        public int PrimaryEmployeeid { get; set; }
        /// <summary>
        /// 首要联系人的姓名
        /// </summary>	
        [DataMember]
        public string PrimaryContacter { get; set; }
        /// <summary>
        /// 联系人的手机
        /// </summary>	
        [DataMember]
        public string ContacterMobile { get; set; }
        /// <summary>
        /// 联系人的电话
        /// </summary>	
        [DataMember]
        public string ContacterTelephone { get; set; }
        /// <summary>
        /// 联系人的邮箱(多个用逗号隔开)
        /// </summary>	
        [DataMember]
        public string ContacterEmail { get; set; }
        /// <summary>
        /// 联系人的邮编
        /// </summary>	
        [DataMember]
        public string ContacterPost { get; set; }
        /// <summary>
        /// 联系人的传真
        /// </summary>	
        [DataMember]
        public string ContacterFax { get; set; }
        /// <summary>
        /// 供应关系ID
        /// </summary>	
        [DataMember]
        public int SupplyRelationId { get; set; }
        /// <summary>
        /// 组织ID
        /// </summary>	
        [DataMember]
        public int  OrganizationId { get; set; }
        /// <summary>
        /// 物料分类ID
        /// </summary>	
        [DataMember]
        public int  MaterialCategoryId { get; set; }
        /// <summary>
        /// 供货比率
        /// </summary>	
        [DataMember]
        public int  SupplyRelationRate { get; set; }
        /// <summary>
        /// 业务状态(0=保存，1=提交，2=启动)
        /// </summary>	
        [DataMember]
        public int  SupBuzStatus { get; set; }
        /// <summary>
        /// 推荐人ID
        /// </summary>	
        [DataMember]
        public int  ReferrerBy { get; set; }
        /// <summary>
        /// 推荐人业务角色
        /// </summary>	
        [DataMember]
        public int ReferrerBusinessRole { get; set; }
        /// <summary>
        /// 供应商来源(0=系统数据，1=从业务数据中来（历史交易）)
        /// </summary>	
        [DataMember]
        public int  SupplierSource { get; set; }
        /// <summary>
        /// 停用否(供应商的停用状态影响到信息表的启用状态)
        /// </summary>	
        [DataMember]
        public int  IsUse { get; set; }
        /// <summary>
        /// 受邀类型(0=寻源邀请，1=立即下载，2=定时下载)
        /// </summary>	
        [DataMember]
        public int  AttendType { get; set; }
        /// <summary>
        /// 备注
        /// </summary>	
        [DataMember]
        public string  SupplierDesc { get; set; }
        /// <summary>
        /// 附件
        /// </summary>	
        [DataMember]
        public string  SupplierAttachment { get; set; }
        /// <summary>
        /// 评标权重系数
        /// </summary>	
        [DataMember]
        public double  BidWeightsNum { get; set; }
        /// <summary>
        /// 默认的币种ID;综合比价时，使用的兑换率是配置比价情况中默认币种到此币种的兑换率
        /// </summary>	
        [DataMember]
        public int  DefaultCurrencyId { get; set; }    
        /// <summary>
        /// 默认币种与此币种的兑换率;综合比价时，使用的兑换率是配置比价情况中默认币种到此币种的兑换率
        /// </summary>	
        [DataMember]
        public double BidDefaultRate { get; set; }
        /// <summary>
        /// 提前提醒周期
        /// </summary>	
        [DataMember]
        public double BidWarnStep { get; set; }
        /// <summary>
        /// 提前提醒周期单位(0=年，1=月，2=日，3=时，4=分)
        /// </summary>	
        [DataMember]
        public int BidWarnStepUnits { get; set; }   
        /// <summary>
        /// 延期登录供应商商数
        /// </summary>	
        [DataMember]
        public int DelayQuoteNum { get; set; }
        /// <summary>
        /// 临时供应商代码，临时供应商为流水号，不同项目可能重复
        /// </summary>	
        [DataMember]
        public string  SupplierTempCode { get; set; }
        /// <summary>
        /// 集采风格
        /// </summary>	
        [DataMember]
        public string SupplierStyle { get; set; }
        /// <summary>
        /// 集采颜色
        /// </summary>	
        [DataMember]
        public string SupplierColor { get; set; }
        /// <summary>
        /// 是否允许授标(0=允许授标，1=不允许授标)
        /// </summary>	
        [DataMember]
        public int IsAllowAward { get; set; }   
    }
}
