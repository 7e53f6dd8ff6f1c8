/*
 * Builds the data for an audit request on an online pricing project from three reads keyed by the
 * project id: the project header, its bid material lines and its invited suppliers. The header
 * query turns stored numeric codes into Chinese display labels in SQL, so the model carries text
 * rather than codes. The method fills a dynamic model and also returns the creator's OA account
 * name through a ref parameter.
 */
using Eps.Interface.Domain;
using Eps.WebService.Helper;
using Eps.WebService.Models;
using Newtonsoft.Json;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WonderFramework.Common;


namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {


        /// <summary>
        /// Returns a dynamic model whose header fields are set only when the project row exists.
        /// The two list properties are always set. oaUserName is written only when the project row
        /// is found; otherwise the caller's value is left as it was.
        /// </summary>
        protected override object GetOnlineProjectPublishAuditObj(int projectId,ref string oaUserName)
        {
            // DynamicModel lets properties be added by assignment, so the model's shape is decided
            // entirely by the assignments below.
            dynamic projectModel = new DynamicModel();

            // The STUFF / FOR XML PATH subquery joins the names of every organization whose id
            // appears in the comma-separated project.organization_id. Both sides are wrapped in
            // commas so that ids match whole. For example, "3,12" becomes ",3,12,", which matches
            // ",3," and ",12," but not ",1,". STUFF then removes the leading comma, giving
            // "NameA,NameB". Each CASE yields NULL for a code it does not list.
            string sqlStr = @"select online_pricing_project_id,project_name,project_code,u.oa_user_name, e.employee_name,
( STUFF(( SELECT    ',' + organization_name
                          FROM       base_organization o where (','+project.organization_id+',') like ('%,'+cast(o.organization_id as nvarchar)+',%')
                         
                        FOR
                          XML PATH('')
                        ), 1, 1, '') ) 
as organization_name,
project.create_date,c.material_category_name,project.project_desc,currency.currency_name,
case when quote_type= 1 then '到厂价' when quote_type=0 then '出厂价' end  quote_type,
case when quote_is_tax=1 then '是' when quote_is_tax = 0 then '否' end  quote_is_tax,
case when project_type=0 then '招标' when project_type = 1 then '询价' when project_type=2 then '竞价' when project_type = 3 then '竞争性谈判'when project_type=4 then '线上议标'end project_type,
budget_price_sum,
case when supplier_select_type=0 then '邀请' when supplier_select_type=1 then '公开'when supplier_select_type=2 then '按采购类别定向' end supplier_select_type,
case when OPERATION_MODE =0 then '线下'when operation_mode=1 then '线上' end operation_mode,
MARGIN_FEE,BID_FILE_FEE,apply_end_date,bid_end_date,bid_open_date,
case when is_bid_evaluation= 0 then '否' when is_bid_evaluation=1 then '是' end is_bid_evaluation,
case when IS_ONLINE_EVALUATION=0 then '否' when is_online_evaluation = 1 then '是'end  is_online_evaluation
from buz_online_pricing_project project
left join base_user u on u.user_id = project.create_by
left join base_employee e on e.employee_id=u.user_id
left join base_material_category c on c.material_category_id=project.material_category_id
left join base_currency currency on currency.currency_id=project.project_currency
where online_pricing_project_id=@ProjectId";

            // The project id goes in as a SqlParameter rather than being concatenated into the SQL
            // text.
            DataTable projectDt = SQLServerHelper.ExecuteDataTable(sqlStr, SQLServerHelper.EPSConnString,
                new SqlParameter("@ProjectId", projectId));

            // A missing project leaves the model without any header properties, and nothing is
            // thrown here.
            if (projectDt.Rows.Count > 0)
            {
                // online_pricing_project_id is the filter, so only the first row is read.
                DataRow projectRow = projectDt.Rows[0];
                projectModel.ProjectCode = projectRow.GetString("project_code");
                projectModel.ProjectName = projectRow.GetString("project_name");
                projectModel.CreateDate = projectRow.GetDateTime("create_date");
                projectModel.CreateBy = projectRow.GetString("employee_name");
                projectModel.OrganizationName = projectRow.GetString("organization_name");
                projectModel.MaterialCategoryName = projectRow.GetString("material_category_name");
                projectModel.ProjectDesc = projectRow.GetString("project_desc");
                projectModel.CurrencyName = projectRow.GetString("currency_name");
                projectModel.QuoteType = projectRow.GetString("quote_type");
                projectModel.QuoteIsTax = projectRow.GetString("quote_is_tax");
                projectModel.OnlinePricingProjectId = projectRow.GetInt32("online_pricing_project_id");
                projectModel.ProjectType = projectRow.GetString("project_type");
                projectModel.BudgetPriceSum = projectRow.GetDouble("budget_price_sum");
                projectModel.SupplierSelectType = projectRow.GetString("supplier_select_type");
                projectModel.OperationMode = projectRow.GetString("operation_mode");
                projectModel.MarginFee = projectRow.GetDouble("MARGIN_FEE");
                projectModel.BidFileFee = projectRow.GetString("BID_FILE_FEE");
                projectModel.ApplyEndDate = projectRow.GetDateTime("apply_end_date");
                projectModel.BidEndDate = projectRow.GetDateTime("bid_end_Date");
                projectModel.BidOpenDate = projectRow.GetDateTime("bid_open_date");
                projectModel.IsBidEvaluation = projectRow.GetString("is_bid_evaluation");
                projectModel.IsOnlineEvaluation = projectRow.GetString("is_online_evaluation");
                // The OA account comes from base_user, joined on the project's create_by. The
                // display name CreateBy comes from base_employee, matched on that same user id.
                oaUserName = projectRow.GetString("oa_user_name");
            }
          // Bid lines are read with their unit name and tax display value, in display_order. Their
          // budget source, budget type and price category codes are turned into labels in the same
          // way as the header.
          DataTable  bidDt = SQLServerHelper.ExecuteDataTable(@"select u.units_name,a.material_code,a.material_name,a.material_specification,a.material_count,a.delivery_date,
case when budget_source =0 then '合同价格库' when budget_source=1 then '授标价格库'when budget_source=2 then '手工录入'end budget_source,
case when budget_type=0 then'上次采购价'when budget_type=1 then '本年度加权平均' when budget_type=2 then '上年度加权平均'when budget_type=3 then '近二年加权平均'
when budget_type=4 then '近三年加权平均'when budget_type = 5 then '历史最低价' when budget_type=6 then '计划采购价'end budget_type,
material_budget_price,
BUDGET_DESC,
r.tax_show_value tax_rate,
material_desc,
case when price_category=0 then '标准价格' when price_category = 1 then '寄售价格'when price_category=2 then '委外价格' end price_category
 from buz_online_pri_pro_bid  a
left join base_units u on u.units_id=a.material_units_id
left join base_tax_Rate r on r.tax_id=a.tax_rate
                                where online_pricing_project_id=@ProjectId order by a.display_order", SQLServerHelper.EPSConnString,
                new SqlParameter("@ProjectId", projectId));

            // This is a deferred LINQ query over the DataTable. The rows are projected into
            // anonymous objects only when the list is enumerated, for example when the model is
            // serialized. The property names here become the keys seen by that consumer.
            var projectBidList =
                from o1 in bidDt.AsEnumerable()
                select new
                {
                    
                    materialCode = o1.GetString("material_code"),
                    materialName = o1.GetString("material_name"),
                    materialCount = o1.GetDouble("material_count"),
                    materialSpecification = o1.GetString("Material_Specification"),
                    unitsName = o1.GetString("units_name"),
                    deliveryDate = o1.GetDateTime("delivery_date"),
                    budgetSouce = o1.GetString("budget_source"),
                    budgetType = o1.GetString("budget_type"),
                    materialBudgetPrice= o1.GetDouble("material_budget_price"),
                    BUDGET_DESC= o1.GetString("BUDGET_DESC"),
                    taxRate = o1.GetString("tax_rate"),
                    materialDesc = o1.GetString("material_desc"),
                    priceCategory = o1.GetString("price_category"),

                };
           // This assignment stores the query itself rather than a materialized list. bidDt must
           // stay intact until the model has been consumed.
           projectModel.ProjectBidList = projectBidList;


            // All columns are selected, but only four of them are projected below. Rows are
            // ordered by their own id, so suppliers appear in insertion order.
            DataTable supDt = SQLServerHelper.ExecuteDataTable(@"select * from buz_online_pri_pro_sup where online_pricing_project_id=@ProjectId order by online_pri_pro_sup_id",
                SQLServerHelper.EPSConnString,
                new SqlParameter("@ProjectId", projectId));
            // This query is deferred in the same way as the bid list. It produces only code, name,
            // primary contact and mobile for each supplier.
            var projectSupList = from o1 in supDt.AsEnumerable()
                          
                                 select new
                                 {
                                  
                                     supplierCode=o1.GetString("supplier_code"),
                                     supplierName=o1.GetString("supplier_name"),
                                     primaryContacter=o1.GetString("PRIMARY_CONTACTER"),
                                     contacterMobile=o1.GetString("CONTACTER_MOBILE"),

                                 };
            projectModel.ProjectSupList = projectSupList;


            // The model is returned even when no project row was found. In that case it holds only
            // the two lists, which will be empty because they are filtered by the same id.
            return projectModel;
        }
    }
}
