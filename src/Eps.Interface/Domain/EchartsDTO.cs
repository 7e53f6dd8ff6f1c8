/*
 * One dashboard chart point: a category label with two string values and two int values, all set
 * by the caller.
 */
namespace Eps.Interface.Domain.EchartsDTO
{
    /// <summary>
    /// 大屏图表的一个数据点
    /// </summary>
    public class EchartDTO
    {
        /// <summary>
        /// 类目（年月或状态）
        /// </summary>
        public string Categories { get; set; }
        public string AxisValue { get; set; }
        public string AxisValue2 { get; set; }
        public int aAxisValue { get; set; }
        public int aAxisValue2 { get; set; }
    }
}
