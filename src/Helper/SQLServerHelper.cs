/*
 * Exposes SQL Server table, scalar, non-query and batch calls as thin static wrappers. Each one
 * forwards to DbAccess with the fixed provider key "SqlProvider". Connection strings are looked up
 * by name through DbAccess.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Eps.WebService.Helper;

namespace Eps.WebService
{
    /// <summary>
    /// SQL Server数据库帮助类（提供程序取自appSettings的SqlProvider）
    /// </summary>
    public static class SQLServerHelper
    {
        private const string Provider = "SqlProvider";
        /// <summary>
        /// Resolved through DbAccess on every read and not cached here.
        /// </summary>
        public static string EPSConnString => DbAccess.ConnString("EPSConnString");
        public static string StatConnString => DbAccess.ConnString("StatConnString");

        /// <summary>
        /// 查询数据表，连接字符串为空时使用EPSConnString
        /// </summary>
        public static DataTable ExecuteDataTable(string cmdText, string connString = null, params SqlParameter[] parms)
        {
            // Because parms comes after the optional connString, parameters can only be passed
            // after a connection string or null. The command type here is always Text.
            return DbAccess.ExecuteDataTable(Provider, connString, CommandType.Text, cmdText, parms);
        }

        public static object ExecuteScalar(string connString, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            return DbAccess.ExecuteScalar(Provider, connString, cmdType, cmdText, parms);
        }

        public static int ExecuteNonQuery(string connString, CommandType cmdType, string cmdText, params SqlParameter[] parms)
        {
            return DbAccess.ExecuteNonQuery(Provider, connString, cmdType, cmdText, parms);
        }

        /// <summary>
        /// 批量执行SQL（第i条语句使用paramList[i]），useTransaction为true时在一个事务中执行
        /// </summary>
        public static int ExecuteBatchSqlWithTran(string connString, IList<string> sqlList, IList<SqlParameter[]> paramList = null, bool useTransaction = true)
        {
            // With the defaults only sqlList is needed: no parameters are passed and
            // useTransaction is true.
            return DbAccess.ExecuteBatch(Provider, connString, sqlList, paramList, useTransaction);
        }
    }
}
