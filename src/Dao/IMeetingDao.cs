using Eps.Interface.Domain.QctDTO;

namespace Eps.WebService.Dao
{
    /// <summary>
    /// The result of the status update is returned as a plain string.
    /// </summary>
    public interface IMeetingDao
    {
       /// <summary>
       /// 全时会议状态同步
       /// </summary>
       /// <param name="request"></param>
       /// <returns></returns>
        string UpdateQuanShiMeetingStatus(QSRequest request);
    }
}
