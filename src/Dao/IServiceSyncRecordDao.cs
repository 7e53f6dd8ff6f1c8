/*
 * Declares one method that records a service call; resultDesc defaults to an empty string when
 * omitted.
 */
namespace Eps.WebService.Dao
{
   public interface IServiceSyncRecordDao
    {
        #region 添加异常记录
        int AddServiceSyncRecord(string methodName, string invokeSide, string replySide, string excuteResult,string inputData,string outPutData, string resultDesc = "");
        #endregion
    }
}
