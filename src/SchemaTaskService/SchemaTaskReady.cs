/*
 * Quartz job that moves Draft processes to Ready while keeping at most 20 in the running set. The
 * running set is counted from rows in Running status plus the ones promoted during this pass. For
 * each promoted process it stamps last run and wish times, sets it to Ready, and sets the parent
 * SchemaTask to Running with result and error remark cleared; all updates run in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Quartz;
using Eps.WebService.Dao;
using Eps.WebService.Entity;
using Eps.WebService.Helper;

namespace Eps.WebService.SchemaTaskService
{
    /*挪到发车台 End*/

    public class SchemaTaskReady : IJob
    {
        public static ISchemaTaskDao schemaTaskDao = DaoFactory.GetDao<ISchemaTaskDao>("SchemaTaskDao");

        public async Task Execute(IJobExecutionContext context)
        {
            await Task.Run(() => {
                try
                {
                    List<string> sqlList = new List<string>();
                    string sql = "";
                    //获取待处理环
                    IList<SchemaTaskProcess> readyList = schemaTaskDao.GetSchemaTaskProcessListByStatus((int)SchemaTaskProcess.EnumRunStatus.Draft);
                    if (readyList.Count > 0)
                    {
                        //读取执行中的任务
                        IList<SchemaTaskProcess> runningList = schemaTaskDao.GetSchemaTaskProcessListByStatus((int)SchemaTaskProcess.EnumRunStatus.Running);
                        foreach (SchemaTaskProcess ready in readyList)
                        {
                            // Example: 18 rows Running and 5 Drafts, so the first 2 Drafts are
                            // promoted, the count reaches 20, and the other 3 stay Draft for a
                            // later trigger.
                            if (runningList.Count < 20)
                            {
                                //修改环状态
                                ready.TaskLastTime = DateTime.Now;
                                // Wish time is stamped at promotion, measured from this moment.
                                ready.TaskWishTime = SchemaTaskBlock.GetTaskWishTime(ready.TaskLastTime, ready.Recycle, ready.RecycleType);
                                ready.RunStatus = (int)SchemaTaskProcess.EnumRunStatus.Ready;
                                sql = schemaTaskDao.GetUpdateSchemeTaskProcessSql(ready);
                                sqlList.Add(sql);
                                //修改任务状态
                                SchemaTask task = schemaTaskDao.GetSchemaTaskById(ready.SchemaTaskId);
                                task.RunStatus = (int)SchemaTask.EnumRunStatus.Running;
                                task.RunResult = 0;
                                task.RunErrorRemark = string.Empty;
                                sql = schemaTaskDao.GetUpdateSchemaTaskSql(task);
                                sqlList.Add(sql);
                                // Only the local list grows here, not the database, so the cap
                                // check on the next loop pass counts processes promoted in this
                                // same pass.
                                runningList.Add(ready);
                            }
                        }
                        // When the cap was already reached nothing was collected and no
                        // transaction is opened.
                        if (sqlList.Count > 0)
                        {
                            schemaTaskDao.ExecuteTransQuery(sqlList);
                        }
                    }

                    // The logged number is the Drafts read, not how many were promoted.
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskReady执行成功：" + readyList.Count.ToString());
                }
                catch (Exception ex)
                {
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskReady执行报错：" + ex.Message);
                }
            }
                );
        }
    }
}
