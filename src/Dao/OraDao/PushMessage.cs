// 推送不访问数据库：DBType为Oracle时DaoFactory取OraDao.PushMessage，用同一实现
namespace Eps.WebService.Dao.OraDao
{
    /// <summary>
    /// Adds no members of its own; all behaviour is inherited from SqlDao.PushMessage.
    /// </summary>
    public class PushMessage : SqlDao.PushMessage { }
}
