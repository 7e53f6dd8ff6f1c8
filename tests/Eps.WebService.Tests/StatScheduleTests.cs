/*
 * Integration tests for the statistics writers, the working-day calendar, the offline-user sweep
 * and the Quartz pipeline that moves scheduled tasks through draft, ready, running, block and
 * complete. Each test deletes and reinserts its own 500xxx rows and then calls the service.
 * Results are read back through Str, Col and Scalar, from the main connection or from the stat
 * connection held in Stat. Pipeline tests build a task with AddTask and wait until just after the
 * hosting site's own scheduler tick, via AwayFromHostTick, so both do not process the same rows at
 * once. Then they execute the jobs in order, as a pass of the real scheduler would.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Eps.WebService.SchemaTaskService;
using Quartz;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>
    /// J23–J25 (EPSStatService), J29 (SchemaTaskService.ClearOfflineUser), J31 (SchemaTask* Quartz jobs).
    /// One class, so WriteStatData1 (which wipes base_schema_task_history) never runs during a scheduler test.
    /// </summary>
    public class StatScheduleTests : TestBase
    {
        /// <summary>
        /// The second database, which holds the inviteawardresult and report tables and is passed
        /// as the connection for those reads and deletes.
        /// </summary>
        static readonly string Stat = OraHelper.StatConnString;

        /// <summary>
        /// Wraps a time in an Oracle to_date call with an explicit mask, so the inserted value does
        /// not depend on the session's default date format.
        /// </summary>
        static string D(DateTime d) => "to_date('" + d.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')";

        /// <summary>
        /// Reads a single value as a string, so composite results joined with || in SQL can be
        /// compared as one string.
        /// </summary>
        static string Str(string sql, string conn = null) => Convert.ToString(Scalar(sql, conn));

        [Theory, InlineData("zh-CN"), InlineData("en-US")] // J23: completed online inquiry → one inviteawardresult row per supplier; DeleteInvite soft-deletes it; SQL dates whatever the server culture
        public void J23_WriteStatData1_WritesInviteAwardResult_AndDeleteInviteMarksIt(string culture)
        {
            // Running once per culture checks that the service's own date SQL comes out the same
            // under both.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            // Clears every table the inquiry touches, including the stat-side result, so reruns
            // start from nothing.
            Exec("delete from buz_online_pricing_project where online_pricing_project_id=500001");
            Exec("delete from buz_online_sup_quote where online_pricing_project_id=500001");
            Exec("delete from buz_online_pro_team_members where online_pricing_project_id=500001");
            Exec("delete from buz_award_result_book where project_id=500001");
            Exec("delete from base_project_role where project_role_id=500001");
            Exec("delete from base_employee where employee_id in (500001,500002)");
            Exec("delete from base_organization where organization_id in (500001,500002)");
            Exec("delete from base_material_category where material_category_id in (500001,500002)");
            Exec("delete from base_supplier where supplier_id=500001");
            Exec("delete from inviteawardresult where inviteid=500001", Stat);

            DateTime now = DateTime.Now;
            // Inquiry 500001 with status 108, bid opening yesterday and completion now, created by
            // employee 500001. It lists two organizations and a sub-category 500002 under top
            // category 500001.
            Exec("insert into buz_online_pricing_project(online_pricing_project_id,project_code,project_name,material_category_id,top_material_category_id,organization_id,buz_status,bid_open_final_date,project_complete_date,project_type,create_by) values(500001,'T5-INV1','T5询价',500002,500001,'500001,500002',108," + D(now.AddDays(-1)) + "," + D(now) + ",1,500001)");
            Exec("insert into base_employee(employee_id,employee_name) values(500001,'T5创建人')");
            Exec("insert into base_employee(employee_id,employee_name) values(500002,'T5开标人')");
            Exec("insert into base_project_role(project_role_id,project_role_type) values(500001,30)");
            // Team member 500002 holds role 500001, whose type is 30. The expected openername and
            // openerid come from this row.
            Exec("insert into buz_online_pro_team_members(online_pro_team_members_id,employee_id,employee_name,online_pricing_project_id,project_role_id) values(500001,500002,'T5开标人',500001,500001)");
            Exec("insert into base_organization(organization_id,organization_name,organization_sname,display_order) values(500001,'T5公司','T5',7)");
            Exec("insert into base_organization(organization_id,organization_name,organization_sname,display_order) values(500002,'T5其他','T5O',8)");
            Exec("insert into base_material_category(material_category_id,sys_code,material_category_name) values(500001,'T5TOP','T5大类')");
            Exec("insert into base_material_category(material_category_id,sys_code,material_category_name) values(500002,'T5SUB','T5小类')");
            Exec("insert into base_supplier(supplier_id,supplier_name,legal_person) values(500001,'T5供应商','T5法人')");
            Exec("insert into buz_online_sup_quote(online_sup_quote_id,online_pricing_project_id) values(500001,500001)");
            Exec("insert into buz_online_sup_quote(online_sup_quote_id,online_pricing_project_id) values(500002,500001)");
            // Each entry supplies project_bid_id, material name, unit, award_price_sum,
            // budget_price_totle, quote_count and award_count. The loop appends project 500001,
            // type 1 and supplier 500001.
            string[] lines = { "500001,'T5泵','台',300,400,2,1", "500002,'T5阀','个',500,600,3,3", "500003,'T5管','米',100,100,1,1" };
            foreach (string l in lines)
            {
                Exec("insert into buz_award_result_book(project_bid_id,material_name,material_units_name,award_price_sum,budget_price_totle,quote_count,award_count,project_id,project_type,supplier_id) values(" + l + ",500001,1,500001)");
            }

            Assert.Equal("Hello World", new EPSStatService().WriteStatData1());

            var r = Query("select * from inviteawardresult where inviteid=500001 and invitetypeid=1", Stat).Rows.Cast<System.Data.DataRow>().Single();
            // The expected figures trace from the seed. bidcount 2 is the two supplier quotes,
            // awardprice 900 is 300+500+100, budgetprice 1100 is 400+600+100, buycount 6 is 2+3+1
            // and awardcount 5 is 1+3+1.
            Assert.Equal("500001|T5公司|T5|7|500001|T5供应商|T5法人|T5-INV1|XJ|询价|T5SUB|T5小类|T5TOP|T5大类|T5开标人|500002|2|900|1100|6|5|T5阀|500001|个、台|T5创建人|0",
                string.Join("|", new[] { "companyid", "companyname", "companyshortname", "companyorder", "supplierid", "suppliername", "supplierlegalperson", "inviteno", "invitetype", "invitetypename", "buygroupcode", "buygroupname", "topgroupcode", "topgroupname", "openername", "openerid", "bidcount", "awardprice", "budgetprice", "buycount", "awardcount", "inviteproduct", "inviteproductid", "inviteproductunit", "createman", "isdelete" }.Select(c => Convert.ToString(r[c]))));
            // A successful run moves the WriteStatData1 sync date to today.
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Scalar("select last_sync_time from buz_sync_time where table_name='WriteStatData1'")));

            Assert.Equal("Hello World", new EPSStatService().DeleteInvite("T5-INV1", "T5作废"));
            // Deleting by inquiry code keeps the row and sets isdelete to 1 with the given memo.
            Assert.Equal("1|T5作废", Str("select isdelete||'|'||deletememo from inviteawardresult where inviteid=500001", Stat));
        }

        [Theory, InlineData("zh-CN"), InlineData("en-US")] // J24: a month's counts and sums → BUZ_SUPPLIER/CONTRACT/ORDER_REPORT; cancelled contract (24) / order (6) count but add no money
        public void J24_WriteReportStatData_WritesLastMonthsReports(string culture)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            // The run reports on last month. month is its first day and day is the 10th, so every
            // seeded row falls inside it.
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1), day = month.AddDays(9);
            Exec("delete from base_supplier where supplier_id in (500101,500102)");
            Exec("delete from buz_contract where contract_id in (500101,500102)");
            Exec("delete from buz_order where order_id in (500101,500102)");
            Exec("delete from buz_sync_time where table_name='WriteReportStatData'");
            // The sync date starts at last month's first day, and is expected to reach today
            // afterwards.
            Exec("insert into buz_sync_time(sync_time_id,table_name,last_sync_time) values(500024,'WriteReportStatData'," + D(month) + ")");
            Exec("insert into base_supplier(supplier_id,supplier_name,supplier_status,create_date) values(500101,'T5甲',1," + D(day) + ")");
            Exec("insert into base_supplier(supplier_id,supplier_name,supplier_status,create_date) values(500102,'T5乙',0," + D(day) + ")");
            // Contract statuses 5 and 24, with amounts 1000.5 and 70. Order statuses 5 and 6
            // follow, with amounts 300 and 40.
            Exec("insert into buz_contract(contract_id,contract_type,contract_status,contract_amount,audit_date) values(500101,2,5,1000.5," + D(day) + ")");
            Exec("insert into buz_contract(contract_id,contract_type,contract_status,contract_amount,audit_date) values(500102,2,24,70," + D(day) + ")");
            Exec("insert into buz_order(order_id,order_status,order_amount,audit_date) values(500101,5,300," + D(day) + ")");
            Exec("insert into buz_order(order_id,order_status,order_amount,audit_date) values(500102,6,40," + D(day) + ")");

            Assert.Equal("Hello World", new EPSStatService().WriteReportStatData());

            // The report rows are keyed by year, month and a six-digit year-and-month string.
            string where = " where report_year=" + month.Year + " and report_month=" + month.Month + " and report_date=" + month.ToString("yyyyMM");
            // Both suppliers count as registered, and only 500101, status 1, counts as qualified.
            // The contract and order rows count 2 each, but the sums take only the non-cancelled
            // amounts: 1000.5, not 1070.5, and 300, not 340.
            Assert.Equal("2|1", Str("select register_num||'|'||qualified_num from buz_supplier_report" + where, Stat));
            Assert.Equal("2|1000.5", Str("select contract_num||'|'||total_price from buz_contract_report" + where, Stat));
            Assert.Equal("2|300", Str("select order_num||'|'||total_price from buz_order_report" + where, Stat));
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Scalar("select last_sync_time from buz_sync_time where table_name='WriteReportStatData'")));
        }

        [Fact] // J25 + its rules: every day of the year in Base_Working_Time; holiday and weekend → 0, workday → 1
        public void J25_WriteWorkDayData_WritesTheYear_HolidayAndWeekendAreRestDays()
        {
            int year = DateTime.Today.Year;
            Assert.Equal("Hello World", new EPSStatService().WriteWorkDayData());

            // The day of the year of 31 December is 365 or 366, which is exactly one row per day
            // of the year.
            Assert.Equal(new DateTime(year, 12, 31).DayOfYear.ToString(), Str("select count(*) from base_working_time where work_year=" + year));
            // The first Saturday on or after 1 March is a weekend day. The first Monday-to-Friday
            // day on or after 10 March is the workday sample.
            DateTime saturday = new DateTime(year, 3, 1), workday = new DateTime(year, 3, 10);
            while (saturday.DayOfWeek != DayOfWeek.Saturday) saturday = saturday.AddDays(1);
            while (workday.DayOfWeek == DayOfWeek.Saturday || workday.DayOfWeek == DayOfWeek.Sunday) workday = workday.AddDays(1);
            Func<DateTime, string> type = d => Str("select day_type from base_working_time where special_date=" + D(d));
            // 1 October is expected to be a rest day even when it falls on a weekday.
            Assert.Equal("0", type(new DateTime(year, 10, 1)));
            Assert.Equal("0", type(saturday));
            Assert.Equal("1", type(workday));
        }

        [Fact] // J29: users silent for > 3 minutes go offline, active ones stay; Redis "User.*" session keys are dropped
        public void J29_ClearOfflineUser_SetsStaleUsersOffline_AndDropsUserKeys()
        {
            Exec("delete from base_user where user_id in (500001,500002)");
            // One user last requested ten minutes ago and one just now, so they fall on either
            // side of the three-minute cut.
            Exec("insert into base_user(user_id,user_name,is_online,request_time) values(500001,'T5old',1," + D(DateTime.Now.AddMinutes(-10)) + ")");
            Exec("insert into base_user(user_id,user_name,is_online,request_time) values(500002,'T5new',1," + D(DateTime.Now) + ")");
            // Only the key starting with "User." should go. "T5.User" merely contains the word and
            // must survive.
            Redis.StringSet("User.T5-1", "x");
            Redis.StringSet("T5.User", "x");

            // The sweep answers an empty string when it is done.
            Assert.Equal("", new SchemaTaskService.SchemaTaskService().ClearOfflineUser());

            Assert.Equal("0", Str("select is_online from base_user where user_id=500001"));
            Assert.Equal("1", Str("select is_online from base_user where user_id=500002"));
            Assert.False(Redis.KeyExists("User.T5-1"));
            Assert.True(Redis.KeyExists("T5.User"));
        }

        /// <summary>
        /// Runs a Quartz job synchronously with a null execution context, so each stage is finished
        /// before the next is started or checked.
        /// </summary>
        static void Run(IJob job) => job.Execute(null).Wait();

        /// <summary>
        /// Reads one column or expression for a task id from base_schema_task, or from another
        /// table that has schema_task_id.
        /// </summary>
        static string Col(int id, string col, string table = "base_schema_task") => Str("select " + col + " from " + table + " where schema_task_id=" + id);

        /// <summary>
        /// Clears any earlier run of this id from the task, process and history tables before
        /// inserting. Otherwise leftover process rows would change which stage the task is in.
        /// </summary>
        static void AddTask(int id, int invokeType, string springId, string method, DateTime wish)
        {
            Exec("delete from base_schema_task where schema_task_id=" + id);
            Exec("delete from base_schema_task_process where schema_task_id=" + id);
            Exec("delete from base_schema_task_history where schema_task_id=" + id);
            // The new task is active, with run_status 2 and run_result 0, and its last run is two
            // hours ago. Its wish time is the caller's, which decides whether Draft picks it up
            // now.
            Exec("insert into base_schema_task(schema_task_id,task_name,task_desc,task_spring_id,task_method_name,task_wish_time,task_last_time,recycle_type,recycle,task_type,source_id,invoke_type,run_status,run_result,run_error_remark,display_order,active_status,create_by,create_business_role,create_date,update_by,update_business_role,update_date) values("
                + id + ",'T5任务" + id + "','T5','" + springId + "','" + method + "'," + D(wish) + "," + D(DateTime.Now.AddHours(-2)) + ",2,1,0," + id + "," + invokeType + ",2,0,'',0,1,0,0," + D(DateTime.Now) + ",0,0," + D(DateTime.Now) + ")");
        }

        /// <summary>The site runs the same jobs on these tables every SchemaTaskInterval seconds: start just after its tick (read from the SchemaTask log).</summary>
        static void AwayFromHostTick()
        {
            // The host writes one SchemaTask log per day. With no log or no tick lines there is
            // nothing to avoid, and the method returns at once.
            string log = TxtHelper.path + "\\SchemaTask" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
            if (!File.Exists(log)) return;
            // Takes the last 30 SchemaTaskDraft lines and parses the timestamp before the first
            // colon-and-four-spaces separator, keeping only its second. Lines that fail to parse
            // become -1 and are dropped.
            var ticks = File.ReadLines(log).Where(l => l.Contains("SchemaTaskDraft")).Reverse().Take(30)
                .Select(l => DateTime.TryParse(l.Split(new[] { ":    " }, 2, StringSplitOptions.None)[0], out DateTime t) ? t.Second : -1).Where(x => x >= 0);
            if (!ticks.Any()) return;
            // The most frequent tick second is taken as the host's phase, and since is how many
            // seconds ago it was. With ticks at :15 and now at :13, since is 58. At :16 it is 1.
            int since = (DateTime.Now.Second - ticks.GroupBy(x => x).OrderByDescending(g => g.Count()).First().Key + 60) % 60;
            // Inside the window from 10 s before to 2 s after the tick, the test sleeps until 2 s
            // past it. For since 58 that is (62-58)%60 = 4 s, and for since 1 it is 1 s. Other
            // values start at once.
            if (since >= 50 || since < 2) Thread.Sleep(((62 - since) % 60) * 1000);
        }

        [Fact] // J31: a due InvokeType-1 task runs its web method by name: Draft 0 → Ready 1 → Running 4 → Complete (history, next run one day on)
        public void J31_Pipeline_RunsADueTaskByName_AndRecordsHistory()
        {
            // A due InvokeType 1 task that calls ClearOfflineUser on SchemaTaskService. The Redis
            // key set next proves the method really ran.
            AddTask(500001, 1, "SchemaTaskService", "ClearOfflineUser", DateTime.Now.AddMinutes(-1));
            Redis.StringSet("User.T5-31", "x");
            AwayFromHostTick();

            // Each stage is checked before the next runs. Draft creates a process row with status
            // 0, and Ready sets both process and task to 1. Running then leaves the process at 4.
            Run(new SchemaTaskDraft());
            Assert.Equal("0", Col(500001, "run_status", "base_schema_task_process"));
            Run(new SchemaTaskReady());
            Assert.Equal("1|1", Col(500001, "run_status", "base_schema_task_process") + "|" + Col(500001, "run_status"));
            Run(new SchemaTaskRunning());
            Assert.Equal("4", Col(500001, "run_status", "base_schema_task_process"));
            Run(new SchemaTaskComplete());

            // Complete removes the process row, writes a success history row and puts the task
            // back to status 2 with result 1.
            Assert.Equal("0", Col(500001, "count(*)", "base_schema_task_process"));
            Assert.Equal("4|1|执行成功", Col(500001, "run_status||'|'||run_result||'|'||run_error_remark", "base_schema_task_history"));
            Assert.Equal("2|1", Col(500001, "run_status||'|'||run_result"));
            // The next wish time is one day after the recorded last run.
            Assert.Equal(Convert.ToDateTime(Col(500001, "task_last_time")).AddDays(1), Convert.ToDateTime(Col(500001, "task_wish_time")));
            Assert.False(Redis.KeyExists("User.T5-31"));
        }

        [Fact] // J31 rules: InvokeType 0 posts to the EPS web; a failing task is blocked (history 3, error kept, task result -1) and mailed; a task not yet due is left alone
        public void J31_Pipeline_PostsToEpsWeb_BlocksAndMailsAFailure_SkipsTasksNotDue()
        {
            // One second back allows for timestamp rounding when mail files are later filtered by
            // LastWriteTime.
            DateTime start = DateTime.Now.AddSeconds(-1);
            // InvokeType 0 goes to the EPS web rather than to a local method. A method that does
            // not exist makes 500003 fail, and 500004's wish time is an hour ahead.
            AddTask(500002, 0, "T5Bean", "Run", DateTime.Now.AddMinutes(-1));
            AddTask(500003, 1, "SchemaTaskService", "T5Missing", DateTime.Now.AddMinutes(-1));
            AddTask(500004, 1, "SchemaTaskService", "ClearOfflineUser", DateTime.Now.AddHours(1));
            AwayFromHostTick();

            // One full pass in scheduler order. SchemaTaskBlock sits between Running and Complete,
            // where the failed task is handled.
            foreach (IJob job in new IJob[] { new SchemaTaskDraft(), new SchemaTaskReady(), new SchemaTaskRunning(), new SchemaTaskBlock(), new SchemaTaskComplete() })
            {
                Run(job);
            }

            Assert.Equal("4|1", Col(500002, "run_status||'|'||run_result", "base_schema_task_history"));
            Assert.Equal("3|-1", Col(500003, "run_status||'|'||run_result", "base_schema_task_history"));
            Assert.Contains("T5Missing", Col(500003, "run_error_remark", "base_schema_task_history"));
            Assert.Equal("-1", Col(500003, "run_result"));
            Assert.Contains("T5Missing", Col(500003, "run_error_remark"));
            // The task that is not due got no process or history row, and its result stays at 0.
            Assert.Equal("0|0|0", Col(500004, "count(*)", "base_schema_task_process") + "|" + Col(500004, "count(*)", "base_schema_task_history") + "|" + Col(500004, "run_result"));
            // After the pass no process rows remain for either the succeeded or the failed task.
            Assert.Equal("0", Str("select count(*) from base_schema_task_process where schema_task_id in (500002,500003)"));

            // The failure mail must be addressed to the mailbox configured under
            // WebServiceExceptionMailbox.
            string mailbox = Str("select sysconfig_value from base_sysconfig where sysconfig_name='WebServiceExceptionMailbox'");
            string mail = null;
            // The mail is written apart from the job, so the test polls up to 50 times at 200 ms,
            // about 10 seconds in all.
            for (int i = 0; i < 50 && mail == null; i++, Thread.Sleep(200))
            {
                // Only mails written since start count. A match needs the configured mailbox in
                // the raw text and the missing method's name in the decoded body.
                mail = new DirectoryInfo("/tmp/eps-run/mail").GetFiles("*.eml").Where(f => f.LastWriteTime >= start).Select(f => File.ReadAllText(f.FullName))
                    .FirstOrDefault(m => m.Contains(mailbox) && Body(m).Contains("T5Missing"));
            }
            Assert.NotNull(mail);
        }

        /// <summary>The body of a pickup-folder mail, base64 decoded.</summary>
        static string Body(string eml)
        {
            // Taking the part after the first blank line skips the headers.
            string body = Regex.Split(eml, @"\r?\n\r?\n")[1];
            // If that part is not valid base64 it is returned as it stands, so plain-text bodies
            // still match.
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(body)); } catch (FormatException) { return body; }
        }
    }
}
