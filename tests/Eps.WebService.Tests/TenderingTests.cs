/*
 * Integration tests for the web methods used by the tendering client tool: login, project list and
 * detail, CA text upload and template listing and download, plus the plain file download. Seed
 * clears ids 400000–400099 and builds one user tied to supplier 400001. It also adds a company, a
 * tender with three pricing projects and one supplier attendance row. Methods are called through
 * Service(...), except where a bare EpsWebService checks the unsigned case. File tests write under
 * Log, the directory the service reads as its LogPath, and also one level above it.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using WonderFramework.Common.Utility;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>J20 tendering client-tool API, J21 DownloadFile. Ids 4000xx, keys T4.</summary>
    public class TenderingTests : TestBase
    {
        /// <summary>
        /// The directory that file downloads resolve against. Files written above it test that such
        /// paths are refused.
        /// </summary>
        const string Log = "/tmp/eps-run/log/";

        /// <summary>
        /// Each table is cleared over the whole id range before inserting, so the fixed ids never
        /// collide with an earlier run.
        /// </summary>
        static void Seed()
        {
            Exec("delete from base_user where user_id between 400000 and 400099");
            Exec("delete from base_employee where employee_id between 400000 and 400099");
            Exec("delete from base_r_user_business_role where user_id between 400000 and 400099");
            Exec("delete from base_r_business_role where business_role_id between 400000 and 400099");
            Exec("delete from base_organization where organization_id between 400000 and 400099");
            Exec("delete from buz_tl_project_info where project_info_id between 400000 and 400099");
            Exec("delete from buz_tl_project_tender where project_tender_id between 400000 and 400099");
            Exec("delete from buz_tl_pricing_project where tl_pricing_project_id between 400000 and 400099");
            Exec("delete from buz_tl_evaluation where online_pricing_project_id between 400000 and 400099");
            Exec("delete from buz_tl_pri_pro_sup where tl_pri_pro_sup_id between 400000 and 400099");
            // created and the create_date literal name the same moment. WonderMD5 takes both the
            // password and this time, so keep the two in step or login with T4pw cannot match.
            DateTime created = new DateTime(2020, 1, 2, 3, 4, 5);
            Exec("insert into base_employee (employee_id, employee_name) values (400001, 'T4张三')");
            Exec("insert into base_user (user_id, employee_id, user_name, user_type, create_date, user_password) values (400001, 400001, 'T4user', 0, '2020-01-02 03:04:05', '"
                + SecurityUtils.WonderMD5("T4pw", created) + "')");
            Exec("insert into base_r_user_business_role (user_id, business_role_id) values (400001, 400001)");
            Exec("insert into base_r_business_role (business_role_id, supplier_id) values (400001, 400001)");
            Exec("insert into base_organization (organization_id, organization_name) values (400001, 'T4公司')");
            Exec("insert into buz_tl_project_info (project_info_id, active_status, project_info_code, project_info_name, project_contact, contact_mobile) values (400001, 1, 'T4PI', 'T4工程', 'T4李四', '13800000000')");
            Exec("insert into buz_tl_project_tender (project_tender_id, project_info_id, active_status, tender_code, tender_name, tender_type, tender_style, bidding_form) values (400001, 400001, 1, 'T4T', 'T4标段', 1, 1, 0)");
            // Project 400001 is active with bid evaluation, 400002 is active without it and 400003
            // is inactive. The list, info and refusal tests rely on these three cases.
            Exec("insert into buz_tl_pricing_project (tl_pricing_project_id, project_tender_id, organization_id, active_status, create_by, is_bid_evaluation, project_code, project_name) values "
                + "(400001, 400001, 400001, 1, 400001, 1, 'T4P-001', 'T4甲'), (400002, 400001, 400001, 1, 400001, 0, 'T4P-002', 'T4乙'), (400003, 400001, 400001, 0, 400001, 0, 'T4P-003', 'T4丙')");
            // Only 400001 has an evaluation template, 400009. Its encrypted id becomes the key in
            // ImgUrl, while 400002 gets an empty key.
            Exec("insert into buz_tl_evaluation (online_pricing_project_id, evaluation_template_id) values (400001, 400009)");
            // Supplier 400001 attends only project 400001, so CA text for T4P-002 is refused.
            Exec("insert into buz_tl_pri_pro_sup (tl_pri_pro_sup_id, supplier_id, tl_pricing_project_id) values (400001, 400001, 400001)");
        }

        [Fact]
        public void J20_ToolSignsInReadsProjectsAndStoresCaText()
        {
            Seed();
            DateTime start = DateTime.Now.AddSeconds(-1);
            JObject login = JObject.Parse(Service("GetUserLogin").GetUserLogin("T4user", "T4pw"));
            Assert.Equal("200", (string)login["code"]);
            Assert.Equal(400001, (int)login["result"]["UserId"]);
            Assert.Equal("T4张三", (string)login["result"]["EmployeeName"]);

            JObject list = JObject.Parse(Service("GetTenderProjectList").GetTenderProjectList("400001"));
            // Only the two active projects are listed. They are sorted here because the service's
            // order is not part of the contract.
            Assert.Equal(new[] { "T4P-001", "T4P-002" }, list["result"].Select(p => (string)p["ProjectCode"]).OrderBy(c => c));
            Assert.Equal("评标决标", (string)list["result"].First(p => (string)p["ProjectCode"] == "T4P-001")["EvaluationType"]);

            JObject info = JObject.Parse(Service("GetTenderProjectInfo").GetTenderProjectInfo("400001"));
            Assert.Equal("T4公司", (string)info["result"]["OrgNameDesc"]);
            Assert.Equal("公开", (string)info["result"]["TenderStyle"]);
            // ImgUrl ends in the template id 400009 encrypted with SecurityUtils.EncryptString.
            Assert.Equal("http://127.0.0.1:8080/stubs/Tendering/TlEvaluation/EvaluationTemplateView?key=" + SecurityUtils.EncryptString("400009", "YOUR_ENCRYPT_KEY"), (string)info["result"]["ImgUrl"]);

            JObject ca = JObject.Parse(Service("UpdateSupplierAttendCaText").UpdateSupplierAttendCaText(400001, "T4P-001", "T4-CA-密文"));
            Assert.Equal("200", (string)ca["code"]);
            Assert.Equal("T4-CA-密文", Scalar("select tender_ca_text from buz_tl_pri_pro_sup where tl_pri_pro_sup_id=400001"));
            // The CA upload must leave a success record in this year's call-record table, created
            // no earlier than the test's start.
            Assert.True(Convert.ToInt32(Scalar("select count(*) from buz_service_sync_record_" + start.Year + " where method_name='UpdateSupplierAttendCaText' and excute_result='执行成功' and create_date>='"
                + start.ToString("yyyy-MM-dd HH:mm:ss") + "'", OraHelper.StatConnString)) > 0);
        }

        [Fact]
        public void J20_TemplatesListedByNameAndDownloadedFromLogPath()
        {
            Exec("delete from base_template where template_name like 'T4%'");
            Exec("delete from base_document where document_group_id like 'T4%'");
            // Of three T4 templates only the first is active and of type 2, and the single result
            // below shows both conditions filter.
            Exec("insert into base_template (template_name, template_type, is_active, template_attachment) values ('T4模板甲', 2, 1, 'T4g1'), ('T4模板乙', 2, 0, 'T4g2'), ('T4模板丙', 1, 1, 'T4g3')");
            Exec("insert into base_document (document_group_id, document_guid, document_name, document_path) values ('T4g1', 'T4guid1', '甲.doc', 'T4tpl'), ('T4g2', 'T4guid2', '乙.doc', 'T4tpl'), ('T4g3', 'T4guid3', '丙.doc', 'T4tpl')");
            JObject list = JObject.Parse(Service("GetTenderTemplateList").GetTenderTemplateList("T4模板"));
            JToken only = Assert.Single(list["result"]);
            // TemplateUrl is the document path and guid joined with a backslash, and that same
            // string is later passed back to DownloadTemplateFile.
            Assert.Equal("T4tpl\\T4guid1", (string)only["TemplateUrl"]);
            // The file is created under Log with exactly that string as its relative name, so the
            // download can find it.
            File.WriteAllBytes(Log + "T4tpl\\T4guid1", new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, Service("DownloadTemplateFile").DownloadTemplateFile((string)only["TemplateUrl"]));
            // no header, or a path out of LogPath: nothing is read
            Assert.Empty(new EpsWebService().DownloadTemplateFile((string)only["TemplateUrl"]));
            // The file really exists one level above Log, so an empty answer comes from the path
            // being refused, not from a missing file.
            File.WriteAllText(Log + "../T4out.txt", "T4外");
            Assert.Empty(Service("DownloadTemplateFile").DownloadTemplateFile("../T4out.txt"));
            // A name matching no template answers code 103.
            Assert.Equal("103", (string)JObject.Parse(Service("GetTenderTemplateList").GetTenderTemplateList("T4无此模板"))["code"]);
        }

        [Fact]
        public void J20_LoginRefusals()
        {
            Seed();
            // A wrong password and the call with the extra argument 1 answer 103, an empty
            // password answers 101 and the unsigned call answers 500.
            Assert.Equal("103", (string)JObject.Parse(Service("GetUserLogin").GetUserLogin("T4user", "wrong"))["code"]);
            Assert.Equal("103", (string)JObject.Parse(Service("GetUserLogin").GetUserLogin("T4user", "T4pw", 1))["code"]);
            Assert.Equal("101", (string)JObject.Parse(Service("GetUserLogin").GetUserLogin("T4user", ""))["code"]);
            Assert.Equal("500", (string)JObject.Parse(new EpsWebService().GetUserLogin("T4user", "T4pw"))["code"]);
        }

        [Fact]
        public void J20_ProjectListFiltersAndInfoWithoutEvaluation()
        {
            Seed();
            // The code filter takes part of a code, P-002, while the name filter is given a full
            // name.
            JObject byCode = JObject.Parse(Service("GetTenderProjectList").GetTenderProjectList("400001", "P-002"));
            Assert.Equal("T4乙", (string)Assert.Single(byCode["result"])["ProjectName"]);
            JObject byName = JObject.Parse(Service("GetTenderProjectList").GetTenderProjectList("400001", "", "T4甲"));
            Assert.Equal("T4P-001", (string)Assert.Single(byName["result"])["ProjectCode"]);
            // Supplier 400002 has no projects, which answers 103.
            Assert.Equal("103", (string)JObject.Parse(Service("GetTenderProjectList").GetTenderProjectList("400002"))["code"]);
            // an inactive project is not shown; a project without evaluation gets an empty key
            Assert.Equal("103", (string)JObject.Parse(Service("GetTenderProjectInfo").GetTenderProjectInfo("400003"))["code"]);
            Assert.EndsWith("?key=", (string)JObject.Parse(Service("GetTenderProjectInfo").GetTenderProjectInfo("400002"))["result"]["ImgUrl"]);
        }

        [Fact]
        public void J20_CaTextForProjectTheSupplierDoesNotAttendIsRefused()
        {
            Seed();
            // 103 when the supplier does not attend the project, 102 when the supplier id is 0.
            // Afterwards the CA column must still be null.
            JObject ca = JObject.Parse(Service("UpdateSupplierAttendCaText").UpdateSupplierAttendCaText(400001, "T4P-002", "x"));
            Assert.Equal("103", (string)ca["code"]);
            Assert.Equal("102", (string)JObject.Parse(Service("UpdateSupplierAttendCaText").UpdateSupplierAttendCaText(0, "T4P-001", "x"))["code"]);
            Assert.Equal(DBNull.Value, Scalar("select tender_ca_text from buz_tl_pri_pro_sup where tl_pri_pro_sup_id=400001"));
        }

        [Fact]
        public void J21_DownloadFileReadsUnderLogPath()
        {
            File.WriteAllText(Log + "T4down.txt", "T4内容");
            // DownloadFile needs no signed request, unlike DownloadTemplateFile, and returns the
            // file's bytes.
            Assert.Equal("T4内容", System.Text.Encoding.UTF8.GetString(new EpsWebService().DownloadFile("T4down.txt")));
            // A missing file and a path leaving Log both give an empty array rather than an
            // exception.
            Assert.Empty(new EpsWebService().DownloadFile("T4missing.txt"));
            File.WriteAllText(Log + "../T4out.txt", "T4外");
            Assert.Empty(new EpsWebService().DownloadFile("../T4out.txt"));
        }
    }
}
