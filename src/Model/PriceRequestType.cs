namespace Eps.WebService.Model
{
    /// <summary>
    /// 价格申请（buz_price_apply.REQUEST_TYPE）类型，与统计的询单类型编号一致
    /// </summary>
    public enum PriceRequestType
    {
        /// <summary>
        /// 单一来源
        /// </summary>
        DY = 6,
        /// <summary>
        /// 内部采购
        /// </summary>
        NB = 7,
        /// <summary>
        /// 跟标
        /// </summary>
        GB = 9,
        /// <summary>
        /// 紧急
        /// </summary>
        JINJI = 10
    }
}
