/*
 * Tests the Cydedor mall integration and the Seeyon OA integration against an Oracle database, and
 * for some calls against the running site. Cydedor tests seed pricing projects with Project or
 * contract lines with Contract, call the EPS-to-mall methods through Service, and check the ids
 * and states written back with Col and Scalar. Calls from the mall into EpsWebService carry a
 * per-method, per-day key from Key. OA tests seed workflows with OaData and Workflow, then post a
 * raw SOAP envelope through Soap or build the business object in process with OaObj.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>J15/J16 Cydedor (ZENDENIX stand-in), J17-J19 Seeyon OA. Ids 300000-300299, strings T3.</summary>
    public class CydedorOaTests : TestBase
    {
        /// <summary>The Cydedor key as the mall computes it: MD5(fn + PurchaseCustomerId + PurchaseInterfaceKey + ShopInterfaceToken + yyyyMMdd).</summary>
        private static string Key(string fn)
        {
            // The three sysconfig values are concatenated in this fixed order: PurchaseCustomerId,
            // PurchaseInterfaceKey, ShopInterfaceToken.
            string cfg = string.Concat(new[] { "PurchaseCustomerId", "PurchaseInterfaceKey", "ShopInterfaceToken" }
                .Select(n => Scalar("select sysconfig_value from base_sysconfig where sysconfig_name='" + n + "'")));
            // MD5 over the UTF-8 bytes of the method name, the config values and today's yyyyMMdd.
            // Because the method name is part of the input, the tests expect a key made for one
            // method to be refused by another. Because of the date, the key changes every day.
            byte[] md5 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(fn + cfg + DateTime.Now.ToString("yyyyMMdd")));
            // Uppercase hex, two digits per byte.
            return string.Concat(md5.Select(b => b.ToString("X2")));
        }

        /// <summary>First column of each row, joined by spaces.</summary>
        private static string Col(string sql)
        {
            // Lists are compared as one string, so the query's order by sets the expected order;
            // no rows give an empty string.
            return string.Join(" ", Query(sql).Rows.Cast<DataRow>().Select(r => r[0]));
        }

        private static void Project(int id, int status, int days, params int[] bids)
        {
            // Quote, attendance, supplier and bid rows of the project are removed before the
            // project row, so each test starts with a fresh project.
            Exec("delete from buz_online_pri_pro_s_bid_quote where online_pricing_project_id=" + id);
            Exec("delete from buz_online_sup_quote where online_pricing_project_id=" + id);
            Exec("delete from buz_online_pri_pro_sup_attend where online_pricing_project_id=" + id);
            Exec("delete from buz_online_pri_pro_sup where online_pricing_project_id=" + id);
            Exec("delete from buz_online_pri_pro_bid where online_pricing_project_id=" + id);
            Exec("delete from buz_online_pricing_project where online_pricing_project_id=" + id);
            // bid_end_date is now plus the given days, so a negative value makes the bid window
            // already closed; each bid row gets material count 2.
            Exec(string.Format("insert into buz_online_pricing_project (online_pricing_project_id,buz_status,bid_end_date,quote_type,project_currency,part_quote_allow,organization_id,material_category_id) values ({0},{1},sysdate + interval '{2}' day,1,1,0,'1',1)", id, status, days));
            foreach (int b in bids)
            {
                Exec(string.Format("insert into buz_online_pri_pro_bid (online_pri_pro_bid_id,online_pricing_project_id,material_count,delivery_date) values ({0},{1},2,sysdate)", b, id));
            }
        }

        private static JObject Bid(object quotationGoodsId, object goodsId)
        {
            // price is 10.5 and taxRate is 0.31, which matches the tax_value 31 row the tests
            // insert, so a quote built here is accepted unless taxRate is changed.
            // clientInquiryGoodsId is "T3-G" plus the quotation goods id; for example, 300021
            // gives "T3-G300021".
            return new JObject { ["quotationGoodsId"] = JToken.FromObject(quotationGoodsId), ["vendorId"] = 300031, ["vendorName"] = "T3V", ["clientInquiryGoodsId"] = "T3-G" + quotationGoodsId, ["inquiryGoodsId"] = JToken.FromObject(goodsId), ["price"] = 10.5, ["taxRate"] = 0.31 };
        }

        private static string Bids(string clientInquiryId, object inquiryId, params JObject[] goods)
        {
            // Wraps the goods in a one-element array of inquiry entries, the shape
            // SupplierBidDataToEPS is given in these tests.
            return new JArray(new JObject { ["clientInquiryId"] = clientInquiryId, ["inquiryId"] = JToken.FromObject(inquiryId), ["inquiryGoods"] = new JArray(goods) }).ToString();
        }

        [Fact]
        public void J15_InquiryStoresMallIds_QuotesAreStored_CalibratedAndStopped()
        {
            // Project 300001 stays open one more day with bid rows 300011 and 300012; their ids
            // are sent as the skus below.
            Project(300001, 30, 1, 300011, 300012);
            Exec("delete from base_tax_rate where tax_id=300001");
            // The 31% tax row that Bid's 0.31 rate must map to; its id 300001 is what the quote
            // rows are expected to store.
            Exec("insert into base_tax_rate (tax_id,tax_show_value,tax_value) values (300001,'31%',31)");
            string inquiry = "{ProjectId:300001,projectinfo:{clientInquiryId:'T3-INQ-1',inquiryGoods:[{sku:300011,clientInquiryGoodsId:'T3-G300021'},{sku:300012,clientInquiryGoodsId:'T3-G300022'}]}}";
            JObject created = JObject.Parse(Service("CreateInquiryToCydedor").CreateInquiryToCydedor(inquiry));
            Assert.Equal("200", (string)created["code"]);
            // result.data holds the mall's reply, and its inquiryId must be written to the project
            // that has the client inquiry id.
            int inquiryId = (int)created["result"]["data"]["inquiryId"];
            Assert.Equal(inquiryId, Convert.ToInt32(Scalar("select inquiry_id from buz_online_pricing_project where client_inquiry_id='T3-INQ-1' and online_pricing_project_id=300001")));
            string[] goods = Col("select inquiry_goods_id from buz_online_pri_pro_bid where online_pricing_project_id=300001 order by online_pri_pro_bid_id").Split(' ');
            // The goods ids in reply order must equal the stored inquiry_goods_id of the bid rows
            // in bid-id order; goods keeps them for the quotes below.
            Assert.Equal(created["result"]["data"]["inquiryGoods"].Select(g => (string)g["inquiryGoodsId"]), goods);

            // The mall quotes both goods with a key made for this method; the reply has an overall
            // success flag and one message per goods.
            JObject quoted = JObject.Parse(new EpsWebService().SupplierBidDataToEPS(Key("SupplierBidDataToEPS"), Bids("T3-INQ-1", inquiryId, Bid(300021, goods[0]), Bid(300022, goods[1]))));
            Assert.True((bool)quoted["success"], quoted.ToString());
            Assert.All(quoted["resultBidMsg"], m => Assert.True((bool)m["success"], m.ToString()));
            // Both quote rows store tax id 300001, not the 0.31 rate that was sent.
            Assert.Equal("300001 300001", Col("select tax_rate from buz_online_pri_pro_s_bid_quote where online_pricing_project_id=300001"));
            // "2/2" means two of the two goods were quoted.
            Assert.Equal("2/2", Scalar("select quote_state_desc from buz_online_sup_quote where online_pricing_project_id=300001 and buz_status=1"));
            // The mall vendor 300031 is expected as supplier -300031 with supplier_source 10.
            Assert.Equal("-300031", Convert.ToString(Scalar("select supplier_id from buz_online_pri_pro_sup where online_pricing_project_id=300001 and supplier_source=10")));

            // Calibrating quotation goods 300021 must mark exactly one quote row.
            Assert.Equal("200", (string)JObject.Parse(Service("PricingCalibrationToCydedor").PricingCalibrationToCydedor("{quotationGoodsId:'300021'}"))["code"]);
            Assert.Equal("1", Convert.ToString(Scalar("select sum(nvl(is_pricing_cali,0)) from buz_online_pri_pro_s_bid_quote where online_pricing_project_id=300001 and quotation_goods_id='300021'")));
            // The early stop uses the mall's goods id of the first bid row.
            Assert.Equal("200", (string)JObject.Parse(Service("EarlyStopInquiryToCydedor").EarlyStopInquiryToCydedor("{ids:'" + goods[0] + "'}"))["code"]);
        }

        private static void Contract()
        {
            // Contract 300101 gets two detail lines, 300111 and 300112, which should carry the
            // mall's order ids after submission.
            Exec("delete from buz_contract_detail where contract_id=300101");
            Exec("insert into buz_contract_detail (contract_id,contract_detail_id) values (300101,300111)");
            Exec("insert into buz_contract_detail (contract_id,contract_detail_id) values (300101,300112)");
        }

        [Fact]
        public void J16_OrderNumbersStored_CancelledByEps_AgreedByMall()
        {
            Contract();
            // Two order lines whose clientOrderDetailId values are the contract detail ids.
            string order = "{orderId:300101,CydedorOrderInfo:{clientOrderId:'T3-ORD',orderDetails:[{clientOrderDetailId:300111,num:1},{clientOrderDetailId:300112,num:2}]}}";
            JObject submitted = JObject.Parse(Service("SubmitOrderToCydedor").SubmitOrderToCydedor(order));
            Assert.Equal("200", (string)submitted["code"]);
            // Here result is a JSON string rather than an object, so it is parsed a second time.
            var lines = JObject.Parse((string)submitted["result"])["data"]["orderDetails"];
            // Each line's orderDetailId/subOrderNumber, in reply order, must equal
            // qct_order_detail_id/jd_sub_order_number of the detail rows in detail-id order. With
            // ZENDENIXOrder a sub-order number is the order number plus a two-digit index; for
            // example, order number 123 gives 12301 and 12302.
            Assert.Equal(string.Join(" ", lines.Select(l => l["orderDetailId"] + "/" + l["subOrderNumber"])),
                Col("select qct_order_detail_id || '/' || jd_sub_order_number from buz_contract_detail where contract_id=300101 order by contract_detail_id"));

            // The first line is cancelled from EPS by its sub-order number; the second is
            // cancelled by the mall by its order detail id.
            string sub = (string)lines[0]["subOrderNumber"], detail = (string)lines[1]["orderDetailId"];
            Assert.Equal("200", (string)JObject.Parse(Service("CancelOrderToCydedor").CancelOrderToCydedor("{orderIds:'" + sub + "'}"))["code"]);
            // The key is kept so the call's log can be searched for it afterwards.
            string key = Key("CydedorToAgreeCancelOrder");
            Assert.True((bool)JObject.Parse(new EpsWebService().CydedorToAgreeCancelOrder(key, detail))["success"]);
            // the call record keeps the order line but not the key
            string record = (string)Scalar("select log_file_path from buz_service_sync_record_" + DateTime.Now.Year + " where method_name='CydedorToAgreeCancelOrder' order by service_sync_record_id desc", OraHelper.StatConnString);
            Assert.DoesNotContain(key, System.IO.File.ReadAllText(System.Configuration.ConfigurationManager.AppSettings["LogPath"] + record));
            // Expected statuses in detail-id order: 106 for the line cancelled from EPS and 7 for
            // the line the mall cancelled.
            Assert.Equal("106 7", Col("select qct_order_detail_status from buz_contract_detail where contract_id=300101 order by contract_detail_id"));
        }

        [Fact]
        public void Cydedor_WrongKeyIsRefused_NothingWritten()
        {
            Contract();
            // Gives the lines a detail id the agree call below could match, so only the wrong key
            // keeps anything from being written.
            Exec("update buz_contract_detail set qct_order_detail_id='T3-D' where contract_id=300101");
            // The key was made for another method, and the reply must be the refusal "秘钥错误".
            JObject bid = JObject.Parse(new EpsWebService().SupplierBidDataToEPS(Key("CydedorToAgreeCancelOrder"), Bids("T3-NONE", 1, Bid(300029, 1))));
            Assert.False((bool)bid["success"]);
            Assert.Equal("秘钥错误", (string)bid["resultMessage"]);
            JObject agree = JObject.Parse(new EpsWebService().CydedorToAgreeCancelOrder(Key("SupplierBidDataToEPS"), "T3-D"));
            Assert.False((bool)agree["success"]);
            Assert.Equal("秘钥错误", (string)agree["resultMessage"]);
            // count ignores nulls, so 0 means no line received a status.
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(qct_order_detail_status) from buz_contract_detail where contract_id=300101")));
        }

        [Fact]
        public void Cydedor_QuotesOutsideTheBidWindowOrForUnknownInquiriesAreRefusedPerGoods()
        {
            // A days value of -1 puts the bid end one day in the past.
            Project(300002, 30, -1, 300013);
            // The mall ids are set directly here instead of through CreateInquiryToCydedor.
            Exec("update buz_online_pricing_project set client_inquiry_id='T3-INQ-2',inquiry_id=300002 where online_pricing_project_id=300002");
            string key = Key("SupplierBidDataToEPS");
            // The refusal is expected inside resultBidMsg for the single goods, not as a failure
            // of the whole call.
            JObject closed = JObject.Parse(new EpsWebService().SupplierBidDataToEPS(key, Bids("T3-INQ-2", 300002, Bid(300023, 300013))));
            Assert.Equal("当前项目报价时间已过！", (string)closed["resultBidMsg"][0]["resultMessage"]);
            JObject unknown = JObject.Parse(new EpsWebService().SupplierBidDataToEPS(key, Bids("T3-INQ-X", 300002, Bid(300024, 300013))));
            Assert.Equal("当前询价项目不存在！", (string)unknown["resultBidMsg"][0]["resultMessage"]);
            // Neither refused quote may add a supplier row to the project.
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(1) from buz_online_pri_pro_sup where online_pricing_project_id=300002")));
        }

        [Fact]
        public void Cydedor_MallRefusalIsAnErrorAndWritesNothing()
        {
            Contract();
            // Without orderDetails the mall rejects the order, and EPS reports code 500.
            JObject order = JObject.Parse(Service("SubmitOrderToCydedor").SubmitOrderToCydedor("{orderId:300101,CydedorOrderInfo:{clientOrderId:'T3-ORD'}}"));
            Assert.Equal("500", (string)order["code"]);
            Project(300003, 30, 1, 300014);
            // A non-numeric sku is rejected by the mall, which also gives 500.
            JObject inquiry = JObject.Parse(Service("CreateInquiryToCydedor").CreateInquiryToCydedor("{ProjectId:300003,projectinfo:{clientInquiryId:'T3-INQ-3',inquiryGoods:[{sku:'x'}]}}"));
            Assert.Equal("500", (string)inquiry["code"]);
            // Neither refusal may write the mall's ids back.
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(qct_order_detail_id) from buz_contract_detail where contract_id=300101")));
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(inquiry_id) from buz_online_pricing_project where online_pricing_project_id=300003")));
        }

        [Fact]
        public void Cydedor_UnknownTaxRateRefusesThatGoodsOnly_EntryWithoutGoodsFailsNoOther()
        {
            Project(300004, 30, 1, 300015, 300016);
            Exec("update buz_online_pricing_project set client_inquiry_id='T3-INQ-4',inquiry_id=300004 where online_pricing_project_id=300004");
            // Derives the mall ids from each bid row's own id: 300015 gets T3-G300025 and 300015,
            // and 300016 gets T3-G300026 and 300016. These match Bid(300025, 300015) and
            // Bid(300026, 300016).
            Exec("update buz_online_pri_pro_bid set client_inquiry_goods_id='T3-G' || (online_pri_pro_bid_id + 10),inquiry_goods_id=online_pri_pro_bid_id where online_pricing_project_id=300004");
            Exec("delete from base_tax_rate where tax_id=300001");
            Exec("insert into base_tax_rate (tax_id,tax_show_value,tax_value) values (300001,'31%',31)");
            JObject bad = Bid(300025, 300015);
            // No tax rate row has the value 99, so only this goods should be refused.
            bad["taxRate"] = 0.99;
            JArray bids = JArray.Parse(Bids("T3-INQ-4", 300004, bad, Bid(300026, 300016)));
            // Adds an extra first entry with no inquiryGoods. The expected messages show it adds
            // none of its own and does not stop the entries after it.
            bids.AddFirst(new JObject { ["clientInquiryId"] = "T3-INQ-4", ["inquiryId"] = 300004 });
            JObject quoted = JObject.Parse(new EpsWebService().SupplierBidDataToEPS(Key("SupplierBidDataToEPS"), bids.ToString()));
            Assert.Equal("300025:税率错误! 300026:报价成功!", string.Join(" ", quoted["resultBidMsg"].Select(m => m["quotationGoodsId"] + ":" + m["resultMessage"])));
            // Only the goods with a known tax rate is stored.
            Assert.Equal("300026", Col("select quotation_goods_id from buz_online_pri_pro_s_bid_quote where online_pricing_project_id=300004"));
        }

        [Fact]
        public void Cydedor_ConcurrentCallsEachUseTheirOwnClient()
        {
            // Sixteen early-stop calls with up to eight at once; every one must get 200.
            var codes = Enumerable.Range(1, 16).AsParallel().WithDegreeOfParallelism(8)
                .Select(i => (string)JObject.Parse(Service("EarlyStopInquiryToCydedor").EarlyStopInquiryToCydedor("{ids:'" + i + "'}"))["code"]);
            Assert.All(codes.ToList(), c => Assert.Equal("200", c));
        }

        private static void Workflow(int id, string code, int businessId)
        {
            // Replaces the workflow row. business_invoice_type holds the audit code and
            // business_invoice_id holds the id of the business row it audits.
            Exec("delete from base_workflow where workflow_id=" + id);
            Exec(string.Format("insert into base_workflow (workflow_id,business_invoice_id,business_invoice_type,workflow_title) values ({0},{1},'{2}','T3 {2}')", id, businessId, code));
        }

        private static void OaData()
        {
            // OA user T3oa (user 300221) creates clarification 300211 and contract adjustment
            // 300212; workflows 300201 and 300202 point at them with their audit codes.
            Exec("delete from base_user where user_id=300221");
            Exec("insert into base_user (user_id,oa_user_name) values (300221,'T3oa')");
            Exec("delete from buz_online_clarify_before_bid where clarify_id=300211");
            Exec("insert into buz_online_clarify_before_bid (clarify_id,clarify_code,clarify_title,create_by,create_date,project_id) values (300211,'T3-C','T3 clarify',300221,sysdate,300001)");
            Exec("delete from buz_contract_adjust where contract_adjust_id=300212");
            Exec("insert into buz_contract_adjust (contract_adjust_id,adjust_name,contract_id,create_by,is_adjust_bid) values (300212,'T3 adjust',300101,300221,1)");
            Workflow(300201, "ClarifyBeforeBidAudit", 300211);
            Workflow(300202, "ContractAdjustAudit", 300212);
        }

        /// <summary>A SOAP 1.1 call with the token header to the running site (OASeeyonService needs the ASP.NET host).</summary>
        private static string Soap(string method, string args)
        {
            // SystemCode, TimeStamp and Token come from the header Token builds. The same method
            // name is used for MethodName, the body element and SOAPAction.
            var h = Token(method);
            // args is inserted into the body as raw XML, so callers must escape it, as J18 does
            // with &amp;.
            string xml = string.Format("<Envelope xmlns='http://schemas.xmlsoap.org/soap/envelope/'><Header><MySoapHeader xmlns='http://tempuri.org/'><SystemCode>{0}</SystemCode><MethodName>{1}</MethodName><TimeStamp>{2}</TimeStamp><Token>{3}</Token></MySoapHeader></Header><Body><{1} xmlns='http://tempuri.org/'>{4}</{1}></Body></Envelope>", h.SystemCode, method, h.TimeStamp, h.Token, args);
            var wc = new WebClient { Encoding = Encoding.UTF8 };
            wc.Headers["Content-Type"] = "text/xml; charset=utf-8";
            wc.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
            // The answer is the text of the single <method>Result element in the tempuri
            // namespace.
            return XDocument.Parse(wc.UploadString("http://127.0.0.1:8080/EpsWebService.asmx", xml)).Descendants(XName.Get(method + "Result", "http://tempuri.org/")).Single().Value;
        }

        [Fact]
        public void J17_WorkflowStartsAnOaProcess()
        {
            OaData();
            // Workflow 300201 is the clarification workflow seeded by OaData.
            JObject sent = JObject.Parse(Soap("SendToOaAudit", "<workflowId>300201</workflowId>"));
            Assert.True("200" == (string)sent["code"], sent.ToString());
            var wc = new WebClient { Encoding = Encoding.UTF8 };
            wc.Headers["Content-Type"] = "application/x-www-form-urlencoded";
            // The EpsOaService HelloWorld reply for the same workflow must contain, as the text of
            // an element, the message returned by the send.
            Assert.Contains(">" + (string)sent["message"] + "<", wc.UploadString("http://127.0.0.1:8080/EpsOaService.asmx/HelloWorld", "workflowId=300201"));
        }

        [Fact]
        public void Oa_AuditCodePicksTheGetterAndTemplate_UnknownWorkflowIsAnError()
        {
            OaData();
            // The contract adjustment code must also start an OA process.
            JObject adjust = JObject.Parse(Soap("SendToOaAudit", "<workflowId>300202</workflowId>"));
            Assert.True("200" == (string)adjust["code"], adjust.ToString());
            // Deleted first so that workflow 300299 does not exist.
            Exec("delete from base_workflow where workflow_id=300299");
            JObject unknown = JObject.Parse(Service("SendToOaAudit").SendToOaAudit(300299));
            Assert.Equal("500", (string)unknown["code"]);
            Assert.Equal("审核流ID【300299】在EPS库里找不到匹配的审核流！", (string)unknown["message"]);
        }

        /// <summary>The business object OraDao.OaDao builds for a workflow, in-process.</summary>
        private static dynamic OaObj(int workflowId, ref string oaUserName)
        {
            string code = "", title = "";
            // The DAO fills code and title, but they are discarded; only oaUserName is passed back
            // to the caller.
            return new Dao.OraDao.OaDao().GetOaWorkflowBusinessObj(workflowId, ref code, ref oaUserName, ref title);
        }

        [Fact]
        public void Oa_SupplyRelationDealOfASupplierWithoutPrimaryContactKeepsDealAndOaUser()
        {
            OaData();
            Exec("delete from base_sup_sup_rela_apply_deal where sup_sup_rela_apply_deal_id=300213");
            // The test adds no contact for supplier 300213. The deal code and the creator's OA
            // user must still come back.
            Exec("insert into base_sup_sup_rela_apply_deal (sup_sup_rela_apply_deal_id,create_by,deal_code,supplier_id) values (300213,300221,'T3-D',300213)");
            Workflow(300203, "SupSupRelaApplyDealAudit", 300213);
            string user = "";
            Assert.Equal("T3-D", (string)OaObj(300203, ref user).DealCode);
            Assert.Equal("T3oa", user);
        }

        [Fact]
        public void Oa_DateChangeOfAProjectCarriesTheNewBidOpenDate()
        {
            Exec("delete from buz_online_project_change where online_project_change_id=300214");
            // A change of type 0 that carries a final bid open date, which must appear as
            // BidOpenDate.
            Exec("insert into buz_online_project_change (online_project_change_id,change_type,finial_bid_open_date) values (300214,0,to_date('2030-01-02 09:30:00','YYYY-MM-DD HH24:MI:SS'))");
            Workflow(300204, "ProjectChangeAudit", 300214);
            string user = "";
            Assert.Equal(new DateTime(2030, 1, 2, 9, 30, 0), (DateTime?)OaObj(300204, ref user).BidOpenDate);
        }

        [Fact]
        public void J18_OaFinishIsPassedToTheEpsWebApp()
        {
            // through the site: outside ASP.NET, Mono's HttpUtility.UrlEncode swaps this process's settings for the web ones
            JObject done = JObject.Parse(Soap("WirteEpsWorkflowForOA", "<json>{OaWorkflowId:300201,Opinion:'同意&amp;备注+1'}</json>"));
            Assert.Equal("200", (string)done["code"]);
            // The expected result names the EPS web app call for OA workflow 300201.
            Assert.Equal("WorkFlowServiceBLO_Tran.OaWorkflowAuditFinish_Tran(300201)", (string)done["result"]);
        }

        [Fact]
        public void J19_OaAuditListShowsTheMapping()
        {
            // The mapping page is expected to list audit codes with the EPS_ prefix and the
            // ProjectBidList[] entry.
            string page = new WebClient { Encoding = Encoding.UTF8 }.DownloadString("http://127.0.0.1:8080/OaAuditList.aspx");
            Assert.Contains("<td style='text-align:left;width:20%'>EPS_ContractAdjustAudit</td>", page);
            Assert.Contains("ProjectBidList[]", page);
        }
    }
}
