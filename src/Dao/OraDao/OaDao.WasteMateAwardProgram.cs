/*
 * Builds the audit data for one waste-material award program as a dynamic object. It runs four
 * parameterized Oracle queries, all keyed by the same program id: a header row, a per-supplier
 * quote summary, the bid items, and the per-supplier quotes for every bid item. The per-item
 * supplier quotes are fetched once and filtered in memory for each bid item. They are then
 * flattened into eight numbered supplier slots. The OA user name from the header row is handed
 * back through the ref parameter.
 */
using System.Data;
using System.Text;
using System.Linq;
using Eps.WebService.Helper;
using System.Data.OracleClient;
using System.Collections.Generic;
using WonderFramework.Common;
namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// If the id matches no header row, every header property stays unset and oaUserName keeps
        /// whatever value the caller passed in. SupAwardList and BidQuoteList are still assigned,
        /// possibly as empty lists.
        /// </summary>
        protected override object GetWasteMateAwardProgramAuditObj(int wasteMateAwardProgramId, ref string oaUserName)
        {
            dynamic awardObj = new DynamicModel();

            // The project's organization_id holds a comma-separated list of ids, so the subquery
            // wraps both sides in commas before matching. For example ",3,12," matches ids 3 and
            // 12 but not 1 or 2, and the matched names are joined with commas in id order.
            // min_quote_price is the lowest exchange_price_sum among this program's supplier
            // quotes. The tactic, quote-type and tax codes are turned into text labels, and a code
            // outside the listed values yields null. The saving rate is saving/budget×100 rounded
            // to two places: saving 150 on budget 1000 gives "15.00%", and a budget of zero or
            // less gives "0%".
            DataTable baseAwardTable = OraHelper.ExecuteDataTable(@"select d.oa_user_name,e.employee_name,a.program_name,b.project_code,b.project_name,a.create_date,
(select listagg(to_char(organization_name),',')within group (order by organization_id) from base_organization o where (','||b.organization_id||',') like ('%,'||o.organization_id||',%'))
as organization_name,c.material_category_name,f.currency_name,
(select min(exchange_price_sum) from buz_waste_mate_a_pgm_s_qut qut where qut.waste_mate_award_program_id=a.waste_mate_award_program_id) min_quote_price,
case when b.Award_Tactics=1 then '总金额最低' when b.Award_Tactics=2 then '标段最低价' when b.Award_Tactics=3 then '标的最低价' when b.Award_Tactics=4 then '评标最高分' end Award_Tactics,
  a.budget_price_sum,a.award_price_sum,a.saving_price_sum,
  case when a.budget_price_sum>0 then to_char(round(a.saving_price_sum/a.budget_price_sum *100,2),'fm9999990.00')||'%' else '0%' end Saving_Rate,
    case when b.quote_type=0 then '出厂价' when b.quote_type=1 then '到厂价' end  quote_type,
      case when b.quote_is_tax=0 then '否' when b.quote_is_tax=1 then '是' end quote_is_tax,a.award_memo
 from buz_waste_mate_award_program a
left join buz_waste_mate_project b on a.waste_mate_project_id=b.waste_mate_project_id
left join base_material_Category c on b.material_category_id=c.material_category_id
left join base_user d on d.user_id=a.create_by
left join base_employee e on e.employee_id=a.create_by
left join base_currency f on f.currency_id=b.project_currency
where a.waste_mate_award_program_id=:WasteMateAwardProgramId", OraHelper.EPSConnString, new OracleParameter(":WasteMateAwardProgramId", wasteMateAwardProgramId));

            // Only the first returned row is read, and any further rows are ignored.
            if (baseAwardTable.Rows.Count > 0)
            {

                DataRow row = baseAwardTable.Rows[0];
                awardObj.ProjectCode = row.GetString("project_code");
                awardObj.ProjectName = row.GetString("project_name");
                awardObj.CreateBy = row.GetString("employee_name");
                awardObj.CreateDate = row.GetDateTime("create_date");
                awardObj.ProgramName = row.GetString("program_name");
                awardObj.OrganizationName = row.GetString("organization_name");
                awardObj.MaterialCategoryName = row.GetString("material_category_name");
                awardObj.CurrencyName = row.GetString("currency_name");
                // MinQuotePrice comes from the subquery, so it is the lowest supplier total and
                // not a column stored on the program.
                awardObj.MinQuotePrice = row.GetDouble("min_quote_price");
                awardObj.AwardTactics = row.GetString("award_tactics");
                awardObj.BudgetPriceSum = row.GetDouble("budget_price_sum");
                awardObj.AwardPriceSum = row.GetDouble("award_price_sum");
                awardObj.SavingPriceSum = row.GetDouble("saving_price_sum");
                awardObj.SavingRate = row.GetString("saving_rate");

                awardObj.QuoteType = row.GetString("quote_type");
                awardObj.QuoteIsTax = row.GetString("quote_is_tax");
                awardObj.AwardMemo = row.GetString("award_memo");

                // This is the one value written back to the caller, as the OA workflow user name
                // of the program's creator.
                oaUserName = row.GetString("oa_user_name");//oa流程用户名
            }


            // The supplier saving rate is measured against award plus saving, not against budget.
            // For example, award 850 with saving 150 gives 150/1000 = "15.00%", and an award sum
            // of zero or less gives "0%". Award_Price_Per is scaled by 100 before "%" is appended,
            // so 0.4 becomes "40%". Rows come back ordered by total_sort, so the list keeps that
            // ranking.
            DataTable suppAwardTable = OraHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,a.exchange_price_sum,total_sort,quote_state_desc,award_state_desc,award_price_sum,saving_price_sum,
  case when a.award_price_sum>0 then to_char(round(a.saving_price_sum/(a.award_price_sum+a.saving_price_sum)*100,2),'fm9999990.00')||'%' else '0%' end Saving_Rate,    Award_Price_Per*100||'%' Award_Price_Per
from buz_waste_mate_a_pgm_s_qut a
left join buz_waste_mate_pro_sup b on a.waste_mate_pro_sup_id=b.waste_mate_pro_sup_id
where a.waste_mate_award_program_id=:WasteMateAwardProgramId order by total_sort
", OraHelper.EPSConnString, new OracleParameter(":WasteMateAwardProgramId", wasteMateAwardProgramId));

            List<object> supAwardList = new List<object>();
            // Each row is copied into an anonymous object in query order. The two state
            // descriptions are passed through StringAnalysis before they are stored.
            suppAwardTable.AsEnumerable().ToList().ForEach(o1 =>
            {
                supAwardList.Add(

                new
                {
                    SupplierCode = o1.GetString("supplier_code"),
                    SupplierName = o1.GetString("supplier_name"),
                    ExchangePriceSum = o1.GetDouble("exchange_price_sum"),
                    TotalSort = o1.GetInt32("total_sort"),
                    QuoteStateDesc = StringAnalysis(o1.GetString("quote_state_desc")),
                    AwardStateDesc = StringAnalysis(o1.GetString("award_state_desc")),
                    AwardPriceSum = o1.GetDouble("award_price_sum"),
                    SavingPriceSum = o1.GetDouble("saving_price_sum"),
                    SavingRate = o1.GetString("saving_rate"),
                    AwardPricePer = o1.GetString("award_price_per")
                }
                );
            });

            awardObj.SupAwardList = supAwardList;

            // Bid items come back in display_order, which sets the order of BidQuoteList.
            // base_units is joined twice, once for the main unit and once for the sub unit. The
            // numeric budget_type code is mapped to a label, and any unlisted code becomes null.
            DataTable bidTable = OraHelper.ExecuteDataTable(@"select a.waste_mate_pro_bid_id,b.material_code,b.material_name,c.units_name as material_units_name,d.units_name as sub_material_units_name,
b.material_count,a.award_amount,b.delivery_date,
             case 
                when b.budget_type=0 then '上次采购价'
                when b.budget_type=1 then '本年度加权平均'
                when b.budget_type=2 then '上年度加权平均'
                when b.budget_type=3 then '近二年加权平均'
                when b.budget_type=4 then '近三年加权平均'
                when b.budget_type=5 then '历史最低价'
                when b.budget_type=6 then '计划采购价'  end budget_type,
a.budget_price_sum,a.award_price_sum
from buz_waste_mate_a_pgm_bid a
left join buz_waste_mate_pro_bid b on a.waste_mate_pro_bid_id=b.waste_mate_pro_bid_id
left join base_units c on c.units_id=b.material_units_id
left join base_units d on d.units_id=b.sub_material_units_id
where a.waste_mate_award_program_id=:WasteMateAwardProgramId order by b.display_order", OraHelper.EPSConnString, new OracleParameter(":WasteMateAwardProgramId", wasteMateAwardProgramId));

            var bidQuoteList = new List<object>();

            // The query loads the quotes for every bid item of the program at once, rather than
            // one query per item. exchange_price_sum is computed here as the quote price times
            // quote_count, for example 2.5 × 40 = 100. Rows are ordered by waste_mate_pro_sup_id.
            DataTable supBidTable = OraHelper.ExecuteDataTable(@"select a.waste_mate_pro_bid_id, b.supplier_name,a.EXCHANGE_QUOTE_PRICE,a.EXCHANGE_QUOTE_PRICE*a.quote_count exchange_price_sum
 from buz_waste_mate_a_pgm_s_bid a
left join buz_waste_mate_pro_sup b on a.waste_mate_pro_sup_id=b.waste_mate_pro_sup_id
where a.waste_mate_award_program_id=:WasteMateAwardProgramId order by a.waste_mate_pro_sup_id", OraHelper.EPSConnString, new OracleParameter(":WasteMateAwardProgramId", wasteMateAwardProgramId));

            bidTable.AsEnumerable().ToList().ForEach(x =>
            {
                // The bid id is read as an integer and placed directly into the DataTable filter
                // expression below.
                var bidId = x.GetInt32("waste_mate_pro_bid_id");
                // DataTable.Select filters the preloaded supplier rows in memory down to this bid
                // item. The position of each result in supBids decides which numbered supplier
                // slot it fills.
                var supBids = supBidTable.Select("waste_mate_pro_bid_id=" + bidId)
                            .AsEnumerable().Select(o1 => new
                            {
                                SupplierName = o1.GetString("supplier_name"),
                                ExchangeQuotePrice = o1.GetDouble("exchange_quote_price"),
                                ExchangePriceSum = o1.GetDouble("exchange_price_sum")
                            })
                                .ToList();
                // Each bid row has exactly eight supplier slots. Slot n takes the n-th matching
                // quote, or "" and 0 when there are fewer quotes. For example, three quotes fill
                // slots 1–3 and leave slots 4–8 empty, and a ninth or later quote is not included.
                // MaterialCount and AwardAmount are read as strings, unlike the price sums, which
                // are doubles.
                var newBid = new
                {
                    MaterialCode = x.GetString("material_code"),
                    MaterialName = x.GetString("material_name"),
                    MaterialUnitsName = x.GetString("material_units_name"),
                    SubMaterialUnitsName = x.GetString("sub_material_units_name"),
                    MaterialCount = x.GetString("material_count"),
                    AwardAmount = x.GetString("award_amount"),
                    DeliveryDate = x.GetDateTime("delivery_date"),
                    BudgetType = x.GetString("budget_type"),
                    BudgetPriceSum = x.GetDouble("budget_price_sum"),
                    AwardPriceSum = x.GetDouble("award_price_sum"),
                    Supplier1Name = supBids.Count > 0 ? supBids[0].SupplierName : "",
                    Supplier1ExchangeQuotePrice = supBids.Count > 0 ? supBids[0].ExchangeQuotePrice : 0,
                    Supplier1ExchangePriceSum = supBids.Count > 0 ? supBids[0].ExchangePriceSum : 0,

                    Supplier2Name = supBids.Count > 1 ? supBids[1].SupplierName : "",
                    Supplier2ExchangeQuotePrice = supBids.Count > 1 ? supBids[1].ExchangeQuotePrice : 0,
                    Supplier2ExchangePriceSum = supBids.Count > 1 ? supBids[1].ExchangePriceSum : 0,

                    Supplier3Name = supBids.Count > 2 ? supBids[2].SupplierName : "",
                    Supplier3ExchangeQuotePrice = supBids.Count > 2 ? supBids[2].ExchangeQuotePrice : 0,
                    Supplier3ExchangePriceSum = supBids.Count > 2 ? supBids[2].ExchangePriceSum : 0,

                    Supplier4Name = supBids.Count > 3 ? supBids[3].SupplierName : "",
                    Supplier4ExchangeQuotePrice = supBids.Count > 3 ? supBids[3].ExchangeQuotePrice : 0,
                    Supplier4ExchangePriceSum = supBids.Count > 3 ? supBids[3].ExchangePriceSum : 0,

                    Supplier5Name = supBids.Count > 4 ? supBids[4].SupplierName : "",
                    Supplier5ExchangeQuotePrice = supBids.Count > 4 ? supBids[4].ExchangeQuotePrice : 0,
                    Supplier5ExchangePriceSum = supBids.Count > 4 ? supBids[4].ExchangePriceSum : 0,

                    Supplier6Name = supBids.Count > 5 ? supBids[5].SupplierName : "",
                    Supplier6ExchangeQuotePrice = supBids.Count > 5 ? supBids[5].ExchangeQuotePrice : 0,
                    Supplier6ExchangePriceSum = supBids.Count > 5 ? supBids[5].ExchangePriceSum : 0,

                    Supplier7Name = supBids.Count > 6 ? supBids[6].SupplierName : "",
                    Supplier7ExchangeQuotePrice = supBids.Count > 6 ? supBids[6].ExchangeQuotePrice : 0,
                    Supplier7ExchangePriceSum = supBids.Count > 6 ? supBids[6].ExchangePriceSum : 0,

                    Supplier8Name = supBids.Count > 7 ? supBids[7].SupplierName : "",
                    Supplier8ExchangeQuotePrice = supBids.Count > 7 ? supBids[7].ExchangeQuotePrice : 0,
                    Supplier8ExchangePriceSum = supBids.Count > 7 ? supBids[7].ExchangePriceSum : 0,

                };
                // Rows are appended in bid-item display order.
                bidQuoteList.Add(newBid);

            });

            // BidQuoteList is always assigned, even when the program has no bid items.
            awardObj.BidQuoteList = bidQuoteList;

            // The caller receives a DynamicModel whose properties were set only when the related
            // query returned rows.
            return awardObj;
        }
    }
}
