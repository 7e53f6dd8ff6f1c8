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

        protected override dynamic GetOnlineProAwardProgramAuditObj(int awardProgramId, ref string oaUserName)
        {
            dynamic awardProgram = new DynamicModel();
            var emApp = SQLServerHelper.ExecuteDataTable(@"select d.oa_user_name,e.employee_name,a.program_name,b.project_code,b.project_name,a.create_date,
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
            if (emApp.Rows.Count > 0)
            {
                var emR = emApp.Rows[0];
                awardProgram.ProjectCode = emR.GetString("project_code");
                awardProgram.ProjectName = emR.GetString("project_name");
                awardProgram.CreateBy = emR.GetString("employee_name");
                awardProgram.CreateDate = emR.GetDateTime("create_date");
                awardProgram.ProgramName = emR.GetString("program_name");
                awardProgram.OrganizationName = emR.GetString("organization_name");
                awardProgram.MaterialCategoryName = emR.GetString("material_category_name");
                awardProgram.CurrencyName = emR.GetString("currency_name");
                awardProgram.MinQuotePrice = emR.GetDouble("min_quote_price");
                awardProgram.AwardTactics = emR.GetString("award_tactics");
                awardProgram.BudgetPriceSum = emR.GetDouble("budget_price_sum");
                awardProgram.AwardPriceSum = emR.GetDouble("award_price_sum");
                awardProgram.SavingPriceSum = emR.GetDouble("saving_price_sum");
                awardProgram.SavingRate = emR.GetString("saving_rate");
                awardProgram.QuoteType = emR.GetString("quote_type");
                awardProgram.QuoteIsTax = emR.GetString("quote_is_tax");
                awardProgram.AwardMemo = emR.GetString("award_memo");
                oaUserName = emR.GetString("oa_user_name");
            }

                                     
            var empSupApp = SQLServerHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,a.exchange_price_sum,total_sort,quote_state_desc,award_state_desc,award_price_sum,saving_price_sum,
  case when a.award_price_sum>0 then cast(cast(round(a.saving_price_sum/(a.award_price_sum+a.saving_price_sum)*100,2) as decimal(18,2)) as varchar)+'%' else '0%' end Saving_Rate,    cast(Award_Price_Per*100 as varchar)+'%' Award_Price_Per
from buz_online_pro_a_pgm_s_qut a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
where a.online_pro_award_program_id=@OnlineProAwardProgramId order by total_sort
",SQLServerHelper.EPSConnString, new SqlParameter("@OnlineProAwardProgramId", awardProgramId)).AsEnumerable().ToList();
            List<object> supAwardList = new List<object>();
            
            empSupApp.ForEach(o1 =>
            {

                supAwardList.Add(new { SupplierCode = o1.GetString("supplier_code"), SupplierName = o1.GetString("supplier_name"), ExchangePriceSum = o1.GetDouble("exchange_price_sum"), TotalSort = o1.GetInt32("total_sort"), QuoteDesc = StringAnalysis(o1.GetString("quote_state_desc")), AwardState = StringAnalysis(o1.GetString("award_state_desc")), AwardPriceSum = o1.GetDouble("award_price_sum"), Save = o1.GetDouble("saving_price_sum"), SaveRate = o1.GetString("saving_rate"), AwardPer = o1.GetString("award_price_per") });
            });
            awardProgram.SupAwardList = supAwardList;

            var empApp = SQLServerHelper.ExecuteDataTable(@"select a.online_pri_pro_bid_id,b.material_code,b.material_name,c.units_name as material_units_name,d.units_name as sub_material_units_name,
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
            List<object> bidQuoteList = new List<object>();
            var onlineProAPgmSBidList = SQLServerHelper.ExecuteDataTable(@"select online_pri_pro_bid_id, b.supplier_name,a.EXCHANGE_QUOTE_PRICE,a.EXCHANGE_QUOTE_PRICE*a.quote_count exchange_price_sum
 from buz_online_pro_a_pgm_s_bid a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
where a.online_pro_award_program_id=@OnlineProAwardProgramId order by a.online_pri_pro_sup_id"
, SQLServerHelper.EPSConnString, new SqlParameter("@OnlineProAwardProgramId", awardProgramId));
            empApp.ForEach(x =>
            {
                int opppBidId = x.GetInt32("online_pri_pro_bid_id");
                var oppPBidS = onlineProAPgmSBidList.Select($"online_pri_pro_bid_id={opppBidId}").AsEnumerable().Select(o1 => new
                {
                    SupplierName=o1.GetString("supplier_name"),
                    ExchangeQuotePrice=o1.GetDouble("exchange_quote_price"),
                    ExchangePriceSum=o1.GetDouble("exchange_price_sum")
                }).ToList();
                var rtnModel=new {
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

                    Sup1Name = oppPBidS.Count>0?oppPBidS[0].SupplierName:"",
                    Sup1Price = oppPBidS.Count > 0 ? oppPBidS[0].ExchangeQuotePrice : 0,
                    Sup1Sum = oppPBidS.Count > 0 ? oppPBidS[0].ExchangePriceSum : 0,
                    Sup2Name = oppPBidS.Count > 1 ? oppPBidS[1].SupplierName : "",
                    Sup2Price = oppPBidS.Count > 1 ? oppPBidS[1].ExchangeQuotePrice : 0,
                    Sup2Sum = oppPBidS.Count > 1 ? oppPBidS[1].ExchangePriceSum : 0,
                    Sup3Name = oppPBidS.Count > 2 ? oppPBidS[2].SupplierName : "",
                    Sup3Price = oppPBidS.Count > 2 ? oppPBidS[2].ExchangeQuotePrice : 0,
                    Sup3Sum = oppPBidS.Count > 2 ? oppPBidS[2].ExchangePriceSum : 0,
                    Sup4Name = oppPBidS.Count > 3 ? oppPBidS[3].SupplierName : "",
                    Sup4Price = oppPBidS.Count > 3 ? oppPBidS[3].ExchangeQuotePrice : 0,
                    Sup4Sum = oppPBidS.Count > 3 ? oppPBidS[3].ExchangePriceSum : 0,
                    Sup5Name = oppPBidS.Count > 4 ? oppPBidS[4].SupplierName : "",
                    Sup5Price = oppPBidS.Count > 4 ? oppPBidS[4].ExchangeQuotePrice : 0,
                    Sup5Sum = oppPBidS.Count > 4 ? oppPBidS[4].ExchangePriceSum : 0,
                    Sup6Name = oppPBidS.Count > 5 ? oppPBidS[5].SupplierName : "",
                    Sup6Price = oppPBidS.Count > 5 ? oppPBidS[5].ExchangeQuotePrice : 0,
                    Sup6Sum = oppPBidS.Count > 5 ? oppPBidS[5].ExchangePriceSum : 0,
                    Sup7Name = oppPBidS.Count > 6 ? oppPBidS[6].SupplierName : "",
                    Sup7Price = oppPBidS.Count > 6 ? oppPBidS[6].ExchangeQuotePrice : 0,
                    Sup7Sum = oppPBidS.Count > 6 ? oppPBidS[6].ExchangePriceSum : 0,
                    Sup8Name = oppPBidS.Count > 7 ? oppPBidS[7].SupplierName : "",
                    Sup8Price = oppPBidS.Count > 7 ? oppPBidS[7].ExchangeQuotePrice : 0,
                    Sup8Sum = oppPBidS.Count > 7 ? oppPBidS[7].ExchangePriceSum : 0
                };
                bidQuoteList.Add(rtnModel);
            });
            awardProgram.BidQuoteList = bidQuoteList;
            return awardProgram;
        }

    }
}
