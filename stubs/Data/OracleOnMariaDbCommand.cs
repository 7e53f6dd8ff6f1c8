// 替身：Oracle 客户端的 OracleCommand。经 MySqlConnector 执行 Oracle 路径的 SQL，把 Oracle 的 ":name" 占位符（引号外，
// 非 "::"）和参数名 ":name" 改为 MySqlConnector 的 "@name"，并把 MariaDB 不支持的几种 Oracle 写法改为等价写法（ToMariaDb）。
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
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
            // Returns a MySqlParameter where OracleCommand gives an OracleParameter, so
            // Oracle-specific parameter types are not available.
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
            // OracleCommand sends the text as written and binds ":name" parameters natively. This
            // stub instead renames those parameters to "@" and rewrites the text on every
            // execution, so a changed CommandText is picked up each run.
            inner.CommandText = ToMariaDb(ToAtNames(CommandText));
            return inner;
        }

        private static readonly Regex DeleteAlias = new Regex(@"^\s*delete\s+(?:from\s+)?(?!from\s)([\w.]+)\s+(?!where\b)(\w+)\s+where\b", RegexOptions.IgnoreCase);
        private static readonly Regex ListAgg = new Regex(@"listagg\s*\(\s*(.+?)\s*,\s*('[^']*')\s*\)\s*within\s+group\s*\(\s*order\s+by\s+([^)]+?)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex TextToChar = new Regex(@"to_char\(\s*([a-z_][\w.]*)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex NumberToChar = new Regex(@"to_char\(((?>[^()]+|\((?<d>)|\)(?<-d>))*?(?(d)(?!)))\s*,\s*'fm9999990\.00'\s*\)", RegexOptions.IgnoreCase);

        /// <summary>
        /// 代码用到而 MariaDB 不支持的 Oracle 写法：DELETE t a WHERE、LISTAGG … WITHIN GROUP、TO_CHAR(文本列)、TO_CHAR(数值,'fm9999990.00')
        /// </summary>
        internal static string ToMariaDb(string sql)
        {
            if (sql == null)
            {
                return null;
            }
            sql = DeleteAlias.Replace(sql, "delete $2 from $1 $2 where");
            sql = TextToChar.Replace(sql, "$1");
            sql = ListAgg.Replace(sql, "group_concat($1 order by $3 separator $2)");
            return NumberToChar.Replace(sql, "cast($1 as decimal(38,2))");
        }

        // 引号 '...' 与 "..." 之外、不在 ':' 或字母数字之后的 ':name' 改为 '@name'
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
