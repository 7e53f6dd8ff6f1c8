/*
 * Runs plain SQL text against the EPS or statistics database through ADO.NET provider factories.
 * DBHelper chooses a provider key from DBType and forwards each call to DbAccess. Its Execute
 * opens a new connection for each call, runs one action on it, then disposes it. A null or empty
 * connection string falls back to EPSConnString. Caller parameters are copied into parameter
 * objects created by the provider, but DBHelper passes none, so its SQL runs exactly as given.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Eps.WebService.Helper
{
    /// <summary>
    /// 数据库帮助类，按DBType（1:SqlServer，其他:Oracle）选择数据提供程序
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// Read from configuration on every access; a missing connection-string entry makes
        /// ConnString throw a NullReferenceException.
        /// </summary>
        public string EpsConnstr => DbAccess.ConnString("EPSConnString");
        public string StatConnstr => DbAccess.ConnString("StatConnString");
        public string DBType => ConfigurationManager.AppSettings["DBType"];
        /// <summary>
        /// Any DBType other than "1", including a missing setting, selects the OraProvider key,
        /// whose appSettings value is the invariant name given to DbProviderFactories.
        /// </summary>
        private string Provider => DBType == "1" ? "SqlProvider" : "OraProvider";

        /// <summary>
        /// 查询单个值，空值返回null
        /// </summary>
        public object GetSingle(string sql, string connStr)
        {
            object obj = DbAccess.ExecuteScalar(Provider, connStr, CommandType.Text, sql, null);
            // ExecuteScalar yields DBNull when the first cell is SQL NULL and null when no row
            // comes back; both reach the caller as null.
            return obj == DBNull.Value ? null : obj;
        }

        public DataTable ExecuteDataTable(string sql, string connStr)
        {
            return DbAccess.ExecuteDataTable(Provider, connStr, CommandType.Text, sql, null);
        }

        public int ExecuteSql(string sql, string connStr)
        {
            return DbAccess.ExecuteNonQuery(Provider, connStr, CommandType.Text, sql, null);
        }

        /// <summary>
        /// 在一个事务中执行多条SQL
        /// </summary>
        public int ExecuteSqlTran(List<string> sqlList, string connStr)
        {
            // No parameter sets are passed, so each statement runs without parameters; a failing
            // statement rolls back every earlier one and the exception is rethrown.
            return DbAccess.ExecuteBatch(Provider, connStr, sqlList, null, true);
        }
    }

    /// <summary>
    /// 通过DbProviderFactories访问数据库，提供程序名取自appSettings（OraProvider/SqlProvider）
    /// </summary>
    internal static class DbAccess
    {
        public static string ConnString(string name)
        {
            return ConfigurationManager.ConnectionStrings[name].ConnectionString;
        }

        /// <summary>
        /// DataAdapter.Fill(DataTable, IDataReader) is protected, so this subclass exposes it to
        /// load any provider's reader without a provider-specific adapter.
        /// </summary>
        private class ReaderAdapter : DataAdapter
        {
            public int FillTable(DataTable dataTable, IDataReader reader) => Fill(dataTable, reader);
        }

        private static T Execute<T>(string provider, string connString, Func<DbProviderFactory, DbConnection, T> action)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory(ConfigurationManager.AppSettings[provider]);
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = string.IsNullOrEmpty(connString) ? ConnString("EPSConnString") : connString;
                conn.Open();
                return action(factory, conn);
            }
        }

        //把调用方的OracleParameter/SqlParameter的名称和值复制到提供程序自己的参数中
        private static DbCommand CreateCommand(DbProviderFactory factory, DbConnection conn, CommandType cmdType, string cmdText, IEnumerable<DbParameter> parms)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandType = cmdType;
            cmd.CommandText = cmdText;
            foreach (DbParameter p in parms ?? Enumerable.Empty<DbParameter>())
            {
                DbParameter parm = factory.CreateParameter();
                // Only the name and the value are copied from the caller's parameter.
                parm.ParameterName = p.ParameterName;
                // Null becomes DBNull.Value because providers treat a null Value as unsupplied
                // rather than as SQL NULL.
                parm.Value = p.Value ?? DBNull.Value;
                cmd.Parameters.Add(parm);
            }
            return cmd;
        }

        public static DataTable ExecuteDataTable(string provider, string connString, CommandType cmdType, string cmdText, IEnumerable<DbParameter> parms)
        {
            return Execute(provider, connString, (factory, conn) =>
            {
                DataTable dt = new DataTable();
                // The reader is closed before the table is returned, while the connection stays
                // open until Execute's using block ends.
                using (DbDataReader reader = CreateCommand(factory, conn, cmdType, cmdText, parms).ExecuteReader())
                {
                    new ReaderAdapter().FillTable(dt, reader);
                }
                return dt;
            });
        }

        public static object ExecuteScalar(string provider, string connString, CommandType cmdType, string cmdText, IEnumerable<DbParameter> parms)
        {
            return Execute(provider, connString, (factory, conn) => CreateCommand(factory, conn, cmdType, cmdText, parms).ExecuteScalar());
        }

        public static int ExecuteNonQuery(string provider, string connString, CommandType cmdType, string cmdText, IEnumerable<DbParameter> parms)
        {
            return Execute(provider, connString, (factory, conn) => CreateCommand(factory, conn, cmdType, cmdText, parms).ExecuteNonQuery());
        }

        /// <summary>
        /// 批量执行SQL，第i条语句使用第i组参数；useTransaction为true时全部提交或全部回滚
        /// </summary>
        public static int ExecuteBatch(string provider, string connString, IList<string> sqlList, IEnumerable<DbParameter[]> paramList, bool useTransaction)
        {
            // Materialised once so set i can be read by index; with paramList null every statement
            // runs without parameters, and a non-null list must hold at least as many sets as
            // sqlList has statements.
            List<DbParameter[]> parms = paramList?.ToList();
            return Execute(provider, connString, (factory, conn) =>
            {
                // With useTransaction false, tran is null, so each statement commits on its own
                // and nothing is undone when a later one fails.
                DbTransaction tran = useTransaction ? conn.BeginTransaction() : null;
                try
                {
                    int count = 0;
                    for (int i = 0; i < sqlList.Count; i++)
                    {
                        DbCommand cmd = CreateCommand(factory, conn, CommandType.Text, sqlList[i], parms?[i]);
                        // The transaction must be set on each command; SqlClient rejects a command
                        // on a connection that has an open transaction when the command's
                        // Transaction is not set.
                        cmd.Transaction = tran;
                        // Sums the affected-row counts, e.g. statements touching 2 and 3 rows
                        // return 5; a statement reporting -1 lowers the total.
                        count += cmd.ExecuteNonQuery();
                    }
                    tran?.Commit();
                    return count;
                }
                catch
                {
                    tran?.Rollback();
                    throw;
                }
            });
        }
    }
}
