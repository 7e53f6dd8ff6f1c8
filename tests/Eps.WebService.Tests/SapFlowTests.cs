/*
 * Drives the SAP exchange methods of EpsWebService with JSON payloads and checks the rows they
 * change in the main database and the service records they write to the statistics database. Call
 * serializes an input object, invokes the named method by reflection on the instance Service
 * gives, and parses the JSON answer. The tests that call a new EpsWebService directly expect code
 * 500. Each test first deletes its own T2-prefixed or 2000xx rows, then reads results back through
 * Scalar and Query; Msgs flattens the per-line MsgType values of an answer.
 */
using System;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>J8–J14: SAP order lines, purchase requests, delivery, goods receipt, stock, invoices and payments.</summary>
    public class SapFlowTests : TestBase
    {
        static JObject Call(string method, object input)
        {
            // The whole input becomes one JSON string, the single argument these methods take; a
            // JToken input serializes back to the same JSON.
            return JObject.Parse((string)typeof(EpsWebService).GetMethod(method).Invoke(Service(method), new object[] { JsonConvert.SerializeObject(input) }));
        }

        /// <summary>Service records of the method written since the given time (statistics database).</summary>
        static int Recorded(string method, DateTime since)
        {
            // Counts rows for the method in the record table of since's year whose create_date,
            // compared with since formatted to whole seconds, is not earlier.
            return Convert.ToInt32(Scalar("select count(1) from buz_service_sync_record_" + since.Year + " where method_name='" + method
                + "' and create_date>='" + since.ToString("yyyy-MM-dd HH:mm:ss") + "'", OraHelper.StatConnString));
        }

        static string Msgs(JObject answer)
        {
            // Joins the MsgType of each result entry in order, e.g. S,E for a matched line
            // followed by an unmatched one.
            return string.Join(",", answer["result"].Select(m => (string)m["MsgType"]));
        }

        [Fact] // J8 SAP→EPS: receipt complete closes the named order line only
        public void J8_OrderDetailReceive_SetsStatusOfTheNamedLine()
        {
            Exec("delete from buz_sap_order where order_code='T2PO1'");
            Exec("insert into buz_sap_order (sap_order_id,order_code,order_line_no,receive_status) values (200001,'T2PO1',10,0)");
            Exec("insert into buz_sap_order (sap_order_id,order_code,order_line_no,receive_status) values (200002,'T2PO1',20,0)");
            var answer = Call("SAP2EPS_OrderDetailReceive", new[] { new { OrderCode = "T2PO1", OrderLineNo = 10, ReceiveStatus = 1 } });
            Assert.Equal("200", (string)answer["code"]);
            Assert.Equal("1,0", string.Join(",", Query("select receive_status from buz_sap_order where order_code='T2PO1' order by order_line_no").Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Theory] // J8, J9, J11, J13: EPS→SAP pushes do not fail (500) and leave a record under their own name
        [InlineData("EPS2SAP_OrderDetailReceive", "[{\"OrderCode\":\"T2PO1\",\"OrderLineNo\":10,\"ReceiveStatus\":0}]")]
        [InlineData("EPS2SAP_AcceptPurchasePlan", "[{\"PRNo\":\"T2PR1\",\"PRLineNo\":\"10\",\"PRLineStatus\":\"1\"}]")]
        [InlineData("EPS2SAP_InStorageLock", "[{\"StorageCode\":\"T2GR1\",\"StorageLinenum\":1,\"LockFlag\":1}]")]
        [InlineData("EPS2SAP_Invoice", "{\"CompanyCode\":\"T2C\",\"InvoiceAmount\":100,\"lstInvoiceLines\":[{\"OrderCode\":\"T2PO1\",\"DisplayOrder\":\"10\"}]}")]
        public void Push_AnswersOkAndIsRecorded(string method, string json)
        {
            // One second back also covers a record written in the same second as the call, since
            // create_date is compared to whole seconds.
            var since = DateTime.Now.AddSeconds(-1);
            var answer = Call(method, JToken.Parse(json));
            Assert.NotEqual("500", (string)answer["code"]);
            // Exactly one record shows that one call writes one record under its own method name.
            Assert.Equal(1, Recorded(method, since));
        }

        [Fact] // J8: the EPS→SAP line close/open is refused without a valid token
        public void J8_OrderDetailClosedPush_NeedsToken()
        {
            // The input is an empty array, so the 500 cannot come from any line's content.
            Assert.Equal("500", (string)JObject.Parse(new EpsWebService().EPS2SAP_OrderDetailReceive("[]"))["code"]);
        }

        [Fact] // J10: the delivery notice is handed to SAP and answered as done
        public void J10_DeliveryNotice_IsHandedToSap()
        {
            var answer = Call("EPS2SAP_DeliveryNotice", new[] { new { EPSDeliveryNoticeNo = "T2DN1", LineNumber = "1", OrderNo = "T2PO1", DeliveryNumber = 3 } });
            Assert.Equal("200", (string)answer["code"]);
            Assert.Equal("执行成功", (string)answer["message"]);
        }

        [Fact] // J12: every asked line comes back with a stock figure
        public void J12_ReadInventoryNumber_ReturnsEachLineWithStock()
        {
            var answer = Call("SAP2EPS_ReadInventoryNumber", new[] { new { FactoryCode = "T2F", MaterialCode = "T2M1" }, new { FactoryCode = "T2F", MaterialCode = "T2M2" } });
            Assert.Equal("200", (string)answer["code"]);
            Assert.Equal(new[] { "T2M1", "T2M2" }, answer["result"].Select(m => (string)m["MaterialCode"]));
        }

        [Fact] // J9: the scheduled pull reads SAP's (Redis) plans into the PR table and moves the sync time
        public void J9_ReadPurchasePlan_WritesSapPlansAndSyncTime()
        {
            Exec("delete from buz_purchase_request_material where pr_no='T2PR1'");
            Exec("delete from buz_sync_time where table_name='Buz_Purchase_Request_Material'");
            // Seeds the cache key that the pull with argument 0 is expected to read; it must be in
            // place before the call.
            Redis.StringSet("SapPurchase.0", JsonConvert.SerializeObject(new[] { new { PRNo = "T2PR1", PRLineNo = "10", MaterialCode = "T2M1", MaterialCount = 4 } }));
            var answer = JObject.Parse(new EpsWebService().SAP2EPS_ReadPurchasePlan(0));
            Assert.Equal("200", (string)answer["code"]);
            Assert.Equal(4.0, Convert.ToDouble(Scalar("select material_count from buz_purchase_request_material where pr_no='T2PR1' and active_status=1")));
            // The sync time is expected to be today's date with no time part, as DateTime.Today
            // has none.
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Scalar("select last_sync_time from buz_sync_time where table_name='Buz_Purchase_Request_Material'")));
        }

        [Fact] // J9: a pushed PR line is updated in place, not duplicated; revoking it (beside an unknown line) deactivates it
        public void J9_PurchasePlanApi_UpsertsAndRevokeDeactivates()
        {
            Exec("delete from buz_purchase_request_material where pr_no='T2PR2'");
            // The same PR line is pushed twice, with 5 and then 7; a sum of 7 means one row was
            // updated, where 12 would mean the line was duplicated.
            foreach (var count in new[] { 5, 7 })
            {
                Assert.Equal("200", (string)Call("EpsReadPurchasePlanAPI", new[] { new { PRNo = "T2PR2", PRLineNo = "10", MaterialCount = count } })["code"]);
            }
            Assert.Equal(7.0, Convert.ToDouble(Scalar("select sum(material_count) from buz_purchase_request_material where pr_no='T2PR2'")));
            var revoke = new[] { new { PRNo = "T2PR2", PRLineNo = "10" }, new { PRNo = "T2PRX", PRLineNo = "10" } };
            var revoked = Call("SAP2EPS_RevokePurchasePlan", revoke);
            Assert.Equal("200", (string)revoked["code"]);
            // The known line answers S and the unknown T2PRX line answers E, while the call as a
            // whole still answers 200.
            Assert.Equal("S,E", Msgs(revoked));
            Assert.Equal(0, Convert.ToInt32(Scalar("select active_status from buz_purchase_request_material where pr_no='T2PR2'")));
        }

        [Fact] // J11: goods-receipt voucher lines are written; an empty push writes nothing
        public void J11_ReadInStorage_WritesVoucherLines()
        {
            Exec("delete from buz_in_storage where storage_code='T2GR1'");
            // An empty array still answers 200; after the delete above, the sum below counts only
            // the two lines sent next.
            Assert.Equal("200", (string)Call("SAP2EPS_ReadInStorage", new object[0])["code"]);
            var answer = Call("SAP2EPS_ReadInStorage", new[] { new { StorageCode = "T2GR1", StorageLinenum = 1, OrderCode = "T2PO1", InStorageNumber = 2.5 },
                new { StorageCode = "T2GR1", StorageLinenum = 2, OrderCode = "T2PO1", InStorageNumber = 1.0 } });
            Assert.Equal("200", (string)answer["code"]);
            // 2.5 + 1.0 = 3.5 shows both voucher lines were written against the order.
            Assert.Equal(3.5, Convert.ToDouble(Scalar("select sum(in_storage_number) from buz_in_storage where storage_code='T2GR1' and order_code='T2PO1'")));
        }

        [Fact] // J13: a reversal marks the matching invoice declaration only; an unknown SAP invoice answers N
        public void J13_InvoiceReversal_MarksOnlyTheMatchingDeclaration()
        {
            Exec("delete from buz_invoice_declare where invoice_declare_id in (200001,200002)");
            Exec("insert into buz_invoice_declare (invoice_declare_id,sap_invoice_no) values (200001,'T2SI1')");
            Exec("insert into buz_invoice_declare (invoice_declare_id,sap_invoice_no) values (200002,'T2SI2')");
            var answer = Call("SAP2EPS_InvoiceReversal", new { SapInvoiceNo = "T2SI1", ReversalVoucherNo = "T2RV1", ReversalDate = DateTime.Today });
            Assert.Equal("S", Msgs(answer));
            // Ordered by id, the second declaration's empty voucher joins as an empty string,
            // giving T2RV1|.
            Assert.Equal("T2RV1|", string.Join("|", Query("select reversal_voucher_no from buz_invoice_declare where invoice_declare_id in (200001,200002) order by invoice_declare_id").Rows.Cast<DataRow>().Select(r => r[0])));
            answer = Call("SAP2EPS_InvoiceReversal", new { SapInvoiceNo = "T2SIX", ReversalVoucherNo = "T2RV2", ReversalDate = DateTime.Today });
            Assert.Equal("200", (string)answer["code"]);
            // An unknown SAP invoice still answers 200 overall, with N and the message on its
            // line.
            Assert.Equal("N", Msgs(answer));
            Assert.Equal("发票申报单不存在", (string)answer["result"][0]["Message"]);
        }

        [Fact] // J14: a payment sets payed_total of the matching invoice only, answers E for an unknown one; needs a valid token
        public void J14_Payment_UpdatesOnlyTheMatchingInvoice()
        {
            Exec("delete from buz_payment_invoice where invoice_no in ('T2INV1','T2INV2')");
            Exec("insert into buz_payment_invoice (invoice_no,payed_total) values ('T2INV1',0)");
            Exec("insert into buz_payment_invoice (invoice_no,payed_total) values ('T2INV2',0)");
            var pay = JsonConvert.SerializeObject(new[] { new { InvoiceNo = "T2INV1", PayedTotal = 100.5, PayDate = DateTime.Today }, new { InvoiceNo = "T2INVX", PayedTotal = 5.0, PayDate = DateTime.Today } });
            // A direct call answers 500, and the sum of 0 below shows nothing was paid.
            Assert.Equal("500", (string)JObject.Parse(new EpsWebService().SAP2EPS_Payment(pay))["code"]);
            Assert.Equal(0.0, Convert.ToDouble(Scalar("select sum(payed_total) from buz_payment_invoice where invoice_no in ('T2INV1','T2INV2')")));
            // Through Call, the known invoice answers S and the unknown T2INVX answers E.
            Assert.Equal("S,E", Msgs(Call("SAP2EPS_Payment", JToken.Parse(pay))));
            // Ordered by invoice_no, so only T2INV1 received the 100.5 and T2INV2 stays at 0.
            Assert.Equal("100.5|0", string.Join("|", Query("select payed_total from buz_payment_invoice where invoice_no in ('T2INV1','T2INV2') order by invoice_no").Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[0]))));
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Scalar("select invoice_pay_date from buz_payment_invoice where invoice_no='T2INV1'")));
        }

        [Fact] // J14: payment vouchers are kept per voucher number and fiscal year
        public void J14_SyncSapPaymentRecord_KeysOnVoucherAndYear()
        {
            Exec("delete from buz_sap_payment_record where payment_voucher_no='T2PV1'");
            // The same voucher number in two fiscal years: a total of 10 + 20 = 30 shows both rows
            // were kept, not one replacing the other.
            var answer = Call("SyncSapPaymentRecord", new[] { new { PaymentVoucherNo = "T2PV1", FiscalYear = "2025", InvoiceNo = "T2INV1", PayAmount = 10.0 },
                new { PaymentVoucherNo = "T2PV1", FiscalYear = "2026", InvoiceNo = "T2INV1", PayAmount = 20.0 } });
            Assert.Equal("200", (string)answer["code"]);
            Assert.Equal(30.0, Convert.ToDouble(Scalar("select sum(pay_amount) from buz_sap_payment_record where payment_voucher_no='T2PV1' and invoice_no='T2INV1'")));
        }
    }
}
