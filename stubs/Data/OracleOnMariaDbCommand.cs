// Stands in for the Oracle client (OracleCommand): runs the Oracle-path SQL through MySqlConnector, turning Oracle
// ":name" placeholders (outside quotes, not "::") and ":name" parameter names into MySqlConnector's "@name".
using System.Data;
using System.Data.Common;
using System.Text;
using MySqlConnector;

namespace Stubs.Data
{
    public sealed class OracleOnMariaDbCommand : DbCommand
    {
        private readonly MySqlCommand inner = new MySqlCommand();
        private OracleOnMariaDbConnection connection;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (OracleOnMariaDbConnection)value; inner.Connection = connection == null ? null : connection.Inner; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return inner.Transaction; }
            set { inner.Transaction = (MySqlTransaction)value; }
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new MySqlParameter();
        }

        public override int ExecuteNonQuery()
        {
            return Ready().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return Ready().ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Ready().ExecuteReader(behavior);
        }

        private MySqlCommand Ready()
        {
            foreach (MySqlParameter p in inner.Parameters)
            {
                if (p.ParameterName != null && p.ParameterName.StartsWith(":"))
                {
                    p.ParameterName = "@" + p.ParameterName.Substring(1);
                }
            }
            inner.CommandText = ToAtNames(CommandText);
            return inner;
        }

        // ':name' -> '@name' outside '...' and "..." and not after ':' or a word character.
        internal static string ToAtNames(string sql)
        {
            if (sql == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder(sql.Length);
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == ':' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_')
                    && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_' || sql[i - 1] == ':')))
                {
                    c = '@';
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
