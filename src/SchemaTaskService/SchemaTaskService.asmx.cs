/*
 * ASMX web service with a single web method, ClearOfflineUser. It asks the schema task DAO to
 * clear offline users and then removes the "User" entry from the EPS session cache usage,
 * returning an empty string.
 */
using System.Web;
using System.Web.Services;
using Eps.WebService.Dao;
using Eps.WebService.Entity;
using Eps.WebService.Helper;


namespace Eps.WebService.SchemaTaskService
{
    /// <summary>
    /// SchemaTaskService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class SchemaTaskService : System.Web.Services.WebService
    {
        private static ISchemaTaskDao schemaTaskDao = DaoFactory.GetDao<ISchemaTaskDao>("SchemaTaskDao");

        /// <summary>
        /// 清除离线用户
        /// </summary>
        /// <param name="pkId"></param>
        /// <returns></returns>
        [WebMethod]
        public string ClearOfflineUser(int pkId = 0)
        {
            // Runs before the cache removal. If it throws, the cache entry is left as it is and
            // the exception escapes the web method.
            schemaTaskDao.ClearOfflineUser();
            UtilityHelper.RemoveEpsSessionCacheUsage("User");
            return "";
        }

    }
}
