/*
 * Quartz job that starts the task pipeline: it reads the SchemaTask rows the DAO reports as due to
 * run and inserts one Draft process row for each, copied from its task. Those Draft rows are then
 * promoted by SchemaTaskReady, executed by SchemaTaskRunning, and closed by SchemaTaskComplete or
 * SchemaTaskBlock.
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
    public class SchemaTaskDraft : IJob
    {
        public static ISchemaTaskDao schemaTaskDao = DaoFactory.GetDao<ISchemaTaskDao>("SchemaTaskDao");

        public async Task Execute(IJobExecutionContext context)
        {
            await Task.Run(() => {
                try
                {
                    //读取待执行列表
                    IList<SchemaTask> scList = schemaTaskDao.GetToBeRunSchemaTask();
                    if (scList.Count > 0)
                    {
                        //新增待处理环
                        IList<SchemaTaskProcess> spList = new List<SchemaTaskProcess>();
                        foreach (SchemaTask st in scList)
                        {
                            SchemaTaskProcess sp = new SchemaTaskProcess();
                            // The process inherits the task's field values; the status is then
                            // forced to Draft whatever value was copied.
                            UtilityHelper.GetObjectValueByObject(sp, st);
                            sp.RunStatus = (int)SchemaTaskProcess.EnumRunStatus.Draft;
                            spList.Add(sp);
                        }
                        // All new process rows go to the DAO in a single call after the loop;
                        // nothing is written while building the list.
                        schemaTaskDao.AddSchemaTaskProcess(spList);
                    }

                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskDraft执行成功：" + scList.Count.ToString());
                }
                catch (Exception ex)
                {
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskDraft执行报错：" + ex.Message);
                }
            }
                );
        }
    }
}
