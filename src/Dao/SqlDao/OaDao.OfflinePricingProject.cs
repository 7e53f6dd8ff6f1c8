/*
 * Builds the data for an audit view of one offline pricing project from four parameterized queries
 * on the EPS connection, collected into one dynamic model. The project header query fills the
 * model's scalar fields and passes the creator's OA user name back through the ref parameter. Bid
 * rows and per-bid supplier quote rows are fetched separately and matched in memory by bid id, so
 * each bid carries up to eight supplier quotes. A final grouped query gives per-supplier totals,
 * and both lists are attached to the model before it is returned.
 */
using Eps.WebService.Helper;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// If no project row matches projectId, the header fields stay unset and oaUserName keeps
        /// the caller's value, but the bid and supplier queries still run and their lists are
        /// attached to the model.
        /// </summary>
        protected override dynamic GetOfflinePricingProjectAudit(int projectId, ref string oaUserName)
        {
            dynamic projectModel = new WonderFramework.Common.DynamicModel();
            // The CASE expressions turn the coded quote type, tax flag and award tactics into
            // display text, and a code not listed yields NULL. Saving_Rate is savings as a
            // percentage of budget, rounded to two places: savings 150 on budget 1000 gives 15.00,
            // and zero or negative savings give 0. Left joins keep the project row even when a
            // lookup row such as currency or notice sender is missing.
            var projectTable = SQLServerHelper.ExecuteDataTable(@"
               select offline_pricing_project_id,project_name,project_code,u.oa_user_name,e.employee_name,project.create_date,m.material_category_name,o.organization_name,cu.currency_name,em.employee_name send_notice_name,project.PROJECT_DESC ,
              case project.QUOTE_TYPE when 1 then '到厂价' when 0 then '出厂价' end quote_type,case project.QUOTE_IS_TAX when 1 then '是' when 0 then '否' end quote_is_tax,
              case AWARD_TACTICS when 0 then '当前授标设置' when 1 then '总价最低价' when 2 then '标段最低价' when 3 then '标的最低价' end AWARD_TACTICS,BUDGET_PRICE_SUM,AWARD_PRICE_SUM,SAVING_PRICE_SUM,case when project.SAVING_PRICE_SUM>0 then round((project.SAVING_PRICE_SUM/project.BUDGET_PRICE_SUM *100),2) else 0 end as Saving_Rate
              from Buz_Offline_Pricing_Project project
              left join base_user u on u.user_id=project.create_by
              left join base_employee e on e.employee_id = u.user_id
              left join base_material_category m on m.material_category_id= project.material_category_id
              left join base_organization o on o.organization_id = project.organization_id 
              left join base_currency cu on  cu.currency_id = project.CURRENCY_ID
              left join base_employee  em on em.employee_id = project.SEND_NOTICE_BY
              where offline_pricing_project_id=@ProjectId  ",SQLServerHelper.EPSConnString, new SqlParameter("@ProjectId", projectId));
            // Only the first returned row is read.
            if (projectTable.Rows.Count > 0)
            {
                var projectRow = projectTable.Rows[0];
                projectModel.OfflinePricingProjectId = projectRow.GetString("offline_pricing_project_id");
                projectModel.ProjectName = projectRow.GetString("project_name");
                projectModel.ProjectCode = projectRow.GetString("project_code");
                // CreateBy gets the employee name, found by joining the creator's user id to an
                // employee id, not the user id itself.
                projectModel.CreateBy = projectRow.GetString("employee_name");
                projectModel.CreateDate = projectRow.GetString("create_date");
                projectModel.MaterialCategoryName = projectRow.GetString("material_category_name");
                projectModel.OrganizationName = projectRow.GetString("organization_name");
                projectModel.CurrencyName = projectRow.GetString("currency_name");
                projectModel.SendNoticeBy = projectRow.GetString("send_notice_name");
                projectModel.ProjectDesc = projectRow.GetString("PROJECT_DESC");
                projectModel.QuoteType = projectRow.GetString("quote_type");
                projectModel.QuoteIsTax = projectRow.GetString("quote_is_tax");
                projectModel.AwardTactics = projectRow.GetString("AWARD_TACTICS");
                projectModel.BudgetPriceSum = projectRow.GetString("BUDGET_PRICE_SUM");
                projectModel.AwardPriceSum = projectRow.GetString("AWARD_PRICE_SUM");
                projectModel.SavingPriceSum = projectRow.GetString("SAVING_PRICE_SUM");
                projectModel.SavingRate = projectRow.GetString("Saving_Rate");

                // This is the only assignment to the ref parameter, so the caller sees a new value
                // only when the project row exists.
                oaUserName = projectRow.GetString("oa_user_name");
            }
            // Bids are ordered by bid id, which fixes the order of ProjectBidList. budget_source
            // and budget_type are turned into labels the same way as the header codes.
            var bidTable = SQLServerHelper.ExecuteDataTable(@"
              select  bid.offline_pri_pro_bid_id, bid.material_code,bid.material_name,bid.MATERIAL_SPECIFICATION,un.units_name as SUB_MATERIAL_UNITS_NAME,bid.SUB_MATERIAL_COUNT,us.units_name as MATERIAL_UNITS_NAME,bid.MATERIAL_COUNT,bid.DELIVERY_DATE, 
             case bid.BUDGET_SOURCE when 0 then '合同价格库' when 1 then '授标价格库' when 2 then '手工录入' end budget_source,
             case budget_type when 0 then '上次采购价' when 1 then '本年度加权平均' when 2 then '上年度加权平均' when 3 then '近二年加权平均' when 4 then '近三年加权平均' when 5 then '历史最低价' when 6 then '计划采购价' end budget_type,
             bid.MATERIAL_BUDGET_PRICE,bid.BUDGET_DESC,bid.MATERIAL_DESC,bid.DELIVERY_ADDRESS_NAME
             from buz_offline_pri_pro_bid  bid
             left join base_units un on un.units_id = bid.sub_material_units_id
             left join base_units us on us.units_id = bid.material_units_id
             where bid.offline_pricing_project_id=@ProjectId   order by bid.offline_pri_pro_bid_id   ", SQLServerHelper.EPSConnString, new SqlParameter("@ProjectId", projectId));


            var bidQuoteList = new List<dynamic>();
            // Every supplier quote line for the project is fetched in one query and filtered per
            // bid below, so there is no query per bid. exchange_price_sum is the exchange quote
            // price times the quote count: 12.5 × 4 gives 50.
            var offlineProAPgmSBidList = SQLServerHelper.ExecuteDataTable(@"
            select o1.offline_pri_pro_bid_id, o2.supplier_name,o1.EXCHANGE_QUOTE_PRICE,o1.EXCHANGE_QUOTE_PRICE*o1.quote_count exchange_price_sum
            from buz_offline_pro_a_pgm_s_bid o1
            left join buz_offline_pri_pro_sup  o2 on o1.offline_pri_pro_sup_id=o2.offline_pri_pro_sup_id
            where o1.offline_pricing_project_id=@ProjectId order by o1.offline_pri_pro_sup_id", SQLServerHelper.EPSConnString, new SqlParameter("@ProjectId", projectId)); 
            

            // Each bid row yields exactly one entry in bidQuoteList, whether or not any supplier
            // quoted on it.
            bidTable.AsEnumerable().ToList().ForEach(x =>
            {
                var id = x.GetInt32("offline_pri_pro_bid_id");
                // DataTable.Select keeps only the quote rows whose bid id equals this bid's id.
                // The order of supList decides which supplier lands in which SumN slot below.
                var supList= offlineProAPgmSBidList.Select("offline_pri_pro_bid_id="+id).AsEnumerable().Select(o1 => new
                {
                    SupplierName = o1.GetString("supplier_name"),
                    ExchangeQuotePrice = o1.GetDouble("exchange_quote_price"),
                    ExchangePriceSum = o1.GetDouble("exchange_price_sum"),
                }).ToList();

                // Supplier quotes are spread into fixed Sum1 to Sum8 columns, and slot n takes the
                // nth entry of supList. When a bid has fewer quotes, the unused slots get an empty
                // name and zero amounts, and quotes past the eighth are left out. For example,
                // three quotes fill Sum1 to Sum3 and leave Sum4 to Sum8 as "" and 0.
                var bid = new
                {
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
                    Sum1_SupplierName = supList.Count > 0 ?supList[0].SupplierName : "",
                    Sum1_ExchangeQuotePrice = supList.Count > 0 ? supList[0].ExchangeQuotePrice: 0,
                    Sum1_ExchangePriceSum = supList.Count > 0 ? supList[0].ExchangePriceSum: 0,
                    Sum2_SupplierName = supList.Count > 1 ? supList[1].SupplierName : "",
                    Sum2_ExchangeQuotePrice = supList.Count > 1 ? supList[1].ExchangeQuotePrice : 0,
                    Sum2_ExchangePriceSum = supList.Count > 1 ? supList[1].ExchangePriceSum : 0,
                    Sum3_SupplierName = supList.Count > 2 ? supList[2].SupplierName : "",
                    Sum3_ExchangeQuotePrice = supList.Count > 2 ? supList[2].ExchangeQuotePrice : 0,
                    Sum3_ExchangePriceSum = supList.Count > 2 ? supList[2].ExchangePriceSum : 0,
                    Sum4_SupplierName = supList.Count > 3 ? supList[3].SupplierName : "",
                    Sum4_ExchangeQuotePrice = supList.Count > 3 ? supList[3].ExchangeQuotePrice : 0,
                    Sum4_ExchangePriceSum = supList.Count > 3 ? supList[3].ExchangePriceSum : 0,
                    Sum5_SupplierName = supList.Count > 4 ? supList[4].SupplierName : "",
                    Sum5_ExchangeQuotePrice = supList.Count > 4 ? supList[4].ExchangeQuotePrice : 0,
                    Sum5_ExchangePriceSum = supList.Count > 4 ? supList[4].ExchangePriceSum : 0,
                    Sum6_SupplierName = supList.Count > 5 ? supList[5].SupplierName : "",
                    Sum6_ExchangeQuotePrice = supList.Count > 5 ? supList[5].ExchangeQuotePrice : 0,
                    Sum6_ExchangePriceSum = supList.Count > 5 ? supList[5].ExchangePriceSum : 0,
                    Sum7_SupplierName = supList.Count > 6 ? supList[6].SupplierName : "",
                    Sum7_ExchangeQuotePrice = supList.Count > 6 ? supList[6].ExchangeQuotePrice : 0,
                    Sum7_ExchangePriceSum = supList.Count > 6 ? supList[6].ExchangePriceSum : 0,
                    Sum8_SupplierName = supList.Count > 7 ? supList[7].SupplierName : "",
                    Sum8_ExchangeQuotePrice = supList.Count > 7 ? supList[7].ExchangeQuotePrice : 0,
                    Sum8_ExchangePriceSum = supList.Count > 7 ? supList[7].ExchangePriceSum : 0,
                };
                // The anonymous objects go into a List of dynamic, so later code reads their
                // members by name at run time.
                bidQuoteList.Add(bid);
            }
            );

            // ProjectBidList is set even when there are no bids, in which case it is an empty
            // list.
            projectModel.ProjectBidList = bidQuoteList;



            // Joining to the bid-level rows in o3 gives several rows per supplier quote. The GROUP
            // BY folds them back into one row and sums award amount times the no-tax unit price:
            // 10 × 3 + 5 × 2 gives 40. This Saving_Rate divides savings by savings plus award, not
            // by budget, and is not rounded: savings 20 and award 80 give 20. AWARD_PRICE_PE is
            // AWARD_PRICE_PER times 100, rounded to two places.
            var supplierList = SQLServerHelper.ExecuteDataTable(@"
                  select o2.supplier_name,o1.QUOTE_PRICE_SUM,o1.TOTAL_SORT,o1.QUOTE_STATE_DESC,o1.AWARD_STATE_DESC ,o1.AWARD_PRICE_SUM,sum(o3.AWARD_AMOUNT * o3.EXCHANGE_NOTAX_UNIT_PRICE) Award_Notax_Price_Sum,o1.SAVING_PRICE_SUM,
             case when o1.SAVING_PRICE_SUM>0 then o1.SAVING_PRICE_SUM/(o1.SAVING_PRICE_SUM+ o1.AWARD_PRICE_SUM)*100 else 0 end as Saving_Rate,round( AWARD_PRICE_PER*100,2) as AWARD_PRICE_PE
             from Buz_Offline_Pro_A_Pgm_S_Qut o1 
             left join buz_offline_pri_pro_sup o2 on o2.offline_pri_pro_sup_id =  o1.offline_pri_pro_sup_id
             left join Buz_Offline_Pro_A_Pgm_S_Bid o3 on o3.OFFLINE_PRO_A_PGM_S_QUT_ID = o1.OFFLINE_PRO_A_PGM_S_QUT_ID
             where o1.offline_pricing_project_id=@ProjectId
             group by o2.supplier_name,o1.QUOTE_PRICE_SUM,o1.TOTAL_SORT,o1.QUOTE_STATE_DESC,o1.AWARD_STATE_DESC,o1.AWARD_PRICE_SUM,o1.SAVING_PRICE_SUM,AWARD_PRICE_PER  ", SQLServerHelper.EPSConnString, new SqlParameter("@ProjectId", projectId)).AsEnumerable().
                Select(o1 => new
                {
                    SupplierName = o1.GetString("supplier_name"),
                    QUOTE_PRICE_SUM = o1.GetString("QUOTE_PRICE_SUM"),
                    TOTAL_SORT = o1.GetString("TOTAL_SORT"),
                    QUOTE_STATE_DESC = StringAnalysis(o1.GetString("QUOTE_STATE_DESC")),
                    AWARD_STATE_DESC = StringAnalysis(o1.GetString("AWARD_STATE_DESC")),
                    AWARD_PRICE_SUM = o1.GetString("AWARD_PRICE_SUM"),
                    Award_Notax_Price_Sum = o1.GetString("Award_Notax_Price_Sum"),
                    SAVING_PRICE_SUM = o1.GetString("SAVING_PRICE_SUM"),
                    Saving_Rate = o1.GetString("Saving_Rate"),
                    AWARD_PRICE_PE = o1.GetString("AWARD_PRICE_PE"),
                });

               
            
            // supplierList is a deferred LINQ query over the DataTable. Its projection, including
            // the StringAnalysis calls, runs only when a consumer enumerates ProjectSupList, and
            // runs again on each enumeration.
            projectModel.ProjectSupList = supplierList;
            return projectModel;
        }
       
    }
}
