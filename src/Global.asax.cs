/*
 * Starts a Quartz scheduler when the web application starts and registers five schema-task jobs,
 * each with its own trigger that fires at once and then repeats every SchemaTaskInterval seconds.
 * The interval is read with int.Parse, so a missing or non-numeric setting throws and no job is
 * scheduled.
 */
using System;
using System.Configuration;
using Eps.WebService.SchemaTaskService;
using Quartz;
using Quartz.Impl;

namespace Eps.WebService
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            //定时任务调度：起草→就绪→执行→堵塞/完成，各环节按状态取环，同一间隔（秒）轮询；任务何时到期由base_schema_task决定
            int interval = int.Parse(ConfigurationManager.AppSettings["SchemaTaskInterval"]);
            // Blocks on the async factory with .Result because Application_Start returns void and
            // cannot await.
            IScheduler scheduler = StdSchedulerFactory.GetDefaultScheduler().Result;
            foreach (Type job in new[] { typeof(SchemaTaskDraft), typeof(SchemaTaskReady), typeof(SchemaTaskRunning), typeof(SchemaTaskBlock), typeof(SchemaTaskComplete) })
            {
                scheduler.ScheduleJob(JobBuilder.Create(job).WithIdentity(job.Name).Build(),
                    TriggerBuilder.Create().WithIdentity(job.Name).StartNow().WithSimpleSchedule(s => s.WithIntervalInSeconds(interval).RepeatForever()).Build()).Wait();
            }
            scheduler.Start().Wait();
        }
    }
}
