/*
 * Quartz job that executes Ready schema task processes, at most five per trigger. It first commits
 * those processes as Running in one transaction, then calls each one in turn through InvokeTask
 * and marks it Complete with result 1 or Block with result -1 plus the message. Those final
 * updates are committed in a second transaction and later swept by SchemaTaskComplete and
 * SchemaTaskBlock. A failed call also starts a background task that emails the configured
 * exception mailbox.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

using Quartz;
using Eps.WebService.Dao;
using Eps.WebService.Entity;
using Eps.WebService.Helper;

using System.Configuration;



namespace Eps.WebService.SchemaTaskService
{
    /*调度任务中 End*/
    public class SchemaTaskRunning : IJob
    {
        /// <summary>
        /// Static and shared by all instances of the job.
        /// </summary>
        public static ISchemaTaskDao schemaTaskDao = DaoFactory.GetDao<ISchemaTaskDao>("SchemaTaskDao");

        public async Task Execute(IJobExecutionContext context)
        {
            await Task.Run(() =>
            {
                try
                {
                    List<string> sqlList = new List<string>();
                    string sql = "";

                    //读取调度中的环
                    IList<SchemaTaskProcess> runningList = schemaTaskDao.GetSchemaTaskProcessListByStatus((int)SchemaTaskProcess.EnumRunStatus.Ready);
                    if (runningList.Count > 0)
                    {
                        //更新调度中任务-为执行中
                        int maxTaskNum = 5;//最大执行数
                        // Example: 8 Ready rows gives counts 1 to 5 added, the sixth pass breaks,
                        // and 3 rows stay Ready for the next trigger.
                        int taskNum = 0;//记录数
                        IList<SchemaTaskProcess> executeList = new List<SchemaTaskProcess>();
                        foreach (SchemaTaskProcess running in runningList)
                        {
                            taskNum++;
                            if (taskNum > maxTaskNum)
                            {
                                break;
                            }
                            running.RunStatus = (int)SchemaTaskProcess.EnumRunStatus.Running;
                            sql = schemaTaskDao.GetUpdateSchemeTaskProcessSql(running);
                            sqlList.Add(sql);
                            executeList.Add(running);
                        }
                        if (sqlList.Count > 0)
                        {
                            // Committing Running before any call means a trigger that runs while
                            // these calls are still in progress reads only Ready rows and does not
                            // pick these up again. Clearing lets the list be reused for the final
                            // status updates.
                            schemaTaskDao.ExecuteTransQuery(sqlList);
                            sqlList.Clear();
                        }

                        foreach (SchemaTaskProcess taskProcess in executeList)
                        {
                            //执行任务
                            string msg = "";
                            // Calls run one after another on this thread, so one slow target
                            // delays every process after it in the batch.
                            bool execResult = InvokeTask(taskProcess.InvokeType, taskProcess.TaskSpringId, taskProcess.TaskMethodName, taskProcess.SourceId, out msg);

                            if (execResult)
                            {
                                taskProcess.RunStatus = (int)SchemaTaskProcess.EnumRunStatus.Complete;
                                taskProcess.RunResult = 1;
                                taskProcess.RunErrorRemark = msg;
                            }
                            else {
                                taskProcess.RunStatus = (int)SchemaTaskProcess.EnumRunStatus.Block;
                                taskProcess.RunResult = -1;
                                // The stored remark has single quotes turned into double quotes
                                // before the update statement text is built by the DAO.
                                taskProcess.RunErrorRemark = msg.Replace("'","\"");

                                // Created and started without being awaited, so the status update
                                // below does not wait for the mail. Failures inside this task are
                                // neither caught nor logged here.
                                Task task = new Task(()=> {
                                    //发送报错邮件
                                    taskProcess.RunErrorRemark = msg;
                                    string EpsWebUrl = ConfigurationManager.AppSettings["EpsWebUrl"];//EPS系统地址
                                    string WebServiceExceptionMailbox = schemaTaskDao.GetSysConfigValue("WebServiceExceptionMailbox");
                                    string Purchase_Platform_Name = schemaTaskDao.GetSysConfigValue("Purchase_Platform_Name");
                                    // Mail is sent only when a mailbox is configured.
                                    if (!string.IsNullOrEmpty(WebServiceExceptionMailbox))
                                    {
                                        UtilityHelper.SendEmail(WebServiceExceptionMailbox, "定时任务调度执行报错", "您好，系统定时任务调度执行报错，请及时前往系统处理，系统名称：" + Purchase_Platform_Name + "，系统地址：" + EpsWebUrl + "，邮箱发送地址：" + UtilityHelper.GetLocalIp() + "，报错信息：" + msg, "");
                                    }
                                }
                                    );
                                task.Start();

                            }
                            //更新任务为完成，或者报错
                            taskProcess.UpdateDate = DateTime.Now;
                            sql = schemaTaskDao.GetUpdateSchemeTaskProcessSql(taskProcess);
                            sqlList.Add(sql);
                        }

                    }
                    // Holds only the final Complete or Block updates; with no Ready rows the list
                    // is empty and nothing runs.
                    if (sqlList.Count > 0)
                    {
                        schemaTaskDao.ExecuteTransQuery(sqlList);
                    }

                    // Logs the number of Ready rows read, including any left waiting because of
                    // the limit of five.
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskRunning执行成功：" + runningList.Count.ToString());
                }
                catch (Exception ex)
                {
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskRunning执行报错：" + ex.Message);
                }
            }
                );
        }

        #region 公共方法
        /// <summary>
        /// Returns true only on a confirmed success. For invokeType 0 it POSTs form data to the EPS
        /// site and succeeds when the reply body is "success". For 1 it calls the web service
        /// through UtilityHelper and succeeds when no exception is thrown. Any other type returns
        /// false with msg left at its default text.
        /// </summary>
        private bool InvokeTask(int invokeType, string springId, string methodName, int sourceId, out string msg)
        {
            msg = "执行成功";
            bool execResult = false;
            //InvokeType==0 调用web站点执行任务
            if (invokeType == 0)
            {
                try
                {
                    string EpsWebUrl = ConfigurationManager.AppSettings["EpsWebUrl"];//EPS系统地址
                    string GUID = "YOUR_INVOKE_GUID";
                    string url = EpsWebUrl + "/Office/EpsSpringInvoke";
                    WebClientEx webClientEx = new WebClientEx();
                    webClientEx.Timeout = 60000;//设置连接时间1分钟，影响任务执行接口时间
                    string param = "guid=" + GUID + "&springId=" + springId + "&methodName=" + methodName + "&sourceId=" + sourceId.ToString();
                    //编码
                    byte[] byteRequest = Encoding.UTF8.GetBytes(param);//转化
                    webClientEx.Encoding = Encoding.UTF8;
                    webClientEx.UseDefaultCredentials = true;
                    webClientEx.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    byte[] responseArray = webClientEx.UploadData(url, "POST", byteRequest);
                    string sRet = Encoding.UTF8.GetString(responseArray);
                    // Exact, case-sensitive match: a body such as "Success" or "success" with a
                    // trailing newline counts as failure and becomes the message.
                    if (sRet == "success")
                    {
                        execResult = true;
                    }
                    else
                    {
                        msg = sRet;
                    }
                }
                catch (Exception ex)
                {
                    msg = ex.Message;
                    // Caps the stored message at 1000 characters, so a 1500-character error keeps
                    // its first 1000. The full text still goes to the log line below.
                    if (msg.Length > 1000)
                    {
                        msg = msg.Substring(0, 1000);
                    }
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskRunning.InvokeTask调用web站点执行报错：" + ex.Message);
                }
            }

            //InvokeType==1 调用webservice执行任务
            else if (invokeType == 1)
            {
                try
                {
                    // sourceId is the only argument passed; springId and methodName choose what
                    // the helper calls.
                    UtilityHelper.InvokeWebService(springId, methodName, new object[] { sourceId });
                    execResult = true;
                }
                catch (Exception ex)
                {
                    execResult = false;
                    msg = ex.Message;
                    if (msg.Length > 1000)
                    {
                        // Same 1000-character cap as the web-site branch.
                        msg = msg.Substring(0, 1000);
                    }
                    TxtHelper.WriteTxt("SchemaTask", "SchemaTaskRunning.InvokeTask调用webservice执行报错：" + ex.Message);
                }
            }
            return execResult;
        }
        #endregion
    }
}
