using System;

namespace Eps.WebService.Dao
{
    /// <summary>
    /// 阿兹台克密封码
    /// </summary>
    public interface IAZTSealCodeDao
    {
        /// <summary>
        /// 同步阿兹台克密封码（范提AZT+指定日期范围内更新的密封码）
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        void SynceAZTSealCode(DateTime beginDate, DateTime endDate);
    }
}
