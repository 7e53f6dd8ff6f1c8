namespace Eps.WebService.Models
{
    /// <summary>
    /// 业务公共枚举
    /// </summary>
    public static class BizCommon
    {
        /// <summary>
        /// 合同变更明细类型（Buz_Contract_Adjust_Detail.adjust_type）
        /// </summary>
        public enum ContractAdjustDetailType
        {
            /// <summary>删除</summary>
            Del = 0,
            /// <summary>新增</summary>
            Add = 1
        }
    }
}
