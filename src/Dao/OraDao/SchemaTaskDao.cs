/*
 * Stores and reads the state of a scheduled task runner in Oracle. Tasks in base_schema_task
 * become due when their wish time and last-run time have passed; each is copied into
 * base_schema_task_process, and that row keeps it out of later due lists until the row is deleted.
 * Most write methods do not execute anything. They return SQL text for history inserts, task and
 * process updates and process deletes, and callers gather these strings and pass them to
 * ExecuteTransQuery as one batch. Text values are quoted through EscapeSql, and dates are
 * formatted in the invariant culture to match the to_date mask. The class also reads configuration
 * values and marks idle users offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eps.WebService.Helper;
using Eps.WebService.Entity;
using System.Data;
using System.Data.OracleClient;
using System.Globalization;

namespace Eps.WebService.Dao.OraDao
{
    /// <summary>
    /// 调度任务数据库访问接口实现
    /// </summary>
    public class SchemaTaskDao : ISchemaTaskDao
    {
        /// <summary>
        /// 获取系统配置选项的值
        /// </summary>
        /// <param name="configName">配置名称</param>
        /// <returns>配置值</returns>
        public string GetSysConfigValue(string configName)
        {
            // The configuration name is bound as a parameter; a null name is sent as DBNull.
            string sql = "select sysconfig_value from base_sysconfig where sysconfig_name=:configName";
            object obj = OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, sql, new OracleParameter(":configName", (object)configName ?? DBNull.Value));
            // Convert.ToString turns both a missing row (null) and a DBNull value into an empty
            // string, so callers get "" rather than null.
            return Convert.ToString(obj);
        }
        /// <summary>
        /// 获取符合条件的待运行调度任务
        /// </summary>
        /// <returns>调度任务集合</returns>
        public IList<SchemaTask> GetToBeRunSchemaTask()
        {
            IList<SchemaTask> list = new List<SchemaTask>();
            // A task is due only when it is active, both its wish time and last-run time are
            // before sysdate, and it has no process row yet. The last condition keeps a task from
            // being picked up twice while it runs.
            string sql = @"select * from base_schema_task a where a.task_wish_time<sysdate and 
a.task_last_time<sysdate and a.active_status=1 and not exists (select * from base_schema_task_process b where a.schema_task_id=b.schema_task_id)";
            DataTable dt = OraHelper.ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    SchemaTask obj = new SchemaTask();
                    UtilityHelper.GetEntityObjectByDataRow(obj, dr);
                    list.Add(obj);
                }
            }
            return list;
        }
        /// <summary>
        /// 批量插入调度任务过程实体
        /// </summary>
        /// <param name="list">调度任务过程实体集合</param>
        public void AddSchemaTaskProcess(IList<SchemaTaskProcess> list)
        {
            List<string> strList = new List<string>();
            // An empty list sends nothing to the database.
            if (list.Count > 0)
            {
                foreach (SchemaTaskProcess obj in list)
                {
                    // The process id comes from sq_schema_task_process. Text fields pass through
                    // EscapeSql; a null text concatenates as nothing, so the column gets '', which
                    // Oracle stores as NULL. Each date is written as yyyy-MM-dd HH:mm:ss and read
                    // back with the matching to_date mask.
                    string strSql = @"insert into base_schema_task_process (SCHEMA_TASK_PROCESSID_ID,SCHEMA_TASK_ID,TASK_NAME,TASK_TYPE,TASK_DESC,SOURCE_ID,TASK_SPRING_ID,TASK_METHOD_NAME,TASK_WISH_TIME,TASK_LAST_TIME,RECYCLE_TYPE,
                                    RECYCLE,RUN_STATUS,RUN_RESULT,RUN_ERROR_REMARK,DISPLAY_ORDER,ACTIVE_STATUS,CREATE_BY,CREATE_BUSINESS_ROLE,CREATE_DATE,UPDATE_BY,UPDATE_BUSINESS_ROLE,UPDATE_DATE,invoke_type) 
                                                        values (sq_schema_task_process.nextval," + obj.SchemaTaskId + ",'" + EscapeSql(obj.TaskName) + "'," + obj.TaskType + ",'" + EscapeSql(obj.TaskDesc) + "'," + obj.SourceId + ",'" + EscapeSql(obj.TaskSpringId) + "','" + EscapeSql(obj.TaskMethodName) + "',to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", obj.TaskWishTime) + "','YYYY-MM-DD hh24:mi:ss'),to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", obj.TaskLastTime) + "','YYYY-MM-DD hh24:mi:ss')," + obj.RecycleType + "," + obj.Recycle + "," + obj.RunStatus + "," + obj.RunResult + ",'" + EscapeSql(obj.RunErrorRemark) + "'," + obj.DisplayOrder + "," + obj.ActiveStatus + "," + obj.CreateBy + "," + obj.CreateBusinessRole + ",to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", obj.CreateDate) + "','YYYY-MM-DD hh24:mi:ss')," + obj.UpdateBy + "," + obj.UpdateBusinessRole + ",to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", obj.UpdateDate) + "','YYYY-MM-DD hh24:mi:ss')," + obj.InvokeType + ")";
                    strList.Add(strSql);
                }
                // Every insert for the list is handed over in one call, as a single batch.
                OraHelper.ExecuteBatchSqlWithTran(OraHelper.EPSConnString, strList);
            }
        }
        /// <summary>
        /// 获取调度任务过程集合
        /// </summary>
        /// <param name="status">运行状态</param>
        /// <returns>调度任务过程集合</returns>
        public IList<SchemaTaskProcess> GetSchemaTaskProcessListByStatus(int status)
        {
            // Returns an empty list rather than null when no process row has this status.
            IList<SchemaTaskProcess> list = new List<SchemaTaskProcess>();
            string sql = "select * from base_schema_task_process a where a.Run_Status=" + status;
            DataTable dt = OraHelper.ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    SchemaTaskProcess obj = new SchemaTaskProcess();
                    UtilityHelper.GetEntityObjectByDataRow(obj,dr);
                    list.Add(obj);
                }
            }
            return list;
        }
        /// <summary>
        /// 获取插入线程历史实体Sql
        /// </summary>
        /// <param name="obj">线程历史实体</param>
        /// <returns>sql</returns>
        public string GetAddSchemaTaskHistorySql(SchemaTaskHistory obj)
        {
	      // Builds the insert without running it; the caller must execute it, for example through
	      // ExecuteTransQuery. The row copies the process fields plus the process id, and its own
	      // id comes from sq_SCHEMA_TASK_HISTORY.
	      string strSql = @"insert into Base_Schema_Task_History (SCHEMA_TASK_HISTORY_ID,SCHEMA_TASK_PROCESSID_ID,SCHEMA_TASK_ID,TASK_NAME,TASK_TYPE,TASK_DESC,SOURCE_ID,TASK_SPRING_ID,TASK_METHOD_NAME,TASK_WISH_TIME,TASK_LAST_TIME,RECYCLE_TYPE,
                                    RECYCLE,RUN_STATUS,RUN_RESULT,RUN_ERROR_REMARK,DISPLAY_ORDER,ACTIVE_STATUS,CREATE_BY,CREATE_BUSINESS_ROLE,CREATE_DATE,UPDATE_BY,UPDATE_BUSINESS_ROLE,UPDATE_DATE,invoke_type) 
                                                        values (sq_SCHEMA_TASK_HISTORY.nextval," + obj.SchemaTaskProcessidId + "," + obj.SchemaTaskId + ",'" + EscapeSql(obj.TaskName) + "'," + obj.TaskType + ",'" + EscapeSql(obj.TaskDesc) + "'," + obj.SourceId + ",'" + EscapeSql(obj.TaskSpringId) + "','" + EscapeSql(obj.TaskMethodName) + "',to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", obj.TaskWishTime) + "','YYYY-MM-DD hh24:mi:ss'),to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", obj.TaskLastTime) + "','YYYY-MM-DD hh24:mi:ss')," + obj.RecycleType + "," + obj.Recycle + "," + obj.RunStatus + "," + obj.RunResult + ",'" + EscapeSql(obj.RunErrorRemark) + "'," + obj.DisplayOrder + "," + obj.ActiveStatus + "," + obj.CreateBy + "," + obj.CreateBusinessRole + ",to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", obj.CreateDate) + "','YYYY-MM-DD hh24:mi:ss')," + obj.UpdateBy + "," + obj.UpdateBusinessRole + ",to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", obj.UpdateDate) + "','YYYY-MM-DD hh24:mi:ss')," + obj.InvokeType + ")";
          return strSql;
        }
        /// <summary>
        /// 根据ID获取调度任务实体
        /// </summary>
        /// <param name="schemaTaskId">调度的ID</param>
        /// <returns>调度任务实体</returns>
        public SchemaTask GetSchemaTaskById(int schemaTaskId)
        {
            // Returns null when the id is not found.
            string sql = "select * from base_schema_task a where a.schema_task_id=" + schemaTaskId;
            DataTable dt = OraHelper.ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                SchemaTask obj = new SchemaTask();
                UtilityHelper.GetEntityObjectByDataRow(obj,dr);
                return obj;
            }
            return null;
        }
        /// <summary>
        /// 运行调度任务成功后，更新调度任务
        /// </summary>
        /// <param name="entity">调度任务实体</param>
        /// <returns>Sql</returns>
        public string GetUpdateSchemaTaskSql(SchemaTask entity)
        {
            // Writes the run outcome and both times, so the next run is decided here. For example,
            // setting TaskWishTime one hour ahead keeps GetToBeRunSchemaTask from picking the task
            // until then.
            string strSql = @"update Base_Schema_Task set run_status=" + entity.RunStatus + ",run_result=" + entity.RunResult + ",run_error_remark='" + EscapeSql(entity.RunErrorRemark) + "',Task_Last_Time=to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", entity.TaskLastTime) + "','YYYY-MM-DD hh24:mi:ss'),Task_Wish_Time=to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", entity.TaskWishTime) + "','YYYY-MM-DD hh24:mi:ss') where schema_task_id=" + entity.SchemaTaskId + "";
            return strSql;
        }
        /// <summary>
        /// 删除调度任务过程
        /// </summary>
        /// <param name="entity">调度任务过程实体</param>
        /// <returns>Sql</returns>
        public string GetDeleteSchemeTaskProcessSql(SchemaTaskProcess entity)
        {
            // Deleting the process row removes the "not exists" block, so the task becomes
            // eligible again in GetToBeRunSchemaTask.
            string strSql = "delete from base_schema_task_process where schema_task_processid_id=" + entity.SchemaTaskProcessidId + "";
            return strSql;
        }
        /// <summary>
        /// 事务执行语句
        /// </summary>
        /// <param name="sqlList">sql集合</param>
        public void ExecuteTransQuery(IList<string> sqlList)
        {
            // Runs SQL text built by the Get...Sql methods above as one batch.
            OraHelper.ExecuteBatchSqlWithTran(OraHelper.EPSConnString, sqlList);
        }
        /// <summary>
        /// 更新调度任务过程
        /// </summary>
        /// <param name="entity">调度任务过程实体</param>
        /// <returns>SQL</returns>
        public string GetUpdateSchemeTaskProcessSql(SchemaTaskProcess entity)
        {
            // Updates the process row's times, status, result, remark and update date; the
            // creation fields are left untouched.
            string strSql = "update base_schema_task_process set Task_Last_Time=to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", entity.TaskLastTime) + "','YYYY-MM-DD hh24:mi:ss'),Task_Wish_Time=to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", entity.TaskWishTime) + "','YYYY-MM-DD hh24:mi:ss'),run_status=" + entity.RunStatus + ",Run_Result=" + entity.RunResult + ",Run_Error_Remark='" + EscapeSql(entity.RunErrorRemark) + "',Update_Date=to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", entity.UpdateDate) + "','YYYY-MM-DD hh24:mi:ss') where schema_task_processid_id=" + entity.SchemaTaskProcessidId + "";
            return strSql;
        }
        /// <summary>
        /// 清理离线用户
        /// </summary>
        public void ClearOfflineUser()
        {
            // Only users currently online whose last request is older than the cutoff are changed.
            string sql = "update base_user set is_online=0 where is_online=1 and Request_Time<:RDate";
            // The cutoff is three minutes before the web server's local clock. For example, at
            // 10:00 a user whose last request was at 09:56 is set offline, while one at 09:58 is
            // not.
            OracleParameter[] parameters = { new OracleParameter(":RDate", DateTime.Now.AddMinutes(-3)) };
            OraHelper.ExecuteNonQuery(OraHelper.EPSConnString, CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. Null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
