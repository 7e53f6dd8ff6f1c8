/*
 * Records one service call in two places. The input and output texts go into a new file under the
 * LogPath setting. A row pointing to that file goes into a per-year table on the Stat connection.
 * The table for the year and its id sequence are created on demand the first time a call lands in
 * that year.
 */
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace Eps.WebService.Dao.SqlDao
{
    public class ServiceSyncRecordDao : IServiceSyncRecordDao
    {
        /// <summary>
        /// 添加服务交互记录
        /// </summary>
        /// <param name="methodName">方法名</param>
        /// <param name="invokeSide">调用方</param>
        /// <param name="replySide">应答方</param>
        /// <param name="excuteResult">执行结果</param>
        /// <param name="inputData">输入数据</param>
        /// <param name="outPutData">输出数据</param>
        /// <returns></returns>
        public int AddServiceSyncRecord(string methodName, string invokeSide, string replySide, string excuteResult, string inputData, string outPutData, string resultDesc = "")
        {
            DateTime createDate = DateTime.Now;
            // createDate is read once, so the table, sequence, constraint and folder names all use
            // the same year even if the call runs across the turn of a year.
            string tableName = "BUZ_SERVICE_SYNC_RECORD_" + createDate.Year.ToString();//按交互年份进行分开存储
            string sql = "select count(1) from sysobjects  where OBJECTPROPERTY(id, N'IsUserTable') = 1 and name ='" + tableName + "'";
            object exist = SQLServerHelper.ExecuteScalar(SQLServerHelper.StatConnString, CommandType.Text, sql);
            sql = "";
            // The existence check and the create run as separate round trips, so two first calls
            // of a year can both reach this branch; the object_id tests inside the batch make the
            // later one skip what the earlier one created.
            if (Convert.ToInt32(exist) < 1)
            {//不存在，则创建
                List<string> sqlList = new List<string>();
                sqlList.Add("exec sp_getapplock @Resource = N'" + tableName + "', @LockMode = N'Exclusive'");//并发请求依次建表，后到者查到表和序列即跳过
                sqlList.Add(string.Format(@"if object_id(N'{0}', N'U') is null create table {0} 
                        (
                           SERVICE_SYNC_RECORD_ID int               not null,
                           METHOD_NAME          NVARCHAR(200),
                           INVOKE_SIDE          NVARCHAR(200),
                           REPLY_SIDE           NVARCHAR(200),
                           EXCUTE_RESULT        NVARCHAR(100),
                           LOG_FILE_PATH        NVARCHAR(200),
                           CREATE_DATE          DATETIME,
                           RESULT_DESC          NVARCHAR(2000),
                           constraint PK_SERVICE_SYNC_RECORD_"+createDate.Year.ToString()+
                        @" primary key (SERVICE_SYNC_RECORD_ID)
                        )", tableName));
                sqlList.Add(@"if object_id(N'SQ_SERVICE_SYNC_RECORD_"+createDate.Year.ToString()+"', N'SO') is null CREATE SEQUENCE SQ_SERVICE_SYNC_RECORD_"+createDate.Year.ToString()+" START WITH 1");
                // null means no parameters; the batch text is fully built above.
                SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.StatConnString, sqlList, null, true);
            }
            sql = @"insert into Buz_Service_Sync_Record_"+createDate.Year.ToString()+@"
                        (SERVICE_SYNC_RECORD_ID,METHOD_NAME,INVOKE_SIDE,REPLY_SIDE,EXCUTE_RESULT,LOG_FILE_PATH,CREATE_DATE,RESULT_DESC) 
                                                        values (next value for SQ_SERVICE_SYNC_RECORD_" + createDate.Year.ToString() + ",@methodName,@invokeSide,@replySide,@excuteResult,@logFilePath,@createDate,@resultDesc)";
            //创建文件记录
            string logPath = "\\ServiceSyncRecord\\" + createDate.Year.ToString() + "-" + createDate.Month.ToString() + "\\";
            // The month is not zero-padded, so March gives folder year-3, not year-03.
            string path = System.Configuration.ConfigurationManager.AppSettings["LogPath"] + logPath;
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists)
            {
                di.Create();
            }
            string guid = System.Guid.NewGuid().ToString();
            // Each call gets a new GUID file name, so in practice the append flag never meets an
            // existing file. The file is written before the insert, so it stays on disk if the
            // insert fails.
            StreamWriter sw = new StreamWriter(path + guid, true);//生成服务交互记录文件
            sw.WriteLine(inputData);
            sw.WriteLine("--------------------------------------------------------------------------------------------------");
            sw.WriteLine(outPutData);
            sw.Close();
            // Only the relative part (folder plus GUID) is stored, without the LogPath root, so a
            // reader must prefix the LogPath setting to find the file.
            SqlParameter[] para = new SqlParameter[]{new SqlParameter("@methodName",methodName),
                new SqlParameter("@invokeSide",invokeSide),new SqlParameter("@replySide",replySide),
                new SqlParameter("@excuteResult",excuteResult),new SqlParameter("@logFilePath",logPath+guid),
                new SqlParameter("@createDate",createDate),new SqlParameter("@resultDesc",resultDesc)};
            return SQLServerHelper.ExecuteNonQuery(SQLServerHelper.StatConnString, CommandType.Text, sql, para);
        }
    }
}
