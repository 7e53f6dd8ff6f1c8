/*
 * Loads one follow-price apply record from the EPS SQL Server database and shapes it for an OA
 * approval form. A header query fills scalar properties on a dynamic result and passes the
 * creator's OA user name back through the ref parameter. A detail query then turns each line item
 * into an entry of ProjectBidList. Both queries filter on the same id through a parameter named
 * @PriectApplyId.
 */
using Eps.WebService.Helper;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    /// <summary>
    /// OA Dao
    /// </summary>
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// 取得跟价申请审批单据
        /// </summary>
        protected override dynamic GetFollowPriceApplyAuditObj(int FollowPriceApplyAuditId, ref string oaUserName)
        {
            // The property names assigned below are the shape the caller receives, so renaming one
            // changes the returned object.
            dynamic result = new DynamicModel();

            // All joins are left joins, so a missing user, employee, organization, category or
            // project leaves the header row in place and only blanks those columns. base_employee
            // is joined twice; the second copy is aliased send_notice_by so its employee_name
            // column stays distinct from the creator's.
            string Sql = @"
               select adjust_name,adjust_code,o2.oa_user_name,o3.employee_name,o4.organization_name,o1.create_date,o5.material_category_name, o6.project_name,o6.project_code,o6.project_complete_date,o7.employee_name as send_notice_by,
               o1.adjust_desc from buz_price_apply o1 
               left join base_user o2 on o2.user_id = o1.create_by
               left join base_employee o3 on o3.employee_id = o1.create_by
               left join base_organization o4 on o4.organization_id = o1.organization_id
               left join base_material_category o5 on o5.material_category_id = o1.material_category_id
               left join buz_online_pricing_project o6 on o6.online_pricing_project_id= o1.pricing_project_id
               left join base_employee o7 on o7.employee_id = o1.send_notice_by
               where price_apply_id=@PriectApplyId";


            DataTable dataTable = SQLServerHelper.ExecuteDataTable(Sql, SQLServerHelper.EPSConnString,
                new SqlParameter("@PriectApplyId", FollowPriceApplyAuditId));

            // Only the first matching row is read. With no match, no header properties are set and
            // oaUserName keeps whatever value the caller passed in.
            if (dataTable.Rows.Count > 0)
            {
                DataRow dataRow = dataTable.Rows[0];
                result.AdjustName = dataRow.GetString("adjust_name");
                result.AdjustCode = dataRow.GetString("adjust_code");
                result.EmployeeName = dataRow.GetString("employee_name");
                result.OrganizationName = dataRow.GetString("organization_name");
                result.CreateDate = dataRow.GetString("create_date");
                result.MaterialCategoryName = dataRow.GetString("material_category_name");
                result.ProjectName = dataRow.GetString("project_name");
                result.ProjectCode = dataRow.GetString("project_code");
                result.ProjectCompleteDate = dataRow.GetString("project_complete_date");
                result.SendNoticeBy = dataRow.GetString("send_notice_by");
                result.AdjustDesc = dataRow.GetString("adjust_desc");

                // The creator's OA login name is returned through the ref parameter instead of as
                // a property of result.
                oaUserName = dataRow.GetString("oa_user_name");
            }


            // The CASE expressions turn BUDGET_SOURCE codes 0–2 and budget_type codes 0–6 into
            // display labels. They have no ELSE, so any other code yields NULL. Rows are ordered
            // by detail id, so lines keep their entry order.
            Sql = @"
             select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.MATERIAL_COUNT,o1.DELIVERY_DATE, 
            case when o1.BUDGET_SOURCE=0 then'合同价格库'  when o1.BUDGET_SOURCE=1 then'授标价格库' when o1.BUDGET_SOURCE=2 then'手工录入' end budget_source,
             case 
                when budget_type=0 then '上次采购价'
                when budget_type=1 then '本年度加权平均'
                when budget_type=2 then '上年度加权平均'
                when budget_type=3 then '近二年加权平均'
                when budget_type=4 then '近三年加权平均'
                when budget_type=5 then '历史最低价'
                when budget_type=6 then '计划采购价'  end budget_type,
             o1.MATERIAL_BUDGET_PRICE,o1.BUDGET_DESC, o1.APPLY_PRICE,o4.tax_show_value,o1.DELIVERY_ADDRESS_NAME,o5.supplier_name,o1.MATERIAL_DESC
             from buz_price_apply_detail  o1
             left join base_units o2 on o2.units_id = o1.sub_material_units_id
             left join base_units o3 on o3.units_id = o1.material_units_id
             left join base_tax_rate o4 on o4.tax_id = o1.tax_rate
             left join base_supplier o5 on o5.supplier_id = o1.supplier_id
             where o1.price_apply_id=@PriectApplyId order by o1.price_apply_detail_id ";

            // This query runs even when the header lookup found nothing, so an unknown id still
            // returns a result with a detail list.
            DataTable dt = SQLServerHelper.ExecuteDataTable(Sql, SQLServerHelper.EPSConnString,
                new SqlParameter("@PriectApplyId", FollowPriceApplyAuditId));
            // Select is deferred, so rows are projected each time the caller enumerates the list.
            // Every field, including counts, prices and the delivery date, is read as a string.
            // With no detail rows the sequence is empty, not null.
            result.ProjectBidList = dt.AsEnumerable().Select(o1 => new
            {
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialSpecification = o1.GetString("MATERIAL_SPECIFICATION"),
                SubMaterialUnitName = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                SubMaterialCount = o1.GetString("SUB_MATERIAL_COUNT"),
                MaterialUnitName = o1.GetString("MATERIAL_UNITS_NAME"),
                MaterialCount = o1.GetString("MATERIAL_COUNT"),
                DeliveryDateStr = o1.GetString("DELIVERY_DATE"),
                BudgetSourceDesc = o1.GetString("budget_source"),
                BudgetTypeDesc = o1.GetString("budget_type"),
                MaterialBudgetUnitPrice = o1.GetString("MATERIAL_BUDGET_PRICE"),
                BudgetDesc = o1.GetString("BUDGET_DESC"),
                ApplyUnitPrice = o1.GetString("APPLY_PRICE"),
                TaxRate = o1.GetString("tax_show_value"),
                DeliveryAddressName = o1.GetString("DELIVERY_ADDRESS_NAME"),
                SupplierName = o1.GetString("supplier_name"),
                MaterialDesc = o1.GetString("MATERIAL_DESC")
            });

            return result;
        }
    }
}
