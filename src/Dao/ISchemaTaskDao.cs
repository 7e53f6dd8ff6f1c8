/*
 * Declares data access for scheduled schema tasks, their process rows and their history. The
 * Get...Sql members return SQL text instead of running it. Callers can collect those strings and
 * pass them together to ExecuteTransQuery, which takes a list of statements.
 */
using System.Collections.Generic;

namespace Eps.WebService.Dao
{
   public interface ISchemaTaskDao
   {
        /// <summary>
        /// Reads a single system configuration value by name.
        /// </summary>
        string GetSysConfigValue(string configName);

        /// <summary>
       /// 获取需要执行的方案任务列表
       /// </summary>
       /// <returns></returns>
        IList<Entity.SchemaTask> GetToBeRunSchemaTask();

        void AddSchemaTaskProcess(IList<Entity.SchemaTaskProcess> list);

       /// <summary>
       /// 根据状态获取未完成的方案任务列表
       /// </summary>
       /// <param name="status"></param>
       /// <returns></returns>
        IList<Entity.SchemaTaskProcess> GetSchemaTaskProcessListByStatus(int status);

        string GetAddSchemaTaskHistorySql(Entity.SchemaTaskHistory obj);

        Entity.SchemaTask GetSchemaTaskById(int schemaTaskId);

        string GetUpdateSchemaTaskSql(Entity.SchemaTask entity);

        string GetDeleteSchemeTaskProcessSql(Entity.SchemaTaskProcess entity);

        /// <summary>
        /// Takes the statements built by the Get...Sql members above.
        /// </summary>
        void ExecuteTransQuery(IList<string> sqlList);

        string GetUpdateSchemeTaskProcessSql(Entity.SchemaTaskProcess entity);

        void ClearOfflineUser();
    }
}
