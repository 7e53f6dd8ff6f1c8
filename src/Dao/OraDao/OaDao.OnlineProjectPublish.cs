/*
 * Assembles a dynamic summary of one online pricing project for OA approval. Three parameterized
 * Oracle queries on the same project id supply the project header, its material lines and its
 * supplier list, and all three go onto one DynamicModel. The creator's OA user name is returned
 * through the ref parameter. If no project row matches, no header properties are set and
 * oaUserName keeps the caller's value, but the material and supplier lists are still queried and
 * attached, possibly empty.
 */
using System.Data;
using System.Data.OracleClient;
using WonderFramework.Common;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        #region 在线询价OA获取项目详情和物料详情

        /// <summary>
        /// 获取在线询价项目信息
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="oaUserName"></param>
        /// <returns></returns>
        protected override object GetOnlineProjectPublishAuditObj(int projectId, ref string oaUserName)
        {
            // obj is dynamic, so each property exists only once it is assigned below; callers
            // reading a header property must cope with it being absent when the project was not
            // found.
            dynamic obj = new DynamicModel(); //对象
            #region 获取在线询价项目信息
            // project.organization_id holds a comma-separated id list, and both sides are wrapped
            // in commas so that, for example, ",3,12," matches organization 12 but not 1 or 2.
            // listagg then joins the matched names, ordered by id. Each decode turns a numeric
            // code into a display label, and a code with no listed value yields null.
            var strSql = @"select online_pricing_project_id,project_name,project_code,u.oa_user_name, e.employee_name,
(select listagg(to_char(organization_name),',')within group (order by organization_id) from base_organization o where (','||project.organization_id||',') like ('%,'||o.organization_id||',%'))
as organization_name,
project.create_date,c.material_category_name,project.project_desc,currency.currency_name,
decode(quote_type,1,'到厂价',0,'出厂价') quote_type,
decode(quote_is_tax,1,'是',0,'否') quote_is_tax,
decode(project_type,0,'招标',1,'询价',2,'竞价',3,'竞争性谈判',4,'线上议标') project_type,
budget_price_sum,
decode(supplier_select_type,0,'邀请',1,'公开',2,'按采购类别定向') supplier_select_type,
decode(OPERATION_MODE,0,'线下',1,'线上') operation_mode,
MARGIN_FEE,BID_FILE_FEE,apply_end_date,bid_end_date,bid_open_date,
decode(is_bid_evaluation,0,'否',1,'是') is_bid_evaluation,
decode(IS_ONLINE_EVALUATION,0,'否',1,'是') is_online_evaluation
from buz_online_pricing_project project
left join base_user u on u.user_id = project.create_by
left join base_employee e on e.employee_id=u.user_id
left join base_material_category c on c.material_category_id=project.material_category_id
left join base_currency currency on currency.currency_id=project.project_currency
where online_pricing_project_id=:ProjectId";
            // The project id is passed as a bound OracleParameter rather than concatenated into
            // the SQL text.
            DataTable projectResult = OraHelper.ExecuteDataTable(strSql, OraHelper.EPSConnString,
                new OracleParameter(":ProjectId", projectId));
            // Only the first returned row is read; any further rows are ignored.
            if (projectResult.Rows.Count > 0)
            {
                //项目信息
                DataRow dRow = projectResult.Rows[0];
                obj.ProjectCode = dRow.GetString("project_code");
                obj.ProjectName = dRow.GetString("project_name");
                obj.CreateDate = dRow.GetDateTime("create_date");
                obj.CreateBy = dRow.GetString("employee_name");
                obj.OrganizationName = dRow.GetString("organization_name");
                obj.MaterialCategoryName = dRow.GetString("material_category_name");
                obj.ProjectDesc = dRow.GetString("project_desc");
                obj.CurrencyName = dRow.GetString("currency_name");
                obj.QuoteType = dRow.GetString("quote_type");
                obj.QuoteIsTax = dRow.GetString("quote_is_tax");
                // The id is read back from the row itself, not copied from the projectId argument.
                obj.OnlinePricingProjectId = dRow.GetInt32("online_pricing_project_id");
                obj.ProjectType = dRow.GetString("project_type");
                obj.BudgetPriceSum = dRow.GetDouble("budget_price_sum");
                obj.SupplierSelectType = dRow.GetString("supplier_select_type");
                obj.OperationMode = dRow.GetString("operation_mode");
                obj.MarginFee = dRow.GetDouble("MARGIN_FEE");
                obj.BidFileFee = dRow.GetString("BID_FILE_FEE");
                obj.ApplyEndDate = dRow.GetDateTime("apply_end_date");
                obj.BidEndDate = dRow.GetDateTime("bid_end_date");
                obj.BidOpenDate = dRow.GetDateTime("bid_open_date");
                obj.IsBidEvaluation = dRow.GetString("is_bid_evaluation");//评标开关
                obj.IsOnlineEvaluation = dRow.GetString("is_online_evaluation");//线上议标
                // oaUserName is written only on this path, so the ref value passes through
                // unchanged when no project row exists.
                oaUserName = dRow.GetString("oa_user_name");
            }
            #endregion
            #region 获取在线询价物料
            // Material lines are sorted by display_order so the list keeps the order set up for
            // display; unit and tax labels come from left joins and may be null.
            var strSql2 = @"select u.units_name,a.material_code,a.material_name,a.material_specification,a.material_count,a.delivery_date,
decode(budget_source,0,'合同价格库',1,'授标价格库',2,'手工录入') budget_source,
decode(budget_type,0,'上次采购价',1,'本年度加权平均',2,'上年度加权平均',3,'近二年加权平均',4,'近三年加权平均',5,'历史最低价',6,'计划采购价')budget_type,
material_budget_price,
BUDGET_DESC,
r.tax_show_value tax_rate,
material_desc,
decode(price_category,0,'标准价格',1,'寄售价格',2,'委外价格')price_category
 from buz_online_pri_pro_bid  a
left join base_units u on u.units_id=a.material_units_id
left join base_tax_Rate r on r.tax_id=a.tax_rate
                                where online_pricing_project_id=:ProjectId order by a.display_order";
            DataTable projectMaterialList = OraHelper.ExecuteDataTable(strSql2, OraHelper.EPSConnString,
                new OracleParameter(":ProjectId", projectId));
            // The Select is deferred, so rows are projected from the already-filled DataTable only
            // when ProjectBidList is enumerated. The items are anonymous objects, and consumers
            // must use these snake_case member names.
            var list = projectMaterialList
                .AsEnumerable()
                .Select(o1 => new
                {
                    material_code = o1.GetString("material_code"),
                    material_name = o1.GetString("material_name"),
                    material_count = o1.GetDouble("material_count"),
                    material_specification = o1.GetString("Material_Specification"),
                    units_name = o1.GetString("units_name"),
                    delivery_date = o1.GetDateTime("delivery_date"),
                    budget_source = o1.GetString("budget_source"),
                    budget_type = o1.GetString("budget_type"),
                    material_budget_price = o1.GetDouble("material_budget_price"),
                    budget_desc = o1.GetString("BUDGET_DESC"),
                    tax_rate = o1.GetString("tax_rate"),
                    material_desc = o1.GetString("material_desc"),
                    price_category = o1.GetString("price_category")
                });
            // This property is assigned even when the project query returned no row.
            obj.ProjectBidList = list;
            #endregion
            #region 获取在线询价供应商
            // strSql2 is reused for the supplier query, and select * fetches every column although
            // only four are projected below. Suppliers are ordered by their own id.
            strSql2 = @"select * from buz_online_pri_pro_sup where online_pricing_project_id=:ProjectId order by online_pri_pro_sup_id";
            DataTable projectSupTable = OraHelper.ExecuteDataTable(strSql2, OraHelper.EPSConnString,
                new OracleParameter(":ProjectId", projectId));
            var list2 = projectSupTable
                .AsEnumerable()
                .Select(delegate (DataRow o1)
                {
                    // Each supplier becomes an anonymous object with code, name, primary contact
                    // and mobile, read from the same DataRow.
                    var supplier = new
                    {
                        supplier_code = o1.GetString("supplier_code"),
                        supplier_name = o1.GetString("supplier_name"),
                        primary_contacter = o1.GetString("primary_contacter"),
                        contacter_mobile = o1.GetString("contacter_mobile"),
                    };
                    return supplier;
                });
            // Like the material list, this is a deferred enumerable over projectSupTable and is
            // set regardless of whether the header row was found.
            obj.ProjectSupList = list2;
            #endregion
            // The dynamic model is returned as object; callers read its properties dynamically or
            // serialize it.
            return obj;
        }

        #endregion
    }
}
