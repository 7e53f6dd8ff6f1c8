/*
 * Reads and writes per-table last-sync dates in the buz_sync_time table through a shared DBHelper.
 * Table names are quoted by doubling single quotes. Writes pick Oracle-style to_date SQL or a Sql
 * Server form depending on DBType.
 */
using Eps.WebService.Helper;
using System;
using System.Globalization;
using System.Linq;

namespace Eps.WebService
{
    public static class StatComm
    {

        /// <summary>
        /// Static and public, so every caller shares one helper and its connection settings.
        /// </summary>
        public static DBHelper dbHelper = new DBHelper();
        /// <summary>
        /// Returns one more than the highest sync_time_id below 100; with no such rows the CASE
        /// yields 0, so the result is 1, and a max of 41 gives 42.
        /// </summary>
        static int GetSyncId()
        {
            string strSql = "select case when max(sync_time_id) is null then 0 else max(sync_time_id) end from buz_sync_time where sync_time_id<100";
            object maxId = dbHelper.GetSingle(strSql, dbHelper.EpsConnstr);
            return int.Parse(maxId.ToString()) + 1;
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        static string SqlValue(string value)
        {
            // Doubling quotes keeps a name like O'Hara inside the SQL literal as O''Hara; null
            // stays null.
            return value?.Replace("'", "''");
        }
        /// <summary>
        /// 获取指定表的同步时间
        /// </summary>
        public static DateTime GetSyncTime(string tableName)
        {
            string strSql = "select Last_Sync_Time from buz_sync_time where table_name='" + SqlValue(tableName) + "'";
            // Hard-coded fallback used when the table has no row or a null or empty value.
            string syncTime = "2014-11-1";

            object lastSyncTime = dbHelper.GetSingle(strSql, dbHelper.EpsConnstr);
            if ((lastSyncTime?.ToString() ?? "") != "")
            {
                syncTime = lastSyncTime.ToString();
            }
            // DateTime.Parse uses the current culture, so a stored value must be in a format that
            // culture accepts.
            return DateTime.Parse(syncTime);
        }
        /// <summary>
        /// 设置指定表的同步时间
        /// </summary>
        public static void SetSyncTime(string tableName, DateTime syncTime)
        {
            string strSql = "select count(*) from buz_sync_time where table_name='" + SqlValue(tableName) + "'";

            object count = dbHelper.GetSingle(strSql, dbHelper.EpsConnstr);
            // A count of 0 means no row exists yet, so an insert is needed; any other count
            // updates the existing row.
            if ((count?.ToString() ?? "") == "0")
            {
                // Only the date part is written; the time of day in syncTime is dropped in both
                // formats.
                strSql = "insert into buz_sync_time values(SQ_SYNC_TIME.NEXTVAL,'" + SqlValue(tableName) + "',to_date('" + syncTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "','YYYY-MM-DD'))";
                if (dbHelper.DBType == "1")//Sql Server
                {
                    // Sql Server receives a compact yyyyMMdd literal instead of to_date.
                    strSql = "insert into buz_sync_time values(next value for SQ_SYNC_TIME,'" + SqlValue(tableName) + "','" + syncTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "')";
                }
            }
            else
            {
                strSql = "update buz_sync_time set Last_Sync_Time=to_date('" + syncTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "','YYYY-MM-DD') where table_name='" + SqlValue(tableName) + "'";
                if (dbHelper.DBType == "1")//Sql Server
                {
                    strSql = "update buz_sync_time set Last_Sync_Time='" + syncTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' where table_name='" + SqlValue(tableName) + "'";
                }
            }
            dbHelper.ExecuteSql(strSql, dbHelper.EpsConnstr);

        }

    }





}
