/*
 * Runs end-to-end tests of the mobile-app service, the push service and the sign-in-protected test
 * harness. Some run in process and some go over HTTP to the site at Site. Each test seeds its own
 * rows with ids near 600000 and the T6 prefix, deleting them first so a rerun starts from the same
 * state. App calls are signed with AppSign over a timestamp from AppTime. Push results are checked
 * by reading the day's push log through PushLines. Harness pages are driven through Http with a
 * cookie jar that carries the sign-in from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Xml.Linq;
using Eps.WebService.Dao;
using Eps.WebService.Helper;
using Newtonsoft.Json.Linq;
using WonderFramework.Common.Utility;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>J28 mobile-app API, J30 push, J32 test harness, and the rules they rest on. Ids 600000+, prefix T6.</summary>
    public class AppPushHarnessTests : TestBase
    {
        /// <summary>
        /// Base address of the running site; every Http call, and so every status and redirect
        /// check, goes through it.
        /// </summary>
        private const string Site = "http://127.0.0.1:8080";

        /// <summary>
        /// Timestamp in the yyyyMMddHHmmss form the app methods take, shifted by the given minutes
        /// so a test can land inside or outside the accepted window; for example, -20 gives a time
        /// twenty minutes ago.
        /// </summary>
        private static string AppTime(double minutes)
        {
            return DateTime.Now.AddMinutes(minutes).ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// MD5 hex of the system code "T6", the AppServicesPwd setting and the timestamp, in that
        /// order; HashPasswordForStoringInConfigFile returns uppercase hex, which is lowered here.
        /// </summary>
        private static string AppSign(string time)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile("T6" + ConfigurationManager.AppSettings["AppServicesPwd"] + time, "MD5").ToLower();
        }

        /// <summary>
        /// Push client whose header carries the configured push user and the given password, so a
        /// test can send the right password or a wrong one.
        /// </summary>
        private static PushMessge Push(string password)
        {
            return new PushMessge { myHeader = new MySoapHeader { UserName = ConfigurationManager.AppSettings["PushServiceUser"], Password = password } };
        }

        /// <summary>
        /// Lines of today's getui push log (LogPath/getui/push-yyyyMMdd.txt) that contain the
        /// marker, or none when the file does not exist; the date is taken when this is called.
        /// </summary>
        private static string[] PushLines(string marker)
        {
            string file = Path.Combine(ConfigurationManager.AppSettings["LogPath"], "getui", "push-" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Contains(marker)).ToArray() : new string[0];
        }

        /// <summary>
        /// Sends a GET, or a form POST when form is given, with the shared cookie jar; it returns
        /// the Location header for a 302 and otherwise the body.
        /// </summary>
        private static string Http(string path, CookieContainer jar, string form = null, int status = 200)
        {
            var req = (HttpWebRequest)WebRequest.Create(Site + path);
            req.CookieContainer = jar;
            // Redirects are not followed, so a 302 and its Location can be asserted instead of the
            // page it points to.
            req.AllowAutoRedirect = false;
            if (form != null)
            {
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                byte[] data = Encoding.UTF8.GetBytes(form);
                using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse res;
            try { res = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { res = (HttpWebResponse)e.Response; }
            using (res)
            using (var r = new StreamReader(res.GetResponseStream()))
            {
                Assert.Equal(status, (int)res.StatusCode);
                return status == 302 ? res.Headers["Location"] : r.ReadToEnd();
            }
        }

        [Fact]
        public void J28_AppSignsInUserWithSupplierAndListsPendingApprovals()
        {
            // Same instant as the create_date inserted below; WonderMD5 salts the password with
            // it, so the stored hash is made from the same time the row holds.
            var created = new DateTime(2024, 1, 5, 13, 4, 5);
            // Deletes run before inserts so rows left by an earlier run do not clash. The user is
            // linked to supplier 600001 through business role 600001, and workflow 600001 names
            // user 600001 as checker of its current node.
            foreach (string sql in new[]
            {
                "delete from base_user where user_id=600001", "delete from base_employee where employee_id=600001",
                "delete from base_supplier where supplier_id=600001", "delete from base_r_business_role where business_role_id=600001",
                "delete from base_r_user_business_role where user_id=600001", "delete from base_module_interf_mibatchcode where mibatch_sign='T6SIGN'",
                "delete from base_workflow where workflow_id=600001", "delete from base_workflow_node where workflow_node_id=600001",
                "delete from base_workflow_current_node where workflow_id=600001",
                "delete from buz_online_pricing_project where online_pricing_project_id=600001", "delete from buz_online_pri_pro_sup where online_pri_pro_sup_id=600001",
                "insert into base_employee(employee_id,employee_name,employee_type) values(600001,'T6员工',1)",
                "insert into base_user(user_id,employee_id,user_name,create_date,user_password) values(600001,600001,'T6app',TIMESTAMP '2024-01-05 13:04:05','" + SecurityUtils.WonderMD5("T6pw", created) + "')",
                "insert into base_supplier(supplier_id,supplier_code,supplier_name) values(600001,'T6SUP','T6供应商A&B')",
                "insert into base_r_business_role(business_role_id,supplier_id) values(600001,600001)",
                "insert into base_r_user_business_role(business_role_id,user_id) values(600001,600001)",
                "insert into base_module_interf_mibatchcode(mibatch_sign,mibatch_name,mibatch_mobile) values('T6SIGN','T6类型','1')",
                "insert into base_workflow(workflow_id,business_invoice_type,create_by,create_date,workflow_status,workflow_title) values(600001,'T6SIGN',600001,TIMESTAMP '2024-01-05 13:04:05',1,'T6待审&复核')",
                "insert into base_workflow_node(workflow_node_id,node_type) values(600001,2)",
                "insert into base_workflow_current_node(node_checker,workflow_id,workflow_node_id) values(600001,600001,600001)",
                "insert into buz_online_pricing_project(online_pricing_project_id,buz_status,parent_project_id,project_type) values(600001,10,0,1)",
                "insert into buz_online_pri_pro_sup(online_pri_pro_sup_id,online_pricing_project_id,supplier_id,is_use) values(600001,600001,600001,1)",
            }) Exec(sql);
            string t = AppTime(0);
            var app = new APPWebService();

            // Every app call in this test reuses one timestamp and its signature, and the replies
            // are XML text.
            string user = app.AuthenticationOfUser("T6", t, "T6app", "T6pw", AppSign(t));
            Assert.Contains("<userid>600001</userid>", user);
            Assert.Contains("<companycode>T6SUP</companycode>", user);
            // The supplier name contains '&', so parsing the reply with XDocument and reading the
            // decoded value checks that the name was escaped in the XML.
            Assert.Equal("T6供应商A&B", XDocument.Parse(user).Descendants("companyname").Single().Value);
            // The request is correctly signed and only the password is wrong, so the expected -2
            // comes from the password check, not the signature.
            Assert.Contains("<result>-2</result>", app.AuthenticationOfUser("T6", t, "T6app", "bad", AppSign(t)));

            // The one pending workflow seeded above should give dsumnum 1; its title also contains
            // '&' and is read back decoded.
            string list = app.GetProjectListByUser("T6", t, 600001, "", 10, "0", "0", AppSign(t), "T6");
            Assert.Contains("<dsumnum>1</dsumnum>", list);
            Assert.Equal("T6待审&复核", XDocument.Parse(list).Descendants("messagetitle").Single().Value);
            // dingjnum 1 is expected from the single pricing project that lists supplier 600001.
            Assert.Contains("<dingjnum>1</dingjnum>", app.GetBJProjectsListNum("T6", t, 600001, 600001, AppSign(t)));
        }

        [Fact]
        public void J30_PushesByLinkAndTransmissionToGetui()
        {
            // A fresh GUID in the marker keeps lines logged by earlier runs out of the search; the
            // suffixes L and T tell the two pushes apart.
            string marker = "T6push" + Guid.NewGuid().ToString("N");
            var push = Push(ConfigurationManager.AppSettings["PushServicePassword"]);

            Assert.Equal("ok", push.PushMessageByLink(new List<string> { "T6cid1" }, marker + "L", "内容", "http://t6/"));
            Assert.Equal("ok", push.PushMessageByTransmissionTemplate(new List<string> { "T6cid2" }, "1", marker + "T", "内容\"急\"", "http://t6/", 1, "T6id"));

            // Single requires exactly one log line per push.
            string link = PushLines(marker + "L").Single(), trans = PushLines(marker + "T").Single();
            Assert.Contains("\"result\":\"ok\"", link);
            Assert.Contains("T6cid1", link);
            Assert.Contains("T6cid2", trans);
            // The log line is JSON whose message.Data.TransmissionContent is itself a JSON string,
            // so it is parsed twice; the content with its embedded quotes must come back
            // unchanged.
            Assert.Equal("内容\"急\"", (string)JObject.Parse((string)JObject.Parse(trans)["message"]["Data"]["TransmissionContent"])["content"]);
        }

        [Fact]
        public void J32_HarnessListsMethodsInvokesHelloWorldAndCountsRedisMockData()
        {
            // Two-element mock list under a key ending in 600002, the same employee id used to
            // sign in below; the help text is expected to show the count 【2】.
            Redis.StringSet("SapMaterial.600002", "[{},{}]");
            var jar = new CookieContainer();
            // Signing in answers with a 302 and leaves the auth cookie in the jar, which the later
            // requests reuse.
            Http("/SignIn.ashx?ReturnUrl=/TestWebService.aspx", jar, "user=T6dev&employeeId=600002", 302);

            string page = Http("/TestWebService.aspx", jar);
            Assert.Contains("\"SupplierJson\"", page);
            // A WebForms postback needs the __VIEWSTATE of the page just served, so it is read out
            // of the HTML and sent back URL-escaped with the form.
            string viewState = Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            string result = Http("/TestWebService.aspx", jar, "__VIEWSTATE=" + Uri.EscapeDataString(viewState) + "&Method=HelloWorld&InvokeParam=T6hello");
            Assert.Contains("Helloworld ! baby!", result);

            Assert.Contains("【2】", Http("/TestWebService.ashx?action=GetMethodHelp&method=SyncSapMaterial", jar));
        }

        [Fact]
        public void Rule_AppSignatureOnlyWithin15MinutesAndRightSign()
        {
            var app = new APPWebService();
            // Each case is (minutes offset, signed correctly, expected result): ten minutes old
            // and correctly signed gives 1; twenty minutes before or after gives -1; a current
            // time signed over a different string (t + "0") gives -1.
            foreach (var c in new[] { Tuple.Create(-10.0, true, "1"), Tuple.Create(-20.0, true, "-1"), Tuple.Create(20.0, true, "-1"), Tuple.Create(0.0, false, "-1") })
            {
                string t = AppTime(c.Item1);
                Assert.Contains("<result>" + c.Item3 + "</result>", app.GetProjectsListNum("T6", t, 600001, 600001, c.Item2 ? AppSign(t) : AppSign(t + "0")));
            }
        }

        [Fact]
        public void Rule_PushRefusesWrongOrMissingCredentials()
        {
            // Unique marker, so the empty log search at the end shows that neither refused call
            // was pushed.
            string marker = "T6deny" + Guid.NewGuid().ToString("N");
            Assert.Equal("身份验证失败", Push("wrong").PushMessageByLink(new List<string> { "T6cid" }, marker, "x", "http://t6/"));
            // A PushMessge created without any header must be refused as well.
            Assert.Equal("身份验证失败", new PushMessge().PushMessageByTransmissionTemplate(new List<string> { "T6cid" }, "1", marker, "x", "", 0, ""));
            Assert.Empty(PushLines(marker));
        }

        [Fact]
        public void Rule_TestPageNeedsSignIn()
        {
            // A new cookie jar holds no sign-in, so the page must redirect to SignIn.ashx.
            Assert.StartsWith("/SignIn.ashx", Http("/TestWebService.aspx", new CookieContainer(), null, 302));
        }
    }
}
