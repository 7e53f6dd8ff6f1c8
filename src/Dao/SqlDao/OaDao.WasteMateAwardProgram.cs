/*
 * Gathers everything needed to describe one waste-material award program for an audit submission
 * and returns it as a single dynamic object, also passing back the creator's OA user name through
 * the ref parameter. Four parameterized queries run against the EPS connection: a program header,
 * a per-supplier quote summary, the awarded bid lines, and a flat list of every supplier's quote
 * on those bids. The header and supplier summary become properties of theDoc directly. The last
 * two are merged in memory so each bid line carries up to eight suppliers' quotes side by side.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using Eps.WebService.Helper;
using WonderFramework.Common;
using System.Data;
using WonderFramework;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        

        /// <summary>
        /// Every query is keyed only by wasteMateAwardProgramId; oaUserName is overwritten only
        /// when the header row exists, otherwise the caller's value is left as passed in.
        /// </summary>
        protected override object GetWasteMateAwardProgramAuditObj(int wasteMateAwardProgramId, ref string oaUserName)
        {
            dynamic theDoc = new DynamicModel();

            // organization_name is built with STUFF over FOR XML PATH, concatenating the names of
            // all organizations whose id appears in the comma-separated b.organization_id;
            // wrapping both sides in commas stops id 1 matching inside "11,12", and STUFF strips
            // the leading comma. Saving_Rate is saving divided by budget, e.g. 150 of 1000 gives
            // '15.00%', with '0%' when the budget is not positive so the division never sees zero.
            // Codes outside the CASE branches yield null labels, and the left joins yield nulls
            // when related rows are missing.
            DataTable programTable = SQLServerHelper.ExecuteDataTable(@"select d.oa_user_name,e.employee_name,a.program_name,b.project_code,b.project_name,a.create_date,
( STUFF(( SELECT    ',' + organization_name
                          FROM       base_organization o where (','+b.organization_id+',') like ('%,'+cast(o.organization_id as nvarchar)+',%')
                         
                        FOR
                          XML PATH('')
                        ), 1, 1, '') ) 
as organization_name,c.material_category_name,f.currency_name,
(select min(exchange_price_sum) from buz_waste_mate_a_pgm_s_qut qut where qut.waste_mate_award_program_id=a.waste_mate_award_program_id) min_quote_price,
case when b.Award_Tactics=1 then '总金额最低' when b.Award_Tactics=2 then '标段最低价' when b.Award_Tactics=3 then '标的最低价' when b.Award_Tactics=4 then '评标最高分' end Award_Tactics,
  a.budget_price_sum,a.award_price_sum,a.saving_price_sum,
  case when a.budget_price_sum>0 then cast(cast(round(a.saving_price_sum/a.budget_price_sum *100,2) as decimal(18,2)) as varchar)+'%' else '0%' end Saving_Rate,
    case when b.quote_type=0 then '出厂价' when b.quote_type=1 then '到厂价' end  quote_type,
      case when b.quote_is_tax=0 then '否' when b.quote_is_tax=1 then '是' end quote_is_tax,a.award_memo
 from buz_waste_mate_award_program a
left join buz_waste_mate_project b on a.waste_mate_project_id=b.waste_mate_project_id
left join base_material_Category c on b.material_category_id=c.material_category_id
left join base_user d on d.user_id=a.create_by
left join base_employee e on e.employee_id=a.create_by
left join base_currency f on f.currency_id=b.project_currency
where a.waste_mate_award_program_id=@WasteMateAwardProgramId",
SQLServerHelper.EPSConnString,
new SqlParameter("@WasteMateAwardProgramId", wasteMateAwardProgramId)
);
            // Only the first row is read; with no matching program none of these header properties
            // are set on theDoc.
            if (programTable.Rows.Count > 0)
            {
                var dr = programTable.Rows[0];
                theDoc.ProjectCode = dr.GetString("project_code");
                theDoc.ProjectName = dr.GetString("project_name");
                theDoc.CreateBy = dr.GetString("employee_name");
                theDoc.CreateDate = dr.GetDateTime("create_date");
                theDoc.ProgramName = dr.GetString("program_name");
                theDoc.OrganizationName = dr.GetString("organization_name");
                theDoc.MaterialCategoryName = dr.GetString("material_category_name");
                theDoc.CurrencyName = dr.GetString("currency_name");
                // min_quote_price is the smallest exchange_price_sum among this program's supplier
                // quotes, so it is null when the program has no quotes yet.
                theDoc.MinQuotePrice = dr.GetDouble("min_quote_price");
                theDoc.AwardTactics = dr.GetString("award_tactics");
                theDoc.BudgetPriceSum = dr.GetDouble("budget_price_sum");
                theDoc.AwardPriceSum = dr.GetDouble("award_price_sum");
                theDoc.SavingPriceSum = dr.GetDouble("saving_price_sum");
                theDoc.SavingRate = dr.GetString("saving_rate");
                theDoc.QuoteType = dr.GetString("quote_type");
                theDoc.QuoteIsTax = dr.GetString("quote_is_tax");
                theDoc.AwardMemo = dr.GetString("award_memo");
                // The OA user name comes from base_user matched on create_by and is handed back
                // through the ref parameter, not stored on theDoc.
                oaUserName = dr.GetString("oa_user_name");
            }
            // Supplier rows are ordered by total_sort. Here the saving rate divides by award plus
            // saving, the amount before savings, e.g. award 850 and saving 150 give 150/1000 =
            // '15.00%', and only award_price_sum > 0 is checked. Award_Price_Per is multiplied by
            // 100 and suffixed with '%' without rounding.
            DataTable supQuoteTable = SQLServerHelper.ExecuteDataTable(
@"select b.supplier_code,b.supplier_name,a.exchange_price_sum,total_sort,quote_state_desc,award_state_desc,award_price_sum,saving_price_sum,
  case when a.award_price_sum>0 then cast(cast(round(a.saving_price_sum/(a.award_price_sum+a.saving_price_sum)*100,2) as decimal(18,2)) as varchar)+'%' else '0%' end Saving_Rate,    cast(Award_Price_Per*100 as varchar)+'%' Award_Price_Per
from buz_waste_mate_a_pgm_s_qut a
left join buz_waste_mate_pro_sup b on a.waste_mate_pro_sup_id=b.waste_mate_pro_sup_id
where a.waste_mate_award_program_id=@WasteMateAwardProgramId order by total_sort
",
SQLServerHelper.EPSConnString,
new SqlParameter("@WasteMateAwardProgramId", wasteMateAwardProgramId)
);
            // Declared dynamic so the Add calls with anonymous objects bind at runtime.
            dynamic supAwardList = new List<dynamic>();
            supQuoteTable.AsEnumerable().ToList().ForEach(o1 =>
            {
                // Both state descriptions pass through StringAnalysis before being stored; every
                // other column is copied as read.
                supAwardList.Add(new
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
                });
            });
            // Assigned even when the query returns no rows, so SupAwardList is always present,
            // possibly empty.
            theDoc.SupAwardList = supAwardList;

            // Bid lines follow display_order, and budget_type codes 0 to 6 become text labels; any
            // other code gives null.
            var bidTable = SQLServerHelper.ExecuteDataTable(
@"select a.waste_mate_pro_bid_id,b.material_code,b.material_name,c.units_name as material_units_name,d.units_name as sub_material_units_name,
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
where a.waste_mate_award_program_id=@WasteMateAwardProgramId order by b.display_order",
SQLServerHelper.EPSConnString,
new SqlParameter("@WasteMateAwardProgramId", wasteMateAwardProgramId)
);
            dynamic bidQuoteList = new List<dynamic>();
            // Loads all suppliers' per-bid quotes for the program at once, sorted by supplier id
            // so supplier slots line up consistently; exchange_price_sum is computed as quote
            // price times quote_count.
            var supBidTable = SQLServerHelper.ExecuteDataTable(
@"select a.waste_mate_pro_bid_id, b.supplier_name,a.EXCHANGE_QUOTE_PRICE,a.EXCHANGE_QUOTE_PRICE*a.quote_count exchange_price_sum
 from buz_waste_mate_a_pgm_s_bid a
left join buz_waste_mate_pro_sup b on a.waste_mate_pro_sup_id=b.waste_mate_pro_sup_id
where a.waste_mate_award_program_id=@WasteMateAwardProgramId order by a.waste_mate_pro_sup_id",
SQLServerHelper.EPSConnString,
new SqlParameter("@WasteMateAwardProgramId", wasteMateAwardProgramId));
            bidTable.AsEnumerable().ToList().ForEach(x =>
            {
                var wasteMateProBidId = x.GetInt32("waste_mate_pro_bid_id");
                // Filters the preloaded table in memory instead of querying per bid line; the id
                // is an int, so the filter string is always a plain number comparison.
                var supList = supBidTable.Select("waste_mate_pro_bid_id=" + wasteMateProBidId).AsEnumerable()
                        .Select(o1 => new
                        {
                            SupplierName = o1.GetString("supplier_name"),
                            ExchangeQuotePrice = o1.GetDouble("exchange_quote_price"),
                            ExchangePriceSum = o1.GetDouble("exchange_price_sum")
                        }).ToList();
                // Flattens the supplier list into eight fixed slots, filling slot n only when at
                // least n suppliers quoted; empty slots get "" and 0, and suppliers past the
                // eighth are dropped. With three suppliers, slots 1 to 3 are filled and 4 to 8
                // stay blank.
                var bidQuote = new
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
                    Supplier1Name = supList.Count > 0 ? supList[0].SupplierName : "",
                    Supplier1ExchangeQuotePrice = supList.Count > 0 ? supList[0].ExchangeQuotePrice : 0,
                    Supplier1ExchangePriceSum = supList.Count > 0 ? supList[0].ExchangePriceSum : 0,
                    Supplier2Name = supList.Count > 1 ? supList[1].SupplierName : "",
                    Supplier2ExchangeQuotePrice = supList.Count > 1 ? supList[1].ExchangeQuotePrice : 0,
                    Supplier2ExchangePriceSum = supList.Count > 1 ? supList[1].ExchangePriceSum : 0,
                    Supplier3Name = supList.Count > 2 ? supList[2].SupplierName : "",
                    Supplier3ExchangeQuotePrice = supList.Count > 2 ? supList[2].ExchangeQuotePrice : 0,
                    Supplier3ExchangePriceSum = supList.Count > 2 ? supList[2].ExchangePriceSum : 0,
                    Supplier4Name = supList.Count > 3 ? supList[3].SupplierName : "",
                    Supplier4ExchangeQuotePrice = supList.Count > 3 ? supList[3].ExchangeQuotePrice : 0,
                    Supplier4ExchangePriceSum = supList.Count > 3 ? supList[3].ExchangePriceSum : 0,
                    Supplier5Name = supList.Count > 4 ? supList[4].SupplierName : "",
                    Supplier5ExchangeQuotePrice = supList.Count > 4 ? supList[4].ExchangeQuotePrice : 0,
                    Supplier5ExchangePriceSum = supList.Count > 4 ? supList[4].ExchangePriceSum : 0,
                    Supplier6Name = supList.Count > 5 ? supList[5].SupplierName : "",
                    Supplier6ExchangeQuotePrice = supList.Count > 5 ? supList[5].ExchangeQuotePrice : 0,
                    Supplier6ExchangePriceSum = supList.Count > 5 ? supList[5].ExchangePriceSum : 0,
                    Supplier7Name = supList.Count > 6 ? supList[6].SupplierName : "",
                    Supplier7ExchangeQuotePrice = supList.Count > 6 ? supList[6].ExchangeQuotePrice : 0,
                    Supplier7ExchangePriceSum = supList.Count > 6 ? supList[6].ExchangePriceSum : 0,
                    Supplier8Name = supList.Count > 7 ? supList[7].SupplierName : "",
                    Supplier8ExchangeQuotePrice = supList.Count > 7 ? supList[7].ExchangeQuotePrice : 0,
                    Supplier8ExchangePriceSum = supList.Count > 7 ? supList[7].ExchangePriceSum : 0,
                };
                bidQuoteList.Add(bidQuote);
            });
            // Like SupAwardList, this is set even when there are no bid lines.
            theDoc.BidQuoteList = bidQuoteList;
            // Returned as object; callers read the properties added above through dynamic access.
            return theDoc;
        }

    }
}
