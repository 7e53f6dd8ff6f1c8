/*
 * Assembles the data for an audit view of one offline pricing project by running four
 * parameterized Oracle queries on the EPS connection, each filtered by the same project id. The
 * project header fills scalar properties of a dynamic result and hands the creator's OA user name
 * back through the ref parameter. Each bid line is then paired with up to eight supplier quotes
 * taken from a second result set, and a per-supplier quote summary is attached last. Coded columns
 * become display labels inside the SQL through decode, so the result carries text rather than
 * numeric codes.
 */
using Eps.WebService.Helper;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using WonderFramework.Common;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
     
        /// <summary>
        /// Returns the dynamic result; oaUserName is written only when the project row exists, so
        /// otherwise the caller's value comes back unchanged.
        /// </summary>
        protected override object GetOfflinePricingProjectAudit(int projectId,ref  string oaUserName)
        {
            dynamic result = new DynamicModel();
            // Every join is a left join, so a missing creator, category, organization or currency
            // yields null columns instead of dropping the project row. Saving_Rate is savings over
            // budget as a percentage rounded to two places, for example 150 saved on a 1000 budget
            // gives 15; it is 0 whenever savings are not positive.
            var ProjectInfoData = OraHelper.ExecuteDataTable(@"
               select offline_pricing_project_id,project_name,project_code,u.oa_user_name,e.employee_name,project.create_date,m.material_category_name,o.organization_name,cu.currency_name,em.employee_name send_notice_name,project.PROJECT_DESC ,
              decode(project.QUOTE_TYPE,1,'到厂价',0,'出厂价') quote_type,decode(project.QUOTE_IS_TAX,1,'是',0,'否') quote_is_tax,
              decode(AWARD_TACTICS,0,'当前授标设置',1,'总价最低价',2,'标段最低价',3,'标的最低价') AWARD_TACTICS,BUDGET_PRICE_SUM,AWARD_PRICE_SUM,SAVING_PRICE_SUM,case when project.SAVING_PRICE_SUM>0 then round((project.SAVING_PRICE_SUM/project.BUDGET_PRICE_SUM *100),2) else 0 end as Saving_Rate
              from Buz_Offline_Pricing_Project project
              left join base_user u on u.user_id=project.create_by
              left join base_employee e on e.employee_id = u.user_id
              left join base_material_category m on m.material_category_id= project.material_category_id
              left join base_organization o on o.organization_id = project.organization_id 
              left join base_currency cu on  cu.currency_id = project.CURRENCY_ID
              left join base_employee  em on em.employee_id = project.SEND_NOTICE_BY
              where offline_pricing_project_id=:ProjectId  ", OraHelper.EPSConnString,
                     new OracleParameter(":ProjectId", projectId));
            // Only the first row is read. With no match the header properties are never set, yet
            // the bid and supplier queries below still run and their lists are still attached.
            if (ProjectInfoData.Rows.Count > 0)
            {
                var item = ProjectInfoData.Rows[0];
                result.OfflinePricingProjectId = item.GetString("offline_pricing_project_id");
                result.ProjectName = item.GetString("project_name");
                result.ProjectCode = item.GetString("project_code");
                // CreateBy holds the employee's display name, not a user id.
                result.CreateBy = item.GetString("employee_name");
                result.CreateDate = item.GetString("create_date");
                result.MaterialCategoryName = item.GetString("material_category_name");
                result.OrganizationName = item.GetString("organization_name");
                result.CurrencyName = item.GetString("currency_name");
                result.SendNoticeBy = item.GetString("send_notice_name");

                result.ProjectDesc = item.GetString("PROJECT_DESC");
                result.QuoteType = item.GetString("quote_type");

                result.QuoteIsTax = item.GetString("quote_is_tax");
                result.AwardTactics = item.GetString("AWARD_TACTICS");
                result.BudgetPriceSum = item.GetString("BUDGET_PRICE_SUM");
                result.AwardPriceSum = item.GetString("AWARD_PRICE_SUM");
                result.SavingPriceSum = item.GetString("SAVING_PRICE_SUM");
                result.SavingRate = item.GetString("Saving_Rate");
                // The OA user name comes from the base_user row joined on the project's create_by.
                oaUserName = item.GetString("oa_user_name");
            }

            // Units are looked up twice, once for the sub-material unit and once for the material
            // unit. Rows are ordered by bid id, which fixes the order of ProjectBidList.
            var offlineProAPgmBidSData = OraHelper.ExecuteDataTable(@"
              select  bid.offline_pri_pro_bid_id, bid.material_code,bid.material_name,bid.MATERIAL_SPECIFICATION,un.units_name as SUB_MATERIAL_UNITS_NAME,bid.SUB_MATERIAL_COUNT,us.units_name as MATERIAL_UNITS_NAME,bid.MATERIAL_COUNT,bid.DELIVERY_DATE, 
             decode(bid.BUDGET_SOURCE,0,'合同价格库',1,'授标价格库',2,'手工录入') budget_source,
             decode(budget_type,0,'上次采购价',1,'本年度加权平均',2,'上年度加权平均',3,'近二年加权平均',4,'近三年加权平均',5,'历史最低价',6,'计划采购价')budget_type,
             bid.MATERIAL_BUDGET_PRICE,bid.BUDGET_DESC,bid.MATERIAL_DESC,bid.DELIVERY_ADDRESS_NAME
             from buz_offline_pri_pro_bid  bid
             left join base_units un on un.units_id = bid.sub_material_units_id
             left join base_units us on us.units_id = bid.material_units_id
             where bid.offline_pricing_project_id=:ProjectId   order by bid.offline_pri_pro_bid_id   ", OraHelper.EPSConnString, new OracleParameter(":ProjectId", projectId));

            // Supplier quote rows for the whole project are fetched once and filtered in memory
            // per bid below, rather than queried per bid. exchange_price_sum is the exchanged unit
            // price times the quote count, for example 12.5 × 40 = 500.
            var bidQuoteList = new List<dynamic>();
            //供应商头部
            var offlineProAPgmSBidList = OraHelper.ExecuteDataTable(@"
            select o1.offline_pri_pro_bid_id, o2.supplier_name,o1.EXCHANGE_QUOTE_PRICE,o1.EXCHANGE_QUOTE_PRICE*o1.quote_count exchange_price_sum
            from buz_offline_pro_a_pgm_s_bid o1
            left join buz_offline_pri_pro_sup  o2 on o1.offline_pri_pro_sup_id=o2.offline_pri_pro_sup_id
            where o1.offline_pricing_project_id=:ProjectId order by o1.offline_pri_pro_sup_id", OraHelper.EPSConnString, new OracleParameter(":ProjectId", projectId));
            // DataTable.Select filters the preloaded supplier rows with an expression built from
            // the integer bid id, giving the quotes belonging to this bid line.
            offlineProAPgmBidSData.AsEnumerable().ToList().ForEach(x =>
            {
                var bidId = x.GetInt32("offline_pri_pro_bid_id");
                var items = offlineProAPgmSBidList.Select("offline_pri_pro_bid_id=" + bidId).AsEnumerable().Select(o1=>new {
                    SupplierName = o1.GetString("supplier_name"),
                    ExchangeQuotePrice = o1.GetDouble("exchange_quote_price"),
                    ExchangePriceSum =o1.GetDouble("exchange_price_sum")
                }).ToList();
                // Supplier quotes are flattened into fixed numbered slots 1 to 8. A slot with no
                // supplier gets an empty name and zero prices, and quotes beyond the eighth are
                // not carried. For example, three quotes fill slots 1 to 3 and leave 4 to 8 empty.
                var bidQuote = new {
                    material_code = x.GetString("material_code"),
                    material_name = x.GetString("material_name"),
                    MATERIAL_SPECIFICATION = x.GetString("MATERIAL_SPECIFICATION"),
                    SUB_MATERIAL_UNITS_NAME = x.GetString("SUB_MATERIAL_UNITS_NAME"),
                    SUB_MATERIAL_COUNT = x.GetString("SUB_MATERIAL_COUNT"),
                    MATERIAL_UNITS_NAME = x.GetString("MATERIAL_UNITS_NAME"),
                    MATERIAL_COUNT = x.GetString("MATERIAL_COUNT"),
                    DELIVERY_DATE = x.GetString("DELIVERY_DATE"),
                    budget_source = x.GetString("budget_source"),
                    budget_type = x.GetString("budget_type"),
                    MATERIAL_BUDGET_PRICE = x.GetString("MATERIAL_BUDGET_PRICE"),
                    BUDGET_DESC = x.GetString("BUDGET_DESC"),
                    MATERIAL_DESC = x.GetString("MATERIAL_DESC"),
                    DELIVERY_ADDRESS_NAME = x.GetString("DELIVERY_ADDRESS_NAME"),

                    SupplierName1 = items.Count>0?items[0].SupplierName:"",
                    ExchangeQuotePrice1 =items.Count>0? items[0].ExchangeQuotePrice : 0,
                    ExchangePriceSum1 = items.Count > 0 ? items[0].ExchangePriceSum : 0,
                    SupplierName2 = items.Count>1?items[1].SupplierName:"",
                    ExchangeQuotePrice2 = items.Count > 1 ? items[1].ExchangeQuotePrice : 0,
                    ExchangePriceSum2 = items.Count > 1 ? items[1].ExchangePriceSum : 0,
                    SupplierName3 = items.Count > 2 ? items[2].SupplierName : "",
                    ExchangeQuotePrice3 = items.Count > 2 ? items[2].ExchangeQuotePrice : 0,
                    ExchangePriceSum3 = items.Count > 2 ? items[2].ExchangePriceSum : 0,
                    SupplierName4 = items.Count > 3 ? items[3].SupplierName : "",
                    ExchangeQuotePrice4 = items.Count > 3 ? items[3].ExchangeQuotePrice : 0,
                    ExchangePriceSum4 = items.Count > 3 ? items[3].ExchangePriceSum : 0,
                    SupplierName5 = items.Count > 4 ? items[4].SupplierName : "",
                    ExchangeQuotePrice5 = items.Count > 4 ? items[4].ExchangeQuotePrice : 0,
                    ExchangePriceSum5 = items.Count > 4 ? items[4].ExchangePriceSum : 0,
                    SupplierName6 = items.Count > 5 ? items[5].SupplierName : "",
                    ExchangeQuotePrice6 = items.Count > 5 ? items[5].ExchangeQuotePrice : 0,
                    ExchangePriceSum6 = items.Count > 5 ? items[5].ExchangePriceSum : 0,
                    SupplierName7 = items.Count > 6 ? items[6].SupplierName : "",
                    ExchangeQuotePrice7 = items.Count > 6 ? items[6].ExchangeQuotePrice : 0,
                    ExchangePriceSum7 = items.Count > 6 ? items[6].ExchangePriceSum : 0,
                    SupplierName8 = items.Count > 7 ? items[7].SupplierName : "",
                    ExchangeQuotePrice8 = items.Count > 7 ? items[7].ExchangeQuotePrice : 0,
                    ExchangePriceSum8 = items.Count > 7 ? items[7].ExchangePriceSum : 0
                };
                // One entry is added per bid row, so a project without bids gives an empty list.
                bidQuoteList.Add(bidQuote);
            });


            result.ProjectBidList = bidQuoteList;


            // Rows are grouped by the supplier's quote fields so the bid join collapses to one row
            // per quote. Award_Notax_Price_Sum adds award amount times no-tax unit price over that
            // quote's bid rows, for example 10 × 3 + 5 × 4 = 50. Unlike the header, Saving_Rate
            // here is savings over savings plus award price and is not rounded, for example 20
            // saved with 80 awarded gives 20. AWARD_PRICE_PER is scaled by 100 and rounded to two
            // places.
            var offlineProAPgmSQutData = OraHelper.ExecuteDataTable(@"
                   select o2.supplier_name,o1.QUOTE_PRICE_SUM,o1.TOTAL_SORT,o1.QUOTE_STATE_DESC,o1.AWARD_STATE_DESC ,o1.AWARD_PRICE_SUM,sum(o3.AWARD_AMOUNT * o3.EXCHANGE_NOTAX_UNIT_PRICE) Award_Notax_Price_Sum,o1.SAVING_PRICE_SUM,
             case when o1.SAVING_PRICE_SUM>0 then o1.SAVING_PRICE_SUM/(o1.SAVING_PRICE_SUM+ o1.AWARD_PRICE_SUM)*100 else 0 end as Saving_Rate,round( AWARD_PRICE_PER*100,2) as AWARD_PRICE_PE
             from Buz_Offline_Pro_A_Pgm_S_Qut o1 
             left join buz_offline_pri_pro_sup o2 on o2.offline_pri_pro_sup_id =  o1.offline_pri_pro_sup_id
             left join Buz_Offline_Pro_A_Pgm_S_Bid o3 on o3.OFFLINE_PRO_A_PGM_S_QUT_ID = o1.OFFLINE_PRO_A_PGM_S_QUT_ID
             where o1.offline_pricing_project_id=:ProjectId
             group by o2.supplier_name,o1.QUOTE_PRICE_SUM,o1.TOTAL_SORT,o1.QUOTE_STATE_DESC,o1.AWARD_STATE_DESC,o1.AWARD_PRICE_SUM,o1.SAVING_PRICE_SUM,AWARD_PRICE_PER  ", OraHelper.EPSConnString, new OracleParameter(":ProjectId", projectId));
            // LINQ Select is deferred, so this projection, including the StringAnalysis calls,
            // runs only when the sequence is enumerated, not here; the table data itself is
            // already loaded.
            var offlineProAPgm = offlineProAPgmSQutData.AsEnumerable().Select(o1 => new
            {
                supplier_name = o1.GetString("supplier_name"),
                QUOTE_PRICE_SUM = o1.GetString("QUOTE_PRICE_SUM"),
                TOTAL_SORT = o1.GetString("TOTAL_SORT"),
                QUOTE_STATE_DESC = StringAnalysis(o1.GetString("QUOTE_STATE_DESC")),
                AWARD_STATE_DESC = StringAnalysis(o1.GetString("AWARD_STATE_DESC")),
                AWARD_PRICE_SUM = o1.GetString("AWARD_PRICE_SUM"),
                Award_Notax_Price_Sum = o1.GetString("Award_Notax_Price_Sum"),
                SAVING_PRICE_SUM = o1.GetString("SAVING_PRICE_SUM"),
                Saving_Rate = o1.GetString("Saving_Rate"),
                AWARD_PRICE_PE = o1.GetString("AWARD_PRICE_PE")
            });

            // ProjectSupList holds the unevaluated sequence, not a materialized list, so each
            // enumeration repeats the projection.
            result.ProjectSupList = offlineProAPgm;

            return result;
        }
    }
}
