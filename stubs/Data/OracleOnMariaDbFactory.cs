// 代替 Oracle 客户端（System.Data.OracleClient）的替身：ADO.NET 提供程序，固定名 "Stubs.OracleOnMariaDb"，
// 经 MySqlConnector 把 Oracle 分支的 SQL 交给 MariaDB（sql_mode=ORACLE）
using System.Data.Common;
using MySqlConnector;

namespace Stubs.Data
{
    public sealed class OracleOnMariaDbFactory : DbProviderFactory
    {
        public static readonly OracleOnMariaDbFactory Instance = new OracleOnMariaDbFactory();

        public override DbConnection CreateConnection()
        {
            return new OracleOnMariaDbConnection();
        }

        public override DbParameter CreateParameter()
        {
            return new MySqlParameter();
        }
    }
}
