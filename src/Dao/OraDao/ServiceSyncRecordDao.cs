/*
 * Records each service call in a per-year Oracle table, creating that table and its sequence the
 * first time it is needed in a year. It writes the call's input and output text to a log file and
 * stores only that file's relative path in the row. The year is read once, so the table, sequence
 * and folder names agree for one call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.Linq;
using Eps.WebService.Dao;

namespace Eps.WebService.Dao.OraDao
{
    public class ServiceSyncRecordDao : IServiceSyncRecordDao
    {
        #region 添加异常记录
        /// <summary>
        /// Returns what OraHelper.ExecuteNonQuery gives for the insert. The input and output text
        /// go only to the file, never into the table.
        /// </summary>
        public int AddServiceSyncRecord(string methodName, string invokeSide, string replySide, string excuteResult, string inputData, string outPutData, string resultDesc = "")
        {
            DateTime sysDate = DateTime.Now;
            // Unquoted Oracle names fold to upper case, so this upper-case name matches
            // user_tables and also the mixed-case name in the insert below.
            string tableName = "BUZ_SERVICE_SYNC_RECORD_" + sysDate.Year.ToString();

            //如果没有表，增加创建表的方法并创建
            string sql = "select count(1) from user_tables where table_name ='" + tableName + "'";
            // user_tables lists only tables owned by the connected schema, so the check is per
            // schema.
            object obj = OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, sql);
            sql = "";
            // A count below one means this year's table does not exist yet, so the whole creation
            // batch runs; otherwise creation is skipped entirely.
            if (Convert.ToInt32(obj) < 1)
            {
                List<string> createTableSqlList = new List<string>();
                createTableSqlList.Add(string.Format(@"create table {0} 
                        (
                           SERVICE_SYNC_RECORD_ID NUMBER               not null,
                           METHOD_NAME          NVARCHAR2(200),
                           INVOKE_SIDE          NVARCHAR2(200),
                           REPLY_SIDE           NVARCHAR2(200),
                           EXCUTE_RESULT        NVARCHAR2(100),
                           LOG_FILE_PATH        NVARCHAR2(200),
                           CREATE_DATE          DATE,
                           RESULT_DESC          NVARCHAR2(2000),
                           constraint PK_SERVICE_SYNC_RECORD_{1} primary key (SERVICE_SYNC_RECORD_ID)
                        )", tableName, sysDate.Year.ToString()));

                createTableSqlList.Add(string.Format(@" comment on table {0} is '接口同步记录'", tableName));
                createTableSqlList.Add(string.Format(@"comment on column {0}.SERVICE_SYNC_RECORD_ID is '主键'", tableName));
                createTableSqlList.Add(string.Format(@" comment on column {0}.METHOD_NAME is '方法名称'", tableName));
                createTableSqlList.Add(string.Format(@" comment on column {0}.INVOKE_SIDE is '调用方'", tableName));
                createTableSqlList.Add(string.Format(@"comment on column {0}.REPLY_SIDE is '被调用方'", tableName));
                createTableSqlList.Add(string.Format(@"comment on column {0}.EXCUTE_RESULT is '执行结果'", tableName));
                createTableSqlList.Add(string.Format(@"comment on column {0}.LOG_FILE_PATH is '日志文件物理地址'", tableName));
                createTableSqlList.Add(string.Format(@"comment on column {0}.CREATE_DATE is '时间'", tableName));
                createTableSqlList.Add(string.Format(@"comment on column {0}.RESULT_DESC is '备注'", tableName));
                // The sequence is the last statement so the retry below can pick it by index. Each
                // year gets its own sequence, so ids restart at 1 every year.
                createTableSqlList.Add("CREATE SEQUENCE SQ_SERVICE_SYNC_RECORD_" + sysDate.Year.ToString() + " START WITH 1");

                try
                {
                    // If a parallel call has already created the table, this throws, and the catch
                    // below decides whether to continue or rethrow.
                    OraHelper.ExecuteBatchSqlWithTran(OraHelper.StatConnString, createTableSqlList);
                }
                catch
                {
                    //并发请求已先建好表时继续写入；其序列最后才建，尚未建好时由本请求建
                    if (Convert.ToInt32(OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, "select count(1) from user_tables where table_name ='" + tableName + "'")) < 1) throw;
                    try
                    {
                        // Runs only the sequence statement, for the case where another call
                        // created the table but not yet the sequence.
                        OraHelper.ExecuteNonQuery(OraHelper.StatConnString, CommandType.Text, createTableSqlList[createTableSqlList.Count - 1]);
                    }
                    catch
                    {
                        // If creating the sequence failed but it now exists, another call made it
                        // and the insert can go ahead; otherwise the error propagates.
                        if (Convert.ToInt32(OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, "select count(1) from user_sequences where sequence_name ='SQ_SERVICE_SYNC_RECORD_" + sysDate.Year.ToString() + "'")) < 1) throw;
                    }
                }
            }

            // The id comes from this year's sequence, so the sequence must exist by this point.
            sql = @"insert into Buz_Service_Sync_Record_" + sysDate.Year.ToString() + @"
                        (SERVICE_SYNC_RECORD_ID,METHOD_NAME,INVOKE_SIDE,REPLY_SIDE,EXCUTE_RESULT,LOG_FILE_PATH,CREATE_DATE,RESULT_DESC) 
                                                        values (SQ_SERVICE_SYNC_RECORD_" + sysDate.Year.ToString() + @".nextval,:methodName,:invokeSide,:replySide,:excuteResult,:logFilePath,:createDate,:resultDesc)";

            //将入参和出参写入到指定路径下面
            string path = @"\ServiceSyncRecord\" + sysDate.Year.ToString() + "-" + sysDate.Month.ToString() + @"\";
            // The folder is LogPath plus ServiceSyncRecord and year-month. The month is not
            // zero-padded, so March gives a folder ending in -3 rather than -03.
            string wholePath = System.Configuration.ConfigurationManager.AppSettings["LogPath"] + path;

            DirectoryInfo dirInfo = new DirectoryInfo(wholePath);
            // DirectoryInfo.Create also builds any missing parent folders, so the first call in a
            // month needs no other setup.
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            // A new GUID per call gives each call its own file, so parallel calls never write to
            // the same file.
            string fileName = Guid.NewGuid().ToString();
            // The dashed line written below separates the input text from the output text within
            // the file.
            StreamWriter sw = new StreamWriter(wholePath + fileName, true);
            sw.WriteLine(inputData);
            sw.WriteLine("--------------------------------------------------------------------------------------------------");
            sw.WriteLine(outPutData);
            sw.Close();


            // The stored path is relative to LogPath, like \ServiceSyncRecord\<year>-3\<guid>, so
            // LogPath must be prepended to open it. A null resultDesc is stored as an empty
            // string.
            OracleParameter[] param =
            {
                new OracleParameter(":methodName",methodName),
                new OracleParameter(":invokeSide",invokeSide),
                new OracleParameter(":replySide",replySide),
                new OracleParameter(":excuteResult",excuteResult),
                new OracleParameter(":logFilePath",path + fileName),
                new OracleParameter(":createDate",sysDate),
                new OracleParameter(":resultDesc",resultDesc==null?"":resultDesc)
            };


            return OraHelper.ExecuteNonQuery(OraHelper.StatConnString, CommandType.Text, sql, param);

        }
        #endregion
    }
}
