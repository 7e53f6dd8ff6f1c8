/*
 * Creates a DAO by class name from this assembly, using the SqlDao namespace when DBType is "1"
 * and OraDao for any other or missing value.
 */
using System.Configuration;
using System.Reflection;

namespace Eps.WebService.Helper
{
    /// <summary>
    /// Dao工厂：DBType为1时创建Eps.WebService.Dao.SqlDao下的实现，否则创建Eps.WebService.Dao.OraDao下的实现
    /// </summary>
    public static class DaoFactory
    {
        public static T GetDao<T>(string daoName)
        {
            string daoNamespace = ConfigurationManager.AppSettings["DBType"] == "1" ? "SqlDao" : "OraDao";
            // A name with no matching class gives null, not an exception.
            return (T)Assembly.GetExecutingAssembly().CreateInstance("Eps.WebService.Dao." + daoNamespace + "." + daoName);
        }
    }
}
