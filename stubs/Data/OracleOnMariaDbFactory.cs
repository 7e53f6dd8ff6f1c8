// Stands in for the Oracle client (System.Data.OracleClient): an ADO.NET provider, invariant name
// "Stubs.OracleOnMariaDb", that hands the Oracle-path SQL on to MariaDB (sql_mode=ORACLE) through MySqlConnector.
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

        public override DbCommand CreateCommand()
        {
            return new OracleOnMariaDbCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new MySqlParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new OracleOnMariaDbDataAdapter();
        }
    }

    // Fills from any DbCommand, so from OracleOnMariaDbCommand too.
    public sealed class OracleOnMariaDbDataAdapter : DbDataAdapter
    {
    }
}
