// 代替 Oracle 客户端（OracleConnection）的替身：经 MySqlConnector 连接 MariaDB 替身。
// 服务器以 NO_BACKSLASH_ESCAPES 运行，所以让驱动不处理反斜杠
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Stubs.Data
{
    public sealed class OracleOnMariaDbConnection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value == null ? null : new MySqlConnectionStringBuilder(value) { NoBackslashEscapes = true }.ConnectionString; }
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        public override void Open()
        {
            Inner.Open();
        }

        public override void Close()
        {
            Inner.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Transactions come from the inner MySqlConnection, so callers get a MySqlTransaction
            // where the Oracle client would return an OracleTransaction.
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleOnMariaDbCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
