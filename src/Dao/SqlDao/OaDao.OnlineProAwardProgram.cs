/*
 * Assembles the data for auditing one online award program from four SQL queries, all filtered by
 * the same award program id on the EPS connection. The first query fills header properties on a
 * dynamic model and passes the OA user name back through the ref parameter. The second builds the
 * list of supplier totals. The last two are joined in memory to build one row per bid, with the
 * suppliers' quotes spread into fixed columns. The queries do not depend on each other, so their
 * order only affects the order of the model's properties.
 */
using System.Collections.Generic;
using Eps.WebService.Helper;
using WonderFramework.Common;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {

        /// <summary>
        /// If no header row is found, oaUserName keeps the caller's value and the header properties
        /// are never set, but SupAwardList and BidQuoteList are still attached, possibly empty.
        /// </summary>
        protected override dynamic GetOnlineProAwardProgramAuditObj(int awardProgramId, ref string oaUserName)
        {
            dynamic awardProgram = new DynamicModel();
            // b.organization_id holds a comma-separated id list. Wrapping both sides in commas
            // makes "3,12" match id 12 but not id 1, and STUFF with FOR XML PATH joins the matched
            // names and drops the leading comma. Saving_Rate is saving divided by budget, rounded
            // to two places: budget 200 and saving 25 give "12.50%". A budget of zero or less
            // yields "0%" and avoids dividing by zero.
            var programTable = SQLServerHelper.ExecuteDataTable(@"select d.oa_user_name,e.employee_name,a.program_name,b.project_code,b.project_name,a.create_date,
( STUFF(( SELECT    ',' + organization_name
                          FROM       base_organization o where (','+b.organization_id+',') like ('%,'+cast(o.organization_id as nvarchar)+',%')
                         
                        FOR
                          XML PATH('')
                        ), 1, 1, '') ) 
as organization_name,c.material_category_name,f.currency_name,
(select min(exchange_price_sum) from buz_online_pro_a_pgm_s_qut qut where qut.online_pro_award_program_id=a.online_pro_award_program_id) min_quote_price,
case when b.Award_Tactics=1 then '总金额最低' when b.Award_Tactics=2 then '标段最低价' when b.Award_Tactics=3 then '标的最低价' when b.Award_Tactics=4 then '评标最高分' end Award_Tactics,
  a.budget_price_sum,a.award_price_sum,a.saving_price_sum,
  case when a.budget_price_sum>0 then cast(cast(round(a.saving_price_sum/a.budget_price_sum *100,2) as decimal(18,2)) as varchar)+'%' else '0%' end Saving_Rate,
    case when b.quote_type=0 then '出厂价' when b.quote_type=1 then '到厂价' end  quote_type,
      case when b.quote_is_tax=0 then '否' when b.quote_is_tax=1 then '是' end quote_is_tax,a.award_memo
 from buz_online_pro_award_program a
left join buz_online_pricing_project b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_material_Category c on b.material_category_id=c.material_category_id
left join base_user d on d.user_id=a.create_by
left join base_employee e on e.employee_id=a.create_by
left join base_currency f on f.currency_id=b.project_currency
where a.online_pro_award_program_id=@OnlineProAwardProgramId",SQLServerHelper.EPSConnString,new SqlParameter("@OnlineProAwardProgramId",awardProgramId) );
            // The filter is on the program's id, so only the first row is read.
            if (programTable.Rows.Count > 0)
            {
                var programRow = programTable.Rows[0];
                awardProgram.ProjectCode = programRow.GetString("project_code");
                awardProgram.ProjectName = programRow.GetString("project_name");
                awardProgram.CreateBy = programRow.GetString("employee_name");
                awardProgram.CreateDate = programRow.GetDateTime("create_date");
                awardProgram.ProgramName = programRow.GetString("program_name");
                awardProgram.OrganizationName = programRow.GetString("organization_name");
                awardProgram.MaterialCategoryName = programRow.GetString("material_category_name");
                awardProgram.CurrencyName = programRow.GetString("currency_name");
                awardProgram.MinQuotePrice = programRow.GetDouble("min_quote_price");
                // The SQL aliases are mixed case, such as Award_Tactics, but they are read in
                // lower case. This relies on DataTable column lookup falling back to a
                // case-insensitive match.
                awardProgram.AwardTactics = programRow.GetString("award_tactics");
                awardProgram.BudgetPriceSum = programRow.GetDouble("budget_price_sum");
                awardProgram.AwardPriceSum = programRow.GetDouble("award_price_sum");
                awardProgram.SavingPriceSum = programRow.GetDouble("saving_price_sum");
                awardProgram.SavingRate = programRow.GetString("saving_rate");
                awardProgram.QuoteType = programRow.GetString("quote_type");
                awardProgram.QuoteIsTax = programRow.GetString("quote_is_tax");
                awardProgram.AwardMemo = programRow.GetString("award_memo");
                // This is the only value returned through the ref parameter.
                oaUserName = programRow.GetString("oa_user_name");
            }

                                     
            // Unlike the header, a supplier's saving rate divides by award plus saving, the price
            // before saving: award 80 and saving 20 give "20.00%". An award of zero or less yields
            // "0%". Rows are sorted by total_sort, so the list follows that ranking.
            var supQuoteRows = SQLServerHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,a.exchange_price_sum,total_sort,quote_state_desc,award_state_desc,award_price_sum,saving_price_sum,
  case when a.award_price_sum>0 then cast(cast(round(a.saving_price_sum/(a.award_price_sum+a.saving_price_sum)*100,2) as decimal(18,2)) as varchar)+'%' else '0%' end Saving_Rate,    cast(Award_Price_Per*100 as varchar)+'%' Award_Price_Per
from buz_online_pro_a_pgm_s_qut a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
where a.online_pro_award_program_id=@OnlineProAwardProgramId order by total_sort
",SQLServerHelper.EPSConnString, new SqlParameter("@OnlineProAwardProgramId", awardProgramId)).AsEnumerable().ToList();
            List<object> supAwardList = new List<object>();
            
            // Each supplier row becomes one anonymous object. Both state descriptions go through
            // StringAnalysis before they are stored.
            supQuoteRows.ForEach(o1 =>
            {

                supAwardList.Add(new { SupplierCode = o1.GetString("supplier_code"), SupplierName = o1.GetString("supplier_name"), ExchangePriceSum = o1.GetDouble("exchange_price_sum"), TotalSort = o1.GetInt32("total_sort"), QuoteDesc = StringAnalysis(o1.GetString("quote_state_desc")), AwardState = StringAnalysis(o1.GetString("award_state_desc")), AwardPriceSum = o1.GetDouble("award_price_sum"), Save = o1.GetDouble("saving_price_sum"), SaveRate = o1.GetString("saving_rate"), AwardPer = o1.GetString("award_price_per") });
            });
            awardProgram.SupAwardList = supAwardList;

            // Bids come back in display_order. budget_source and budget_type codes are turned into
            // labels, and a code with no matching branch comes back as NULL.
            var bidRows = SQLServerHelper.ExecuteDataTable(@"select a.online_pri_pro_bid_id,b.material_code,b.material_name,c.units_name as material_units_name,d.units_name as sub_material_units_name,
b.material_count,a.award_amount,b.delivery_date,
 case when b.BUDGET_SOURCE=0 then '合同价格库'  when b.BUDGET_SOURCE=1 then '授标价格库' when b.BUDGET_SOURCE=2 then '手工录入' end budget_source,
             case 
                when b.budget_type=0 then '上次采购价'
                when b.budget_type=1 then '本年度加权平均'
                when b.budget_type=2 then '上年度加权平均'
                when b.budget_type=3 then '近二年加权平均'
                when b.budget_type=4 then '近三年加权平均'
                when b.budget_type=5 then '历史最低价'
                when b.budget_type=6 then '计划采购价'  end budget_type,
a.budget_price_sum,a.award_price_sum
from buz_online_pro_a_pgm_bid a
left join buz_online_pri_pro_bid b on a.online_pri_pro_bid_id=b.online_pri_pro_bid_id
left join base_units c on c.units_id=b.material_units_id
left join base_units d on d.units_id=b.sub_material_units_id
where a.online_pro_award_program_id=@OnlineProAwardProgramId order by b.display_order

", SQLServerHelper.EPSConnString, new SqlParameter("@OnlineProAwardProgramId", awardProgramId)).AsEnumerable().ToList();
            // One entry per bid row, in bid display order.
            List<object> bidQuoteList = new List<object>();
            // All supplier quotes for the program are loaded in one query and filtered per bid in
            // memory, rather than queried once per bid. exchange_price_sum is unit price times
            // quote_count. Sorting by supplier id keeps each bid's supplier slots in a stable
            // order.
            var onlineProAPgmSBidList = SQLServerHelper.ExecuteDataTable(@"select online_pri_pro_bid_id, b.supplier_name,a.EXCHANGE_QUOTE_PRICE,a.EXCHANGE_QUOTE_PRICE*a.quote_count exchange_price_sum
 from buz_online_pro_a_pgm_s_bid a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
where a.online_pro_award_program_id=@OnlineProAwardProgramId order by a.online_pri_pro_sup_id"
, SQLServerHelper.EPSConnString, new SqlParameter("@OnlineProAwardProgramId", awardProgramId));
            bidRows.ForEach(x =>
            {
                int bidId = x.GetInt32("online_pri_pro_bid_id");
                // DataTable.Select filters with an expression string. bidId is an int, so the
                // built filter needs no quoting. The rows keep the table's supplier-id order.
                var supList = onlineProAPgmSBidList.Select($"online_pri_pro_bid_id={bidId}").AsEnumerable().Select(o1 => new
                {
                    SupplierName=o1.GetString("supplier_name"),
                    ExchangeQuotePrice=o1.GetDouble("exchange_quote_price"),
                    ExchangePriceSum=o1.GetDouble("exchange_price_sum")
                }).ToList();
                // The suppliers are flattened into eight fixed slots. With three suppliers, Sup1
                // to Sup3 are filled and Sup4 to Sup8 get "" and 0. Any supplier past the eighth
                // is left out. MaterialCount and AwardAmount are read as strings, not numbers.
                var bidQuote=new {
                    MaterialCode=x.GetString("material_code"),
                    MaterialName = x.GetString("material_name"),                   
                    MaterialUnitsName = x.GetString("material_units_name"),
                    SubMaterialUnitsName = x.GetString("sub_material_units_name"),                   
                    MaterialCount = x.GetString("material_count"),
                    AwardAmount = x.GetString("award_amount"),              
                    DeliveryDate = x.GetDateTime("delivery_date"),
                    BudgetSource = x.GetString("budget_source"),
                    BudgetType = x.GetString("budget_type"),
                    BudgetPriceSum = x.GetDouble("budget_price_sum"),
                    AwardPriceSum = x.GetDouble("award_price_sum"),

                    Sup1Name = supList.Count>0?supList[0].SupplierName:"",
                    Sup1Price = supList.Count > 0 ? supList[0].ExchangeQuotePrice : 0,
                    Sup1Sum = supList.Count > 0 ? supList[0].ExchangePriceSum : 0,
                    Sup2Name = supList.Count > 1 ? supList[1].SupplierName : "",
                    Sup2Price = supList.Count > 1 ? supList[1].ExchangeQuotePrice : 0,
                    Sup2Sum = supList.Count > 1 ? supList[1].ExchangePriceSum : 0,
                    Sup3Name = supList.Count > 2 ? supList[2].SupplierName : "",
                    Sup3Price = supList.Count > 2 ? supList[2].ExchangeQuotePrice : 0,
                    Sup3Sum = supList.Count > 2 ? supList[2].ExchangePriceSum : 0,
                    Sup4Name = supList.Count > 3 ? supList[3].SupplierName : "",
                    Sup4Price = supList.Count > 3 ? supList[3].ExchangeQuotePrice : 0,
                    Sup4Sum = supList.Count > 3 ? supList[3].ExchangePriceSum : 0,
                    Sup5Name = supList.Count > 4 ? supList[4].SupplierName : "",
                    Sup5Price = supList.Count > 4 ? supList[4].ExchangeQuotePrice : 0,
                    Sup5Sum = supList.Count > 4 ? supList[4].ExchangePriceSum : 0,
                    Sup6Name = supList.Count > 5 ? supList[5].SupplierName : "",
                    Sup6Price = supList.Count > 5 ? supList[5].ExchangeQuotePrice : 0,
                    Sup6Sum = supList.Count > 5 ? supList[5].ExchangePriceSum : 0,
                    Sup7Name = supList.Count > 6 ? supList[6].SupplierName : "",
                    Sup7Price = supList.Count > 6 ? supList[6].ExchangeQuotePrice : 0,
                    Sup7Sum = supList.Count > 6 ? supList[6].ExchangePriceSum : 0,
                    Sup8Name = supList.Count > 7 ? supList[7].SupplierName : "",
                    Sup8Price = supList.Count > 7 ? supList[7].ExchangeQuotePrice : 0,
                    Sup8Sum = supList.Count > 7 ? supList[7].ExchangePriceSum : 0
                };
                bidQuoteList.Add(bidQuote);
            });
            // Both lists are set even when empty, so consumers can rely on the properties
            // existing.
            awardProgram.BidQuoteList = bidQuoteList;
            // The dynamic model carries the header fields only when the program row was found.
            return awardProgram;
        }

    }
}
