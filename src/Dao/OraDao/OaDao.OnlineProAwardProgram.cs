/*
 * Gathers everything needed to show one online procurement award program for audit and packs it
 * into a single dynamic object. Four parameterised Oracle queries run in order, all keyed on the
 * same program id. The first fills the header fields and the OA user name. The second builds the
 * ranked supplier list. The third and fourth are matched in memory to give one row per awarded
 * material, with each supplier's quote spread over fixed columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using Eps.WebService.Dao.OraDao;
using WonderFramework.Common;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// The caller's oaUserName is overwritten only when the header query returns a row;
        /// otherwise it keeps the value passed in. The object is returned even when nothing
        /// matches. In that case only SupAwardList and BidQuoteList are set, possibly as empty
        /// lists.
        /// </summary>
        protected override dynamic GetOnlineProAwardProgramAuditObj(int awardProgramId, ref string oaUserName)
        {
            dynamic dynamicobj = new DynamicModel();
            // organization_id on the pricing project holds comma-separated ids, so both sides are
            // wrapped in commas to match whole ids only. For example ',3,12,' matches '%,12,%' but
            // not '%,1,%'. Saving_Rate is saving over budget, so saving 150 on budget 1000 gives
            // '15.00%'; a budget of zero or null gives '0%'. Codes with no matching WHEN branch
            // come back as null labels. Because every join is a left join, missing lookups also
            // give null columns rather than dropping the program row.
            string cmdTxt = @" select d.oa_user_name,e.employee_name,a.program_name,b.project_code,b.project_name,a.create_date,
(select listagg(to_char(organization_name),',')within group (order by organization_id) from base_organization o where (','||b.organization_id||',') like ('%,'||o.organization_id||',%'))
as organization_name,c.material_category_name,f.currency_name,
(select min(exchange_price_sum) from buz_online_pro_a_pgm_s_qut qut where qut.online_pro_award_program_id=a.online_pro_award_program_id) min_quote_price,
case when b.Award_Tactics=1 then '总金额最低' when b.Award_Tactics=2 then '标段最低价' when b.Award_Tactics=3 then '标的最低价' when b.Award_Tactics=4 then '评标最高分' end Award_Tactics,
  a.budget_price_sum,a.award_price_sum,a.saving_price_sum,
  case when a.budget_price_sum>0 then to_char(round(a.saving_price_sum/a.budget_price_sum *100,2),'fm9999990.00')||'%' else '0%' end Saving_Rate,
    case when b.quote_type=0 then '出厂价' when b.quote_type=1 then '到厂价' end  quote_type,
      case when b.quote_is_tax=0 then '否' when b.quote_is_tax=1 then '是' end quote_is_tax,a.award_memo
 from buz_online_pro_award_program a
left join buz_online_pricing_project b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_material_Category c on b.material_category_id=c.material_category_id
left join base_user d on d.user_id=a.create_by
left join base_employee e on e.employee_id=a.create_by
left join base_currency f on f.currency_id=b.project_currency
where a.online_pro_award_program_id=:OnlineProAwardProgramId";
            // The parameter is bound by name, and the same name is reused by all later queries.
            DataTable dtProAwardProgramAudit = OraHelper.ExecuteDataTable(cmdTxt, OraHelper.EPSConnString, new OracleParameter(":OnlineProAwardProgramId", awardProgramId));
            //绑定其它信息
            if (dtProAwardProgramAudit.Rows.Count > 0)
            {
                // Only the first row is read; any further rows are ignored.
                var row = dtProAwardProgramAudit.Rows[0];
                dynamicobj.ProjectCode = row.GetString("project_code");
                dynamicobj.ProjectName = row.GetString("project_name");
                dynamicobj.CreateBy = row.GetString("employee_name");
                dynamicobj.CreateDate = row.GetDateTime("create_date");
                dynamicobj.ProgramName = row.GetString("program_name");
                dynamicobj.OrganizationName = row.GetString("organization_name");
                dynamicobj.MaterialCategoryName = row.GetString("material_category_name");
                dynamicobj.CurrencyName = row.GetString("currency_name");
                dynamicobj.MinQuotePrice = row.GetDouble("min_quote_price");
                dynamicobj.AwardTactics = row.GetString("award_tactics");
                dynamicobj.BudgetPriceSum = row.GetDouble("budget_price_sum");
                dynamicobj.AwardPriceSum = row.GetDouble("award_price_sum");
                dynamicobj.SavingPriceSum = row.GetDouble("saving_price_sum");
                dynamicobj.SavingRate = row.GetString("saving_rate");
                dynamicobj.QuoteType = row.GetString("quote_type");
                dynamicobj.QuoteIsTax = row.GetString("quote_is_tax");
                dynamicobj.AwardMemo = row.GetString("award_memo");
                // Passed back through the ref parameter rather than stored on the dynamic object.
                oaUserName = row.GetString("oa_user_name");
            }
            #region  绑定供应商授标信息
            // This saving rate differs from the header's: it divides by award plus saving, which
            // is the pre-saving total. For example award 850 and saving 150 give 150/1000, shown
            // as '15.00%'; an award of zero gives '0%'. Award_Price_Per is multiplied by 100 and
            // suffixed, so 0.25 becomes '25%'. Rows are ordered by total_sort, so the list comes
            // out ranked.
            dtProAwardProgramAudit = OraHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,a.exchange_price_sum,total_sort,quote_state_desc,award_state_desc,award_price_sum,saving_price_sum,
  case when a.award_price_sum>0 then to_char(round(a.saving_price_sum/(a.award_price_sum+a.saving_price_sum)*100,2),'fm9999990.00')||'%' else '0%' end Saving_Rate,    Award_Price_Per*100||'%' Award_Price_Per
from buz_online_pro_a_pgm_s_qut a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
where a.online_pro_award_program_id=:OnlineProAwardProgramId order by total_sort
", OraHelper.EPSConnString
               , new OracleParameter(":OnlineProAwardProgramId", awardProgramId));
            var supAwardList = new List<dynamic>();
            // The two state descriptions go through StringAnalysis before they are stored; every
            // other column is copied as read.
            dtProAwardProgramAudit.AsEnumerable().ToList().ForEach(o1 =>
            {
                supAwardList.Add(new
                {
                    SupplierCode = o1.GetString("supplier_code"),
                    SupplierName = o1.GetString("supplier_name"),
                    ExchangePriceSum = o1.GetDouble("exchange_price_sum"),
                    TotalSort = o1.GetInt32("total_sort"),
                    QuoteState = StringAnalysis(o1.GetString("quote_state_desc")),
                    AwardState = StringAnalysis(o1.GetString("award_state_desc")),
                    AwardPriceSum = o1.GetDouble("award_price_sum"),
                    SavingPriceSum = o1.GetDouble("saving_price_sum"),
                    SavingRate = o1.GetString("saving_rate"),
                    AwardPricePer = o1.GetString("award_price_per"),
                });
            });
            // Set even when the query returns nothing, so consumers always find a list.
            dynamicobj.SupAwardList = supAwardList;
            #endregion
            #region 授标物料及报价情况 
            // Budget source and budget type codes are turned into display labels in SQL, and rows
            // follow the material display order. online_pri_pro_bid_id is selected so each row can
            // be matched to the supplier quotes fetched next.
            dtProAwardProgramAudit = OraHelper.ExecuteDataTable(@"select a.online_pri_pro_bid_id,b.material_code,b.material_name,c.units_name as material_units_name,d.units_name as sub_material_units_name,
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
where a.online_pro_award_program_id=:OnlineProAwardProgramId order by b.display_order

", OraHelper.EPSConnString, new OracleParameter(":OnlineProAwardProgramId", awardProgramId));
            var bidQuoteList = new List<dynamic>();
            // Every supplier quote for the whole program is fetched in one query rather than once
            // per material, then filtered in memory. The line total is computed here as quoted
            // price times quote count. Rows are ordered by supplier id, so within one material,
            // slot N is the N-th quoting supplier by that id.
            var onlineProAPgmSBidList = OraHelper.ExecuteDataTable(@"select online_pri_pro_bid_id, b.supplier_name,a.EXCHANGE_QUOTE_PRICE,a.EXCHANGE_QUOTE_PRICE*a.quote_count exchange_price_sum
 from buz_online_pro_a_pgm_s_bid a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
where a.online_pro_award_program_id=:OnlineProAwardProgramId order by a.online_pri_pro_sup_id", OraHelper.EPSConnString, new OracleParameter(":OnlineProAwardProgramId", awardProgramId));
            dtProAwardProgramAudit.AsEnumerable().ToList().ForEach(x =>
            {
                // Read as an integer so it can be placed straight into the filter text below.
                int id = x.GetInt32("online_pri_pro_bid_id");
                // DataTable.Select takes a filter expression built by concatenation, for example
                // "online_pri_pro_bid_id=42"; the integer type keeps the text a plain number.
                var supplierList = onlineProAPgmSBidList.Select("online_pri_pro_bid_id=" + id).AsEnumerable().Select(o1 => new
                {
                    SupplierName = o1.GetString("supplier_name"),
                    ExchangeQuotePrice = o1.GetDouble("exchange_quote_price"),
                    ExchangePriceSum = o1.GetDouble("exchange_price_sum")

                }).ToList();
                // Supplier quotes are flattened into eight fixed groups of columns. A material
                // with fewer quotes gets "" and 0 in the unused slots, and any quotes past the
                // eighth are dropped. MaterialCount and AwardAmount are read as strings, unlike
                // the numeric price sums.
                bidQuoteList.Add(new
                {
                    MaterialCode = x.GetString("material_code"),
                    MaterialName = x.GetString("material_name"),
                    MaterialUnitName = x.GetString("material_units_name"),
                    SubUnitName = x.GetString("sub_material_units_name"),
                    MaterialCount = x.GetString("material_count"),
                    AwardAmount = x.GetString("award_amount"),
                    DeliveryDate = x.GetDateTime("delivery_date"),
                    BudgetSource = x.GetString("budget_source"),
                    BudgetType = x.GetString("budget_type"),
                    BudgetPriceSum = x.GetDouble("budget_price_sum"),
                    AwardPriceSum = x.GetDouble("award_price_sum"),

                    Supplier1Name = supplierList.Count > 0 ? supplierList[0].SupplierName : "",
                    Supplier1ExchangeQuotePrice = supplierList.Count > 0 ? supplierList[0].ExchangeQuotePrice : 0,
                    Supplier1ExchangePriceSum = supplierList.Count > 0 ? supplierList[0].ExchangePriceSum : 0,

                    Supplier2Name = supplierList.Count > 1 ? supplierList[1].SupplierName : "",
                    Supplier2ExchangeQuotePrice = supplierList.Count > 1 ? supplierList[1].ExchangeQuotePrice : 0,
                    Supplier2ExchangePriceSum = supplierList.Count > 1 ? supplierList[1].ExchangePriceSum : 0,

                    Supplier3Name = supplierList.Count > 2 ? supplierList[2].SupplierName : "",
                    Supplier3ExchangeQuotePrice = supplierList.Count > 2 ? supplierList[2].ExchangeQuotePrice : 0,
                    Supplier3ExchangePriceSum = supplierList.Count > 2 ? supplierList[2].ExchangePriceSum : 0,

                    Supplier4Name = supplierList.Count > 3 ? supplierList[3].SupplierName : "",
                    Supplier4ExchangeQuotePrice = supplierList.Count > 3 ? supplierList[3].ExchangeQuotePrice : 0,
                    Supplier4ExchangePriceSum = supplierList.Count > 3 ? supplierList[3].ExchangePriceSum : 0,

                    Supplier5Name = supplierList.Count > 4 ? supplierList[4].SupplierName : "",
                    Supplier5ExchangeQuotePrice = supplierList.Count > 4 ? supplierList[4].ExchangeQuotePrice : 0,
                    Supplier5ExchangePriceSum = supplierList.Count > 4 ? supplierList[4].ExchangePriceSum : 0,

                    Supplier6Name = supplierList.Count > 5 ? supplierList[5].SupplierName : "",
                    Supplier6ExchangeQuotePrice = supplierList.Count > 5 ? supplierList[5].ExchangeQuotePrice : 0,
                    Supplier6ExchangePriceSum = supplierList.Count > 5 ? supplierList[5].ExchangePriceSum : 0,

                    Supplier7Name = supplierList.Count > 6 ? supplierList[6].SupplierName : "",
                    Supplier7ExchangeQuotePrice = supplierList.Count > 6 ? supplierList[6].ExchangeQuotePrice : 0,
                    Supplier7ExchangePriceSum = supplierList.Count > 6 ? supplierList[6].ExchangePriceSum : 0,

                    Supplier8Name = supplierList.Count > 7 ? supplierList[7].SupplierName : "",
                    Supplier8ExchangeQuotePrice = supplierList.Count > 7 ? supplierList[7].ExchangeQuotePrice : 0,
                    Supplier8ExchangePriceSum = supplierList.Count > 7 ? supplierList[7].ExchangePriceSum : 0,
                });
            });
            // Attached after every material is processed, so it holds one entry per row of the bid
            // query.
            dynamicobj.BidQuoteList = bidQuoteList;
            #endregion


            // Holds the header fields when a program row was found, plus both lists in every case.
            return dynamicobj;
        }
    }
}
