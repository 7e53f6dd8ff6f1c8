/*
 * Integration tests for the SAP exchange: pull jobs read a JSON list seeded into Redis and write
 * EPS tables, and push methods are called through the signed service and answer JSON with a code.
 * Each test first deletes its T1 rows, then seeds inputs, invokes the EpsWebService method and
 * checks the database. The helpers share state with the service under test. Seed writes the Redis
 * key a pull reads. SyncTimeDaysAgo and SyncTime set and read the Base_Material row in
 * buz_sync_time that drives the day-by-day catch-up.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Eps.Interface.Domain.SapDTO;
using Eps.WebService.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WonderFramework.Common.Utility;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>
    /// J1–J7: SAP master data pulled through SapDebugService (Redis "Sap*.0" outside a signed-in request) into the EPS
    /// tables, and the pushes to SAP. Rows keyed with prefix T1, ids 100000–199999.
    /// </summary>
    public class SapSyncTests : TestBase
    {

        /// <summary>
        /// Stores the list under key plus ".0". A string argument is stored as it is, so a test can
        /// plant malformed JSON; anything else is serialized with Json.NET first.
        /// </summary>
        static void Seed(string key, object list)
        {
            Redis.StringSet(key + ".0", list as string ?? JsonConvert.SerializeObject(list));
        }

        /// <summary>
        /// Builds the push payload as a JSON array holding one material, always with unit "EA",
        /// which J1 later reads back from material_units_name.
        /// </summary>
        static string Material(string code, string name)
        {
            return JsonConvert.SerializeObject(new[] { new SapMaterialDTO { MaterialCode = code, MaterialName = name, MaterialUnits = "EA" } });
        }

        /// <summary>
        /// Replaces the Base_Material sync row, id 100001, with a date the given number of days
        /// before today. A later pull then starts from that date; with 3 it catches up three days.
        /// </summary>
        static void SyncTimeDaysAgo(int days)
        {
            Exec("delete from buz_sync_time where table_name='Base_Material'");
            Exec("insert into buz_sync_time (sync_time_id,table_name,last_sync_time) values (100001,'Base_Material','" + DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd") + "')");
        }

        /// <summary>
        /// Reads the sync date back so a test can see whether a pull moved it to today or left it
        /// where it was.
        /// </summary>
        static DateTime SyncTime()
        {
            return Convert.ToDateTime(Scalar("select last_sync_time from buz_sync_time where table_name='Base_Material'"));
        }

        // J1 (push): a second call updates the material in place; the call is recorded (REC row + payload file)
        [Fact]
        public void J1_EpsMaterialAPI_UpsertsMaterial_AndRecordsTheCall()
        {
            Exec("delete from base_material where material_code='T1M1'");
            // The first call inserts T1M1 under the old name. The second call, with a new name,
            // must change that same row, which is why the row count is checked as well as the
            // name.
            JObject r = JObject.Parse(Service("EpsMaterialAPI").EpsMaterialAPI(Material("T1M1", "T1旧名")));
            Assert.Equal("200", (string)r["code"]);
            Service("EpsMaterialAPI").EpsMaterialAPI(Material("T1M1", "T1新名"));

            var rows = Query("select material_name,material_units_name from base_material where material_code='T1M1'").Rows;
            Assert.Single(rows);
            Assert.Equal("T1新名", rows[0][0]);
            Assert.Equal("EA", rows[0][1]);

            // The call record sits in a table named with the current year as a suffix, on the stat
            // connection. Ordering by id descending picks the most recent EpsMaterialAPI call, so
            // this test's second push is the one checked.
            var rec = Query("select excute_result,log_file_path from BUZ_SERVICE_SYNC_RECORD_" + DateTime.Now.Year
                + " where method_name='EpsMaterialAPI' order by service_sync_record_id desc", OraHelper.StatConnString).Rows[0];
            Assert.Equal("执行成功", rec[0]);
            // log_file_path is relative and is joined onto the LogPath app setting. The saved
            // payload must hold the second call's name.
            Assert.Contains("T1新名", File.ReadAllText(ConfigurationManager.AppSettings["LogPath"] + rec[1]));
        }

        // J1 (pull): from the last sync time in buz_sync_time, day by day up to today; each day writes the same material once
        [Fact]
        public void J1_SyncSapMaterial_CatchesUpDayByDayToToday_WithoutDuplicates()
        {
            Exec("delete from base_material where material_code='T1M2'");
            // Three days back means several daily fetches, and each returns the same seeded T1M2.
            // The count of 1 below shows that repeats update the row rather than add rows.
            SyncTimeDaysAgo(3);
            Seed("SapMaterial", new List<SapMaterialDTO> { new SapMaterialDTO { MaterialCode = "T1M2", MaterialName = "T1物料" } });

            Assert.Equal("200", (string)JObject.Parse(new EpsWebService().SyncSapMaterial(0))["code"]);
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from base_material where material_code='T1M2'")));
            Assert.Equal(DateTime.Today, SyncTime());
        }

        // J1 (pull): a failed fetch is thrown to the scheduler and leaves the sync time where it was
        [Fact]
        public void J1_SyncSapMaterial_BadSapData_ThrowsAndKeepsSyncTime()
        {
            SyncTimeDaysAgo(1);
            // Stored raw through the string branch of Seed, so the pull's JSON parse fails.
            Seed("SapMaterial", "{not json");
            Assert.ThrowsAny<Exception>(() => new EpsWebService().SyncSapMaterial(0));
            // The sync date must still be yesterday. A failed fetch may not move the catch-up
            // point, or the missed day would be skipped on the next run.
            Assert.Equal(DateTime.Today.AddDays(-1), SyncTime());
        }

        // J2
        [Fact]
        public void J2_SyncCurrencyRateInfo_WritesRates()
        {
            Exec("delete from base_currency_rate where from_currency='T1X'");
            // 7.125 is 57/8 and exact in binary, so the exact double comparison after the database
            // round trip is meaningful.
            Seed("SapCurrencyRate", new List<SapCurrencyRate> { new SapCurrencyRate { FromCurrency = "T1X", ToCurrency = "CNY", ExchangeRate = 7.125, ValidDate = DateTime.Today } });
            new EpsWebService().SyncCurrencyRateInfo(0);
            var rows = Query("select exchange_rate,valid_date from base_currency_rate where from_currency='T1X' and to_currency='CNY'").Rows;
            Assert.Single(rows);
            Assert.Equal(7.125, Convert.ToDouble(rows[0][0]));
            Assert.Equal(DateTime.Today, Convert.ToDateTime(rows[0][1]));
        }

        // J3
        [Fact]
        public void J3_SyncDictionaryInfo_WritesDictionary()
        {
            Exec("delete from base_sap_dictionary where dict_type='T1TYPE'");
            Seed("SapDictionary", new List<SapDictionary> { new SapDictionary { DictType = "T1TYPE", DictCode = "01", DictName = "T1名称", DictValue = "V" } });
            new EpsWebService().SyncDictionaryInfo();
            var rows = Query("select dict_name,dict_value from base_sap_dictionary where dict_type='T1TYPE' and dict_code='01'").Rows;
            Assert.Single(rows);
            Assert.Equal("T1名称", rows[0][0]);
        }

        // J4: create, extend, freeze/unfreeze
        [Fact]
        public void J4_SupplierToSap_CreateExtendStatus()
        {
            JObject r = JObject.Parse(Service("SyncSAPSupplier").SyncSAPSupplier("{\"SupplierCode\":\"T1S1\"}"));
            Assert.Equal("200", (string)r["code"]);
            r = JObject.Parse(Service("EpsToSAP_SupExtend").EpsToSAP_SupExtend("{\"SupplierCode\":\"T1S1\"}"));
            Assert.Equal("200", (string)r["code"]);
            r = JObject.Parse(Service("EpsSupplierStatusToSap").EpsSupplierStatusToSap("[{\"DetailId\":100001},{\"DetailId\":100002}]"));
            Assert.Equal("200", (string)r["code"]);
            // The result echoes the DetailIds sent, in order, which is how the caller learns what
            // was accepted.
            Assert.Equal(new[] { 100001, 100002 }, r["result"].ToObject<int[]>());
        }

        // J5: the ids SAP took are answered
        [Fact]
        public void J5_EpsAwardPriceToSap_AnswersAcceptedIds()
        {
            JObject r = JObject.Parse(Service("EpsAwardPriceToSap").EpsAwardPriceToSap("[{\"SapPriceAdjustDetailId\":100003}]"));
            Assert.Equal("200", (string)r["code"]);
            Assert.Equal(new[] { 100003 }, r["result"].ToObject<int[]>());
        }

        // J6: PO create/modify, then accept/refuse
        [Fact]
        public void J6_PurchaseOrderToSap_AndAcceptOrRefuse()
        {
            var po = new SapOrderDTO { OrderCode = "T1PO1", OrderLines = new List<OrderLine> { new OrderLine { OrderLineNo = 10, MaterialCode = "T1M1", OrderNumber = 2 } } };
            Assert.Equal("200", (string)JObject.Parse(Service("EpsToSAP_PO").EpsToSAP_PO(JsonConvert.SerializeObject(po)))["code"]);
            // The accept/refuse call takes an empty JSON object and is judged by its message
            // rather than its code.
            JObject r = JObject.Parse(Service("EPS2SAP_AcceptOrRefusePurchaseOrder").EPS2SAP_AcceptOrRefusePurchaseOrder("{}"));
            Assert.Equal("执行成功", (string)r["message"]);
        }

        // J7: order lines pushed into buz_sap_order
        [Fact]
        public void J7_SyncSapOrderInfo_WritesOrderLines()
        {
            Exec("delete from buz_sap_order where order_code='T1O1'");
            // Two lines with order_number equal to their line numbers, 10 and 20. The sum checked
            // below is 30 only if both lines were written.
            var lines = new[] { 10, 20 }.Select(n => new GetSapOrderDTO { OrderCode = "T1O1", OrderLineNo = n, MaterialCode = "T1M1", OrderNumber = n, Price = 1.5, DeliveryDate = DateTime.Today, OrderDate = DateTime.Today });
            JObject r = JObject.Parse(Service("SyncSapOrderInfo").SyncSapOrderInfo(JsonConvert.SerializeObject(lines)));
            Assert.Equal("200", (string)r["code"]);
            Assert.Equal(30, Convert.ToInt32(Scalar("select sum(order_number) from buz_sap_order where order_code='T1O1'")));
        }

        // Token rule: no header, no write
        [Fact]
        public void SyncSapOrderInfo_WithoutToken_IsRefusedAndWritesNothing()
        {
            Exec("delete from buz_sap_order where order_code='T1O2'");
            // Called on a bare EpsWebService instead of through Service(...), so the signature
            // check fails. The test checks that it refuses before writing anything.
            JObject r = JObject.Parse(new EpsWebService().SyncSapOrderInfo("[{\"OrderCode\":\"T1O2\",\"OrderLineNo\":10}]"));
            Assert.Equal("500", (string)r["code"]);
            Assert.Equal("Eps.WebService站点签名验证失败", (string)r["message"]);
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from buz_sap_order where order_code='T1O2'")));
        }

        // Empty or malformed json: answered as code 500 with the error, not thrown
        [Theory]
        [InlineData("EpsMaterialAPI", "")]
        [InlineData("SyncSapOrderInfo", "[{")]
        [InlineData("EpsToSAP_PO", "x")]
        public void BadJson_AnswersCode500(string method, string json)
        {
            // Reflection lets one theory drive several methods. Each named method must be a single
            // public EpsWebService method taking one string, or GetMethod or Invoke throws instead
            // of the test reaching its assertions.
            JObject r = JObject.Parse((string)typeof(EpsWebService).GetMethod(method).Invoke(Service(method), new object[] { json }));
            Assert.Equal("500", (string)r["code"]);
            Assert.False(string.IsNullOrEmpty((string)r["message"]));
        }
    }
}
