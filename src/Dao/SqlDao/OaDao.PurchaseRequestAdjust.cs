/*
 * Builds the data for approving a material purchase request adjustment, keyed by its id, as one
 * dynamic object. A header query joins the adjustment to its plan type, organizations, material
 * category and creator, and copies the fields onto a DynamicModel. The creator's OA user name goes
 * back to the caller through the ref parameter. A second query loads the detail lines in
 * line-number order and attaches them to the same object as a list property.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao: IOaDao
    {
        //物料采购申请调整
        protected override dynamic GetPurchaseRequestAdjustAuditObj(int purchaseRequestAdjustId,ref string oaUserName)
        {
            dynamic obj = new DynamicModel();
            // Every lookup is a left join, so the header row still comes back when a type,
            // organization, category, employee, role or user is missing; those columns are then
            // null.
            var dtPurchaseReqAdjust = SQLServerHelper.ExecuteDataTable(@"select i.oa_user_name,a.adjust_code,a.adjust_name,a.adjust_date,b.plan_type_name,
c.organization_name,d.organization_name as need_organization_name,e.material_category_name,f.employee_name,
h.organization_name as create_by_dept_name,a.create_date,a.adjust_desc
from buz_purchase_request_adjust a
left join buz_type_define b on a.TYPE_DEFINE_ID=b.TYPE_DEFINE_ID
left join base_organization c on c.organization_id=a.organization_id
left join base_organization d on d.organization_id=a.need_organization_id
left join base_material_category e on e.material_category_id=a.material_category_id
left join base_employee f on f.employee_id=a.create_by
left join base_R_business_role g on g.business_role_id=a.create_business_role
left join base_organization h on h.organization_id=g.organization_id
left join base_user i on i.user_id=a.create_by
where a.purchase_request_adjust_id=@PurchaseRequestAdjustId", SQLServerHelper.EPSConnString, new SqlParameter("@PurchaseRequestAdjustId", purchaseRequestAdjustId));
            // If no adjustment has this id, none of the header properties are set and oaUserName
            // keeps the value the caller passed in. The detail query below still runs and yields
            // an empty list.
            if (dtPurchaseReqAdjust.Rows.Count > 0)
            {
                var row = dtPurchaseReqAdjust.Rows[0];
                obj.AdjustCode = row.GetString("adjust_code");
                obj.AdjustName = row.GetString("adjust_name");
                obj.AdjustDate = row.GetDateTime("adjust_date");
                obj.PlanTypeName = row.GetString("plan_type_name");
                obj.OrganizationName = row.GetString("organization_name");
                obj.NeedOrganizationName = row.GetString("need_organization_name");
                obj.MaterialCategoryName = row.GetString("material_category_name");
                // CreateBy holds the creator's employee name, not the create_by id.
                obj.CreateBy = row.GetString("employee_name");
                // The department comes from the business role recorded at creation
                // (create_business_role) and that role's organization, not from the employee
                // record.
                obj.CreateByDeptName = row.GetString("create_by_dept_name");
                obj.AdjustDesc = row.GetString("adjust_desc");
                obj.CreateDate = row.GetDateTime("create_date");
                // Read from base_user, which is joined on the same create_by id as the employee.
                oaUserName = row.GetString("oa_user_name");
            }
            // The CASE turns source codes 0, 19, 18, 3 and 22 into display labels, and any other
            // code gives NULL. Units are joined twice, once for the main unit and once for the sub
            // unit. tax_rate is returned as the tax's display value, looked up by the id stored on
            // the detail line.
            var dtPurchaseReq = SQLServerHelper.ExecuteDataTable(@"select a.material_code,a.material_name,a.material_specification,a.material_budget_price,a.delivery_date,a.material_count,
case when a.material_source=0 then '物料库' when a.material_source=19 then '导入' when a.material_source=18 then '手工添加'
  when a.material_source=3 then '退回的申请单' when a.material_source=22 then '拒绝申请明细' end material_source,
a.line_number,b.units_name material_units_name,c.units_name sub_material_units_name,a.delivery_address_name,a.material_desc,a.supplier_name,
a.material_price,d.tax_show_value as tax_rate,e.organization_name need_organization_name,f.material_category_name
from buz_purchase_req_adjust_det a 
left join base_units b on a.material_units_id=b.units_id
left join base_units c on a.sub_material_units_id=c.units_id
left join base_tax_Rate d on d.tax_id=a.tax_rate
left join base_organization e on a.need_organization_id=e.organization_id
left join base_material_category f on f.material_category_id=a.material_category_id
where a.purchase_request_adjust_id=@PurchaseRequestAdjustId order by line_number",
                SQLServerHelper.EPSConnString, new SqlParameter("@PurchaseRequestAdjustId", purchaseRequestAdjustId));
            // The LINQ query runs lazily, so rows become anonymous objects only when a consumer
            // enumerates the property, and it keeps a reference to dtPurchaseReq. Their order
            // follows the SQL order by line_number.
            obj.PurchaseReqAdjustDetList = from o1 in dtPurchaseReq.AsEnumerable()
                                           select new
                                           {
                                               // Each Get call reads one column of the current
                                               // detail row by the alias given in the SELECT, so a
                                               // renamed SQL alias has to be renamed here too.
                                               LineNumber = o1.GetInt32("line_number"),
                                               MaterialCode = o1.GetString("material_code"),
                                               MaterialName = o1.GetString("material_name"),
                                               MaterialSpecification = o1.GetString("material_specification"),
                                               MaterialBudgetPrice = o1.GetDouble("material_budget_price"),
                                               DeliveryDate = o1.GetDateTime("delivery_date"),
                                               MaterialCount = o1.GetDouble("material_count"),
                                               MaterialSource = o1.GetString("material_source"),
                                               MaterialUnitsName = o1.GetString("material_units_name"),
                                               SubMaterialUnitsName = o1.GetString("sub_material_units_name"),
                                               DeliveryAddressName = o1.GetString("delivery_address_name"),
                                               MaterialDesc = o1.GetString("material_desc"),
                                               SupplierName = o1.GetString("supplier_name"),
                                               MaterialPrice = o1.GetDouble("material_price"),
                                               TaxRate = o1.GetString("tax_rate"),
                                               NeedOrganizationName=o1.GetString("need_organization_name"),
                                               MaterialCategoryName=o1.GetString("material_category_name")
                                           };
            // The header fields, when found, and PurchaseReqAdjustDetList are returned together on
            // the one object.
            return obj;
        }
    }
}
