/*
 * Quartz job that sweeps schema task process rows left in Block status and returns their parent
 * tasks to the schedule. For each blocked process it builds three SQL statements: a history insert
 * copied from the process, an update that puts the parent SchemaTask back to WaitForNext with the
 * process's result, error remark and a new wish time, and a delete of the process row. All
 * statements from one sweep run in a single ExecuteTransQuery call. The static GetTaskWishTime is
 * also called by the Complete and Ready jobs to compute the next due time.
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
    /*任务堵塞 End*/

    public class SchemaTaskBlock : IJob
    {
        /// <summary>
        /// Static, so it is created once when the type initialises and is shared by every job
        /// instance Quartz creates.
        /// </summary>
        public static ISchemaTaskDao schemaTaskDao = DaoFactory.GetDao<ISchemaTaskDao>("SchemaTaskDao");

        public async Task Execute(IJobExecutionContext context)
        {
            await Task.Run(() => {
                try
                {
                    List<string> sqlList = new List<string>();
                    IList<SchemaTaskProcess> taskProcessList = schemaTaskDao.GetSchemaTaskProcessListByStatus((int)SchemaTaskProcess.EnumRunStatus.Block);
                    if (taskProcessList != null && taskProcessList.Count > 0)
                    {
                        foreach (SchemaTaskProcess taskProcess in taskProcessList)
                        {
                            SchemaTaskHistory taskHistory = new SchemaTaskHistory();
                            // Fills the history entity from the process row before its own
                            // creation time is stamped, so the history keeps the run result and
                            // error remark of the blocked run.
                            UtilityHelper.GetObjectValueByObject(taskHistory, taskProcess);
                            taskHistory.CreateDate = DateTime.Now;
                            string sql = schemaTaskDao.GetAddSchemaTaskHistorySql(taskHistory);
                            sqlList.Add(sql);
                            SchemaTask task = schemaTaskDao.GetSchemaTaskById(taskProcess.SchemaTaskId);
                            task.RunStatus = (int)SchemaTask.EnumRunStatus.WaitForNext;
                            task.RunResult = taskProcess.RunResult;
                            task.RunErrorRemark = taskProcess.RunErrorRemark;
                            task.TaskLastTime = DateTime.Now;
                            // The next due time is counted from now, not from the previous wish
                            // time, so a task that sat blocked for a while shifts its whole
                            // schedule later.
                            task.TaskWishTime = GetTaskWishTime(task.TaskLastTime, task.Recycle, task.RecycleType);
                            sql = schemaTaskDao.GetUpdateSchemaTaskSql(task);
                            sqlList.Add(sql);
                            sql = schemaTaskDao.GetDeleteSchemeTaskProcessSql(taskProcess);
                            sqlList.Add(sql);
                        }
                        // One transaction per sweep keeps history, task and process changes
                        // together: either every blocked process is moved on or none is.
                        schemaTaskDao.ExecuteTransQuery(sqlList);
                    }

                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskBlock执行成功：" + taskProcessList.Count.ToString());
                }
                catch (Exception ex)
                {
                    // Errors are only logged and swallowed, so the job never rethrows to Quartz
                    // and the rows stay Block for the next trigger.
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskBlock执行报错：" + ex.Message);
                }
            
            }
                );
            
        }

        /// <summary>
        /// Adds recycle units of the kind picked by recycleType to lastTime. Example: lastTime
        /// 10:00, recycle 3, Hour gives 13:00; recycle 2 with Week gives AddDays(14).
        /// </summary>
        public static DateTime GetTaskWishTime(DateTime lastTime, int recycle, int recycleType)
        {
            DateTime dt = lastTime;
            if (recycleType==(int)SchemaTaskProcess.EnumRecycleType.Day)//按天
            {
                dt = lastTime.AddDays(recycle);
            }
            else if (recycleType == (int)SchemaTaskProcess.EnumRecycleType.Hour)//按小时
            {
                dt = lastTime.AddHours(recycle);
            }
            else if (recycleType == (int)SchemaTaskProcess.EnumRecycleType.Minute)//按分钟
            {
                dt = lastTime.AddMinutes(recycle);
            }
            else if (recycleType == (int)SchemaTaskProcess.EnumRecycleType.Month)//按月
            {
                // AddMonths clamps to the month's last day, so Jan 31 plus one month gives the end
                // of February.
                dt = lastTime.AddMonths(recycle);
            }
            else if (recycleType == (int)SchemaTaskProcess.EnumRecycleType.Second)//按秒
            {
                dt = lastTime.AddSeconds(recycle);
            }
            else if (recycleType == (int)SchemaTaskProcess.EnumRecycleType.Week)//按周
            {
                dt = lastTime.AddDays(recycle*7);
            }
            else if (recycleType == (int)SchemaTaskProcess.EnumRecycleType.Year)//按年
            {
                dt = lastTime.AddYears(recycle);
            }
            // A recycleType matching none of the branches leaves the wish time equal to the last
            // run time.
            return dt;
        }

    }
}
