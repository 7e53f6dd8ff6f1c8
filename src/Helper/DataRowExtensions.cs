/*
 * Reads typed column values from a DataRow, turning DBNull into an empty string, null or 0, and
 * walks a table's rows together with their index.
 */
using System;
using System.Data;

namespace Eps.WebService.Helper
{
    /// <summary>
    /// DataRow/DataTable扩展方法，空值（DBNull）不抛异常
    /// </summary>
    public static class DataRowExtensions
    {
        public static string GetString(this DataRow row, string column)
        {
            return row[column] == DBNull.Value ? "" : row[column].ToString();
        }

        public static DateTime? GetDateTime(this DataRow row, string column)
        {
            // String values are parsed by Convert.ToDateTime using the current culture.
            return row[column] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row[column]);
        }

        public static double GetDouble(this DataRow row, string column)
        {
            return row[column] == DBNull.Value ? 0 : Convert.ToDouble(row[column]);
        }

        public static int GetInt32(this DataRow row, string column)
        {
            // Convert rounds to even, so 2.5 reads as 2 and 3.5 as 4. A database null and a stored
            // 0 both read as 0.
            return row[column] == DBNull.Value ? 0 : Convert.ToInt32(row[column]);
        }

        public static void ForEachIndex(this DataTable table, Action<DataRow, int> action)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                action(table.Rows[i], i);
            }
        }
    }
}
