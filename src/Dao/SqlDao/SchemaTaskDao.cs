/*
 * Data access for scheduled tasks in SQL Server: base_schema_task holds task definitions,
 * base_schema_task_process holds queued runs and Base_Schema_Task_History receives history rows.
 * GetToBeRunSchemaTask returns due active tasks that have no queued row, AddSchemaTaskProcess
 * queues them, and GetSchemaTaskProcessListByStatus reads the queued rows back. The Get...Sql
 * methods only build statement text; nothing runs until the caller passes the collected strings to
 * ExecuteTransQuery as one batch. Text values are embedded through EscapeSqlText, and dates as
 * yyyy-MM-dd HH:mm:ss strings converted with style 120.
 */
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;

namespace Eps.WebService.Dao.SqlDao
{
    public class SchemaTaskDao:ISchemaTaskDao
    {
        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' literal, e.g. it's becomes
        /// it''s. Null stays null, and string.Format writes null as an empty string, so the column
        /// gets ''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value?.Replace("'", "''");
        }
        public string GetSysConfigValue(string configName)
        {
            string sql = "select sysconfig_value from base_sysconfig where sysconfig_name=@configName";
            // A null name is sent as DBNull because a SqlParameter whose Value is null is not sent
            // at all. If the scalar comes back null, ?. returns null instead of throwing.
            return SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, System.Data.CommandType.Text, sql, new SqlParameter("@configName", (object)configName ?? DBNull.Value))?.ToString();
        }
        /// <summary>
        /// 获取待执行的计划任务
        /// </summary>
        /// <returns></returns>
        public IList<SchemaTask> GetToBeRunSchemaTask()
        {
            IList<SchemaTask> result = new List<SchemaTask>();
            // A task is due when it is active and both its wish time and last time lie in the
            // past. The not exists test skips tasks that already have a process row, so a task is
            // not returned again while its queued row remains.
            string sql = @"select * from base_schema_task a where a.task_wish_time<GETDATE() and 
a.task_last_time<GETDATE() and a.active_status=1 and not exists (select * from base_schema_task_process b where a.schema_task_id=b.schema_task_id)";
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    SchemaTask obj = new SchemaTask();
                    UtilityHelper.GetEntityObjectByDataRow(obj, dr);
                    result.Add(obj);
                }
            }
            return result;
        }
        /// <summary>
        /// 批量添加计划任务，事务处理
        /// </summary>
        /// <param name="list"></param>
        public void AddSchemaTaskProcess(IList<SchemaTaskProcess> list)
        {
            List<string> sqlList = new List<string>();
            // An empty list executes nothing. Each item becomes one insert whose id comes from
            // sequence sq_schema_task_process, and all inserts go to the helper in a single call.
            if (list.Count > 0)
            {
                foreach (var item in list)
                {
                    // Placeholders are not in column order: {20} and {21} (wish and last time)
                    // fill TASK_WISH_TIME and TASK_LAST_TIME, and {22} is invoke_type. A new
                    // column therefore needs the next free index, 23, in both the text and the
                    // argument list. Quoted slots take escaped strings; the others are written
                    // raw.
                    string sql = string.Format(@"insert into base_schema_task_process (SCHEMA_TASK_PROCESSID_ID,SCHEMA_TASK_ID,TASK_NAME,TASK_TYPE,TASK_DESC,SOURCE_ID,TASK_SPRING_ID,TASK_METHOD_NAME,TASK_WISH_TIME,TASK_LAST_TIME,RECYCLE_TYPE,
                                    RECYCLE,RUN_STATUS,RUN_RESULT,RUN_ERROR_REMARK,DISPLAY_ORDER,ACTIVE_STATUS,CREATE_BY,CREATE_BUSINESS_ROLE,CREATE_DATE,UPDATE_BY,UPDATE_BUSINESS_ROLE,UPDATE_DATE,invoke_type) 
                                                        values (NEXT VALUE FOR sq_schema_task_process,{0},'{1}',{2},'{3}',{4},'{5}','{6}',CONVERT(DATETIME, '{20}', 120),CONVERT(DATETIME, '{21}', 120),{7},{8},{9},{10},'{11}',{12},{13},{14},{15},CONVERT(DATETIME, '{16}', 120),{17},{18},CONVERT(DATETIME, '{19}', 120),{22})", item.SchemaTaskId, 
                                                        EscapeSqlText(item.TaskName), item.TaskType, EscapeSqlText(item.TaskDesc), item.SourceId,EscapeSqlText(item.TaskSpringId),EscapeSqlText(item.TaskMethodName),                                                        
                                                        item.RecycleType, item.Recycle,item.RunStatus,
                                                        item.RunResult,EscapeSqlText(item.RunErrorRemark), item.DisplayOrder,item.ActiveStatus,
                                                        item.CreateBy.ToString(),item.CreateBusinessRole.ToString(), item.CreateDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),item.UpdateBy,item.UpdateBusinessRole,item.UpdateDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), item.TaskWishTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), item.TaskLastTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),item.InvokeType);
                    sqlList.Add(sql);
                }
                SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.EPSConnString, sqlList);
            }
        }
        /// <summary>
        /// 获取已提交定时执行的计划任务列表
        /// </summary>
        /// <returns></returns>
        public IList<SchemaTaskProcess> GetSchemaTaskProcessListByStatus(int status)
        {
            IList<SchemaTaskProcess> result = new List<SchemaTaskProcess>();
            // status is an int, so the appended value is always a plain number.
            string sql = @"select * from base_schema_task_process a where a.Run_Status=" + status;
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    SchemaTaskProcess obj = new SchemaTaskProcess();
                    UtilityHelper.GetEntityObjectByDataRow(obj, dr);
                    result.Add(obj);
                }
            }
            return result;
        }

        /// <summary>
        /// 构建计划任务历史
        /// </summary>
        /// <returns></returns>
        public string GetAddSchemaTaskHistorySql(SchemaTaskHistory obj)
        {
            // Same layout as the process insert, shifted by one index because {0} is now
            // SchemaTaskProcessidId: the times are {21} and {22}, and invoke_type is {23}. The
            // string is returned, not executed.
            string historysql = string.Format(@"insert into Base_Schema_Task_History (SCHEMA_TASK_HISTORY_ID,SCHEMA_TASK_PROCESSID_ID,SCHEMA_TASK_ID,TASK_NAME,TASK_TYPE,TASK_DESC,SOURCE_ID,TASK_SPRING_ID,TASK_METHOD_NAME,TASK_WISH_TIME,TASK_LAST_TIME,RECYCLE_TYPE,
                                    RECYCLE,RUN_STATUS,RUN_RESULT,RUN_ERROR_REMARK,DISPLAY_ORDER,ACTIVE_STATUS,CREATE_BY,CREATE_BUSINESS_ROLE,CREATE_DATE,UPDATE_BY,UPDATE_BUSINESS_ROLE,UPDATE_DATE,invoke_type) 
                                                        values (NEXT VALUE FOR sq_SCHEMA_TASK_HISTORY,{0},{1},'{2}',{3},'{4}',{5},'{6}','{7}',CONVERT(DATETIME, '{21}', 120),CONVERT(DATETIME, '{22}', 120),{8},{9},{10},{11},'{12}',{13},{14},{15},{16},CONVERT(DATETIME, '{17}', 120),{18},{19},CONVERT(DATETIME, '{20}', 120),{23})", 
                                                        obj.SchemaTaskProcessidId, obj.SchemaTaskId,
                                                         EscapeSqlText(obj.TaskName),obj.TaskType, EscapeSqlText(obj.TaskDesc), obj.SourceId, EscapeSqlText(obj.TaskSpringId), EscapeSqlText(obj.TaskMethodName),
                                                        obj.RecycleType, obj.Recycle,obj.RunStatus,
                                                        obj.RunResult, EscapeSqlText(obj.RunErrorRemark), obj.DisplayOrder, obj.ActiveStatus,
                                                        obj.CreateBy.ToString(), obj.CreateBusinessRole.ToString(), obj.CreateDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), obj.UpdateBy, obj.UpdateBusinessRole, obj.UpdateDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), obj.TaskWishTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), obj.TaskLastTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), obj.InvokeType);

            return historysql;
        }

        /// <summary>
        /// 获取计划任务
        /// </summary>
        /// <param name="schemaTaskId">计划任务编号</param>
        /// <returns></returns>
        public SchemaTask GetSchemaTaskById(int schemaTaskId)
        {
            // Only the first row is mapped; null when the id matches nothing.
            string sql = @"select * from base_schema_task a where a.schema_task_id=" + schemaTaskId;
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                SchemaTask obj = new SchemaTask();
                UtilityHelper.GetEntityObjectByDataRow(obj, dr);
                return obj;
            }
            else
                return null;
        }
        /// <summary>
        /// 构建修改计划任务的sql
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public string GetUpdateSchemaTaskSql(SchemaTask entity)
        {
            // Writes a run's outcome and the next wish and last times back to the task definition;
            // those times decide when GetToBeRunSchemaTask picks the task up again.
            string sql =  string.Format(@"update Base_Schema_Task set run_status={0},run_result={1},run_error_remark='{2}',Task_Last_Time=CONVERT(DATETIME, '{3}', 120),Task_Wish_Time=CONVERT(DATETIME, '{4}', 120) where schema_task_id={5}", 
                entity.RunStatus,entity.RunResult, EscapeSqlText(entity.RunErrorRemark),entity.TaskLastTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), entity.TaskWishTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),entity.SchemaTaskId);
            return sql;
        }
        /// <summary>
        /// 构建删除计划任务的sql
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public string GetDeleteSchemeTaskProcessSql(SchemaTaskProcess entity)
        {
            // Deleting the queued row is what lets GetToBeRunSchemaTask return the task again,
            // since it skips tasks that have any process row.
            string sql = "delete from base_schema_task_process where schema_task_processid_id=" + entity.SchemaTaskProcessidId;
            return sql;
        }
        public void ExecuteTransQuery(IList<string> sqlList)
        {
            // Strings from the Get...Sql builders, such as a history insert, a task update and a
            // process delete, can be passed here together in one call.
            SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.EPSConnString, sqlList);
        }
        /// <summary>
        /// 构建修改计划任务的sql
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public string GetUpdateSchemeTaskProcessSql(SchemaTaskProcess entity)
        {
            // Updates the queued row in place, unlike GetDeleteSchemeTaskProcessSql; while the row
            // exists, the task stays out of GetToBeRunSchemaTask's results.
            string sql = string.Format(@"update base_schema_task_process set Task_Last_Time=CONVERT(DATETIME, '{0}', 120),Task_Wish_Time=CONVERT(DATETIME, '{1}', 120),run_status={2},Run_Result={3},Run_Error_Remark='{4}',Update_Date=CONVERT(DATETIME, '{5}', 120) where schema_task_processid_id={6}",
                entity.TaskLastTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), entity.TaskWishTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                entity.RunStatus, entity.RunResult, EscapeSqlText(entity.RunErrorRemark), entity.UpdateDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),entity.SchemaTaskProcessidId);
            return sql;
        }
        /// <summary>
        /// 清理APP超时离线用户
        /// </summary>
        public void ClearOfflineUser()
        {
            string sql = "update base_user set is_online=0 where is_online=1 and Request_Time<@RDate";
            // The cutoff uses the application's clock, not the database's. A user whose
            // Request_Time is more than 3 minutes before now is set offline, e.g. at 10:05 anyone
            // last seen before 10:02.
            SqlParameter[] para = new SqlParameter[] { new SqlParameter("@RDate", DateTime.Now.AddMinutes(-3))};
            SQLServerHelper.ExecuteNonQuery(SQLServerHelper.EPSConnString, CommandType.Text, sql, para);
        }
    }
}
