/*
 * Seeds monthly report rows in the statistics database and project, contract and award rows in the
 * main database, then calls the dashboard JSON methods of EpsWebService by reflection and checks
 * the charted points. Call parses each method's string result into a JObject, and Point picks the
 * one result entry whose Categories matches. Supplier points carry a running total, so the
 * supplier test subtracts the previous point, or for the first point the registrations summed by
 * RegisteredBefore. The pricing test takes a before and an after snapshot and asserts only the
 * differences, so rows outside the 4000xx range do not affect it.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>J22 data big-screen. Report months yyyyMM 4000xx (the years 4000+ are this range's), ids 4000xx.</summary>
    public class DashboardTests : TestBase
    {
        /// <summary>
        /// Passed as the second argument to Exec and Scalar so those statements run against the
        /// statistics database instead of the default connection.
        /// </summary>
        static readonly string Stat = OraHelper.StatConnString;

        /// <summary>
        /// Finds the named public method on EpsWebService by reflection and invokes it with no
        /// arguments on the instance Service gives for that name; the method must return a JSON
        /// string, or the cast or the parse throws.
        /// </summary>
        static JObject Call(string method)
        {
            return JObject.Parse((string)typeof(EpsWebService).GetMethod(method).Invoke(Service(method), null));
        }

        static JToken Point(JObject r, string category)
        {
            // Single throws if no point or more than one point carries the category, so every
            // asserted category must appear exactly once in result.
            return r["result"].Single(p => (string)p["Categories"] == category);
        }

        [Fact]
        public void J22_ReportMonthsOfTheStatisticsDbAreCharted()
        {
            foreach (string t in new[] { "buz_supplier_report", "buz_contract_report", "buz_order_report" })
            {
                // Clears an earlier run's rows in the test month range of all three report tables,
                // so the one seeded month is the only one in that range.
                Exec("delete from " + t + " where report_date between 400000 and 499999", Stat);
            }
            Exec("insert into buz_supplier_report (report_date, register_num, qualified_num) values (400001, 7, 3)", Stat);
            Exec("insert into buz_contract_report (report_date, contract_num, total_price) values (400001, 5, 30000)", Stat);
            Exec("insert into buz_order_report (report_date, order_num, total_price) values (400001, 4, 25000)", Stat);

            JObject sup = Call("SupplierJson");
            Assert.Equal("200", (string)sup["code"]);
            var pts = sup["result"].ToList();
            // FindIndex gives -1 when no point has category 0001, and the indexing below then
            // throws.
            int i = pts.FindIndex(p => (string)p["Categories"] == "0001");
            // aAxisValue is cumulative, so the month's own 7 registrations are what remains after
            // subtracting the previous point, or, for the first point, everything registered up to
            // twelve months back.
            Assert.Equal(7, (int)pts[i]["aAxisValue"] - (i > 0 ? (int)pts[i - 1]["aAxisValue"] : RegisteredBefore()));
            // Contract and order points carry the month's count in AxisValue and the amount in
            // AxisValue2, both read as strings.
            Assert.Equal("5", (string)Point(Call("ContractJson"), "0001")["AxisValue"]);
            Assert.Equal("30000", (string)Point(Call("ContractJson"), "0001")["AxisValue2"]);
            Assert.Equal("4", (string)Point(Call("OrderJson"), "0001")["AxisValue"]);
        }

        static int RegisteredBefore()
        {
            // Sums register_num of every month up to the month twelve months before now, compared
            // as a yyyyMM number; a sum over no rows comes back as DBNull and counts as 0.
            object n = Scalar("select sum(register_num) from buz_supplier_report where report_date<=" + DateTime.Now.AddMonths(-12).ToString("yyyyMM"), Stat);
            return n == DBNull.Value ? 0 : Convert.ToInt32(n);
        }

        [Fact]
        public void J22_SupplierCountsStartFromTheMonthsBeforeTheLastYear()
        {
            Exec("delete from buz_supplier_report where report_year between 400000 and 499999", Stat);
            // Baseline of the first point's running total, taken before the seeded row exists.
            int before = (int)Call("SupplierJson")["result"].First()["aAxisValue"];
            // report_year is in the test range, so the cleanup can find the row, while report_date
            // is an early month; the assertion expects the row's 11 to be added to the first
            // point's starting total.
            Exec("insert into buz_supplier_report (report_year, report_date, register_num, qualified_num) values (400001, 200001, 11, 0)", Stat);
            try
            {
                Assert.Equal(before + 11, (int)Call("SupplierJson")["result"].First()["aAxisValue"]);
            }
            finally
            {
                // Removes the seeded row even when the assertion fails, so it does not raise the
                // baseline of later runs.
                Exec("delete from buz_supplier_report where report_year between 400000 and 499999", Stat);
            }
        }

        [Fact]
        public void J22_PricingCountsProjectsByStatusAndOnlyValidAssignedContracts()
        {
            // All three tables are cleared in the test id range before the baseline is taken, so a
            // failed earlier run cannot shift the before/after differences.
            Exec("delete from buz_all_pricing_project where pricing_project_id between 400000 and 400099");
            Exec("delete from buz_contract where contract_id between 400000 and 400099");
            Exec("delete from buz_award_result_book where project_id between 400000 and 400099");
            JObject before = Call("PricingJson");
            Exec("insert into buz_all_pricing_project (pricing_project_id, buz_status) values (400001, 1), (400002, 6), (400003, 110)");
            // only assigned (type 2) contracts from status 5 on, not terminated (24)
            Exec("insert into buz_contract (contract_id, contract_type, contract_status, contract_amount) values (400001, 2, 5, 200000000), (400002, 2, 24, 1e9), (400003, 2, 4, 1e9), (400004, 1, 9, 1e9)");
            Exec("insert into buz_award_result_book (project_id, final_exchange_price, award_count) values (400001, 10000000, 10)");
            JObject after = Call("PricingJson");
            // Each entry is category:expected increase; the three projects have statuses 1, 6 and
            // 110, and the expected deltas put all three into the first category and one into each
            // of the other three.
            foreach (var c in new[] { "全部:3", "进行中:1", "终止:1", "项目完成:1" })
            {
                string[] kv = c.Split(':');
                Assert.Equal(int.Parse(kv[1]), (int)Point(after, kv[0])["AxisValue"] - (int)Point(before, kv[0])["AxisValue"]);
            }
            // message holds comma-separated integers; only the first two are compared, as after
            // minus before.
            int[] b = ((string)before["message"]).Split(',').Select(int.Parse).ToArray(), a = ((string)after["message"]).Split(',').Select(int.Parse).ToArray();
            // The award of 10000000 and the single contract amount of 200000000 that passes the
            // filter are expected to raise the first two numbers by 10000 and 20000.
            Assert.Equal(new[] { 10000, 20000 }, new[] { a[0] - b[0], a[1] - b[1] });
        }
    }
}
