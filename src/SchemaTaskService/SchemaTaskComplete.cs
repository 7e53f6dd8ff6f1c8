/*
 * Quartz job that finalises schema task processes in Complete status. Like the Block sweep, it
 * writes a history row per process and resets the parent SchemaTask to WaitForNext with the
 * process's result, error remark, last run time and a wish time from
 * SchemaTaskBlock.GetTaskWishTime. Unlike it, every delete of the process rows is appended after
 * all history inserts and task updates, and the whole list runs as one transaction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Quartz;
using Eps.WebService.Dao;
using Eps.WebService.Entity;
using Eps.WebService.Helper;


namespace Eps.WebService.SchemaTaskService
{
    public class SchemaTaskComplete : IJob
    {
        public static ISchemaTaskDao schemaTaskDao = DaoFactory.GetDao<ISchemaTaskDao>("SchemaTaskDao");

        public async Task Execute(IJobExecutionContext context)
        {
            await Task.Run(()=> {
                try
                {
                    IList<SchemaTaskProcess> taskProcessList= schemaTaskDao.GetSchemaTaskProcessListByStatus((int)SchemaTaskProcess.EnumRunStatus.Complete);
                    // Relies on the DAO returning a list object; an empty list skips the
                    // transaction and only the count of zero is logged.
                    if (taskProcessList.Count > 0)
                    {
                        List<string> sqlList = new List<string>();
                        string sql = "";
                        foreach (SchemaTaskProcess taskProcess in taskProcessList)
                        {
                            SchemaTaskHistory taskHistory = new SchemaTaskHistory();
                            UtilityHelper.GetObjectValueByObject(taskHistory, taskProcess);
                            taskHistory.CreateDate = DateTime.Now;
                            sql = schemaTaskDao.GetAddSchemaTaskHistorySql(taskHistory);
                            sqlList.Add(sql);
                            SchemaTask task = schemaTaskDao.GetSchemaTaskById(taskProcess.SchemaTaskId);
                            task.RunStatus = (int)SchemaTask.EnumRunStatus.WaitForNext;
                            task.RunResult = taskProcess.RunResult;
                            task.RunErrorRemark = taskProcess.RunErrorRemark;
                            task.TaskLastTime = DateTime.Now;
                            // Shares the Block job's schedule arithmetic, so completed and blocked
                            // runs compute their next due time the same way.
                            task.TaskWishTime = SchemaTaskBlock.GetTaskWishTime(task.TaskLastTime, task.Recycle, task.RecycleType);
                            sql = schemaTaskDao.GetUpdateSchemaTaskSql(task);
                            sqlList.Add(sql);
                        }
                        // The deletes sit in the same list after every insert and update, so a
                        // failure anywhere rolls back the whole batch and the processes stay
                        // Complete for the next trigger.
                        foreach (SchemaTaskProcess taskProcess in taskProcessList)
                        {
                            sql = schemaTaskDao.GetDeleteSchemeTaskProcessSql(taskProcess);
                            sqlList.Add(sql);
                        }
                        schemaTaskDao.ExecuteTransQuery(sqlList);
                    }

                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskComplete执行成功：" + taskProcessList.Count.ToString());
                }
                catch (Exception ex)
                {
                    // Logged and swallowed; Quartz never sees the failure.
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskComplete执行报错：" + ex.Message);
                }
            }
            );
        }
    }
}
