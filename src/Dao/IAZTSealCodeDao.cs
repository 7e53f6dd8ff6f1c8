using System;

namespace Eps.WebService.Dao
{
    /// <summary>
    /// 爱知通印章
    /// </summary>
    public interface IAZTSealCodeDao
    {
        /// <summary>
        /// 同步爱知通印章数据（指定时间范围内制作的印章）
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        void SyncAZTSealCode(DateTime beginDate, DateTime endDate);
    }
}
