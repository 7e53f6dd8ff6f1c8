/*
 * Gathers the data for auditing one purchase program from three parameterized queries on the EPS
 * connection: the program header, its material lines and its suppliers, all filtered by the same
 * program id. The rows are copied into one dynamic model, and the creator's OA user name goes back
 * through the ref parameter instead. The SQL turns coded columns into fixed text labels with CASE
 * expressions, so the model holds display text rather than codes. The three queries run in
 * sequence, and none uses another's result.
 */
using System.Data;
using Eps.WebService.Helper;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using WonderFramework.Common;
using System.Transactions;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {

        /// <summary>
        /// If no program row matches, none of the header properties are set and oaUserName keeps
        /// whatever value the caller passed in. The material and supplier queries still run and
        /// their lists are still attached to the model.
        /// </summary>
        protected override object GetPurchaseProgramAuditObj(int programId, ref string oaUserName)
        {
            dynamic result = new DynamicModel();

            // The STUFF/FOR XML PATH subquery turns the comma-separated organization_id text into
            // a comma-joined list of organization names. Both sides are wrapped in commas so only
            // whole ids match: ',3,12,' is like '%,3,%' but not like '%,13,%'. STUFF then removes
            // the leading comma. A code that no CASE branch lists yields NULL. Left joins keep the
            // program row even when its user, employee, role, currency or category row is missing.
            DataTable dtPurchaseProgram = SQLServerHelper.ExecuteDataTable(@"select c.employee_name,b.oa_user_name, e.organization_name create_by_dept_name,a.create_date,a.program_code,a.program_name,
  ( STUFF(( SELECT    ',' + organization_name
                          FROM       base_organization o where (','+a.organization_id+',') like ('%,'+cast(o.organization_id as nvarchar)+',%')
                         
                        FOR
                          XML PATH('')
                        ), 1, 1, '') ) 
as organization_name,
g.material_category_name,
case when a.pricing_type=1 then '询价' when a.pricing_type=0 then '招标' when a.pricing_type=3 then '竞争性谈判' when a.pricing_type=2 then '竞价' when a.pricing_type=10 then '线上议标'
  when a.pricing_type=4 then '议标' when a.pricing_type=5 then '单一来源' when a.pricing_type=6 then '内部采购' when a.pricing_type=7 then '协议采购' when a.pricing_type=8 then '跟标'
    when a.pricing_type=9 then '紧急采购' when a.pricing_type=11 then '零星采购' end pricing_type,
a.budget_amount,f.currency_name,
case when supplier_select_type=0 then '邀请' when supplier_select_type=1 then '公开' when supplier_select_type=2 then '按采购类别定向' end supplier_select_type,
  case when is_group_purchasing=0 then '自行采购' when is_group_purchasing=1 then '集中采购' end is_group_purchasing,program_desc
from buz_purchase_program a
left join base_user b on a.create_by=b.user_id
left join base_employee c on c.employee_id=a.create_by
left join base_r_business_role d on d.business_role_id=a.create_business_role
left join base_organization e on e.organization_id=d.organization_id
left join base_currency f on f.currency_id=a.currency_id
left join base_material_category g on g.material_category_id=a.material_category_id
where purchase_program_id=@PurchaseProgramId", SQLServerHelper.EPSConnString,
                new SqlParameter("@PurchaseProgramId", programId));

            if (dtPurchaseProgram.Rows.Count > 0)
            {
                // Only the first row is read; any further rows the joins produce are ignored.
                DataRow row = dtPurchaseProgram.Rows[0];

                result.EmployeeName = row.GetString("employee_name");
                result.CreateByDeptName = row.GetString("create_by_dept_name");

                result.CreateDate = row.GetDateTime("create_date");
                result.ProgramCode = row.GetString("program_code");

                result.ProgramName = row.GetString("program_name");
                result.OrganizationName = row.GetString("organization_name");

                result.MaterialCategoryName = row.GetString("material_category_name");
                result.PricingType = row.GetString("pricing_type");

                result.BudgetAmount = row.GetDouble("budget_amount");
                result.CurrencyName = row.GetString("currency_name");

                result.SupplierSelectType = row.GetString("supplier_select_type");
                result.IsGroupPurchasing = row.GetString("is_group_purchasing");

                result.ProgramDesc = row.GetString("program_desc");

                // This is the only place oaUserName is assigned, so it changes only when a program
                // row exists.
                oaUserName = row.GetString("oa_user_name");
            }

            // Material lines come back sorted by display_order. A material_source code that no
            // CASE branch lists gives NULL for that label.
            var dtMatList = SQLServerHelper.ExecuteDataTable(
@"select a.display_order,material_code,material_name,material_specification,b.units_name sub_material_units_name,c.units_name material_units_name,a.sub_material_count,
a.material_count,a.delivery_date,d.organization_name need_organization_name,delivery_address_name,e.tax_show_value tax_rate,a.material_desc,
case when a.material_source=0 then '系统物料库' when a.material_source=2 then '采购申请' when a.material_source=18 then '手工添加' when a.material_source=19 then '外部导入' end material_source
 from buz_purchase_program_material a
left join base_units b on a.sub_material_units_id=b.units_id
left join base_units c on c.units_id=a.material_units_id
left join base_organization d on d.organization_id=a.need_organization_id
left join base_tax_rate e on e.tax_id=a.tax_rate
where purchase_program_id=@PurchaseProgramId order by a.DISPLAY_ORDER", SQLServerHelper.EPSConnString,
                new SqlParameter("@PurchaseProgramId", programId));
            // The query expression is deferred, so each row is projected only when the caller
            // enumerates PurchaseProgramMaterialList, not at this point. The captured DataTable
            // stays referenced until then.
            var materialList = from o1 in dtMatList.AsEnumerable()
                                     select new
                                     {
                                         DisplayOrder = o1.GetInt32("display_order"),
                                         MaterialCode = o1.GetString("material_code"),
                                         MaterialName = o1.GetString("material_name"),
                                         MaterialSpecification = o1.GetString("material_specification"),
                                         SubMaterialUnitsName = o1.GetString("sub_material_units_name"),
                                         MaterialUnitsName = o1.GetString("material_units_name"),
                                         SubMaterialCount = o1.GetDouble("sub_material_count"),
                                         MaterialCount = o1.GetDouble("material_count"),
                                         DeliveryDate = o1.GetDateTime("delivery_date"),
                                         NeedOrganizationName = o1.GetString("need_organization_name"),
                                         DeliveryAddressName = o1.GetString("delivery_address_name"),
                                         TaxRate = o1.GetString("tax_rate"),
                                         MaterialDesc = o1.GetString("material_desc"),
                                         MaterialSource = o1.GetString("material_source"),
                                     };

            result.PurchaseProgramMaterialList = materialList;


            // Suppliers are ordered by purchase_program_supplier_id. Any supplier_source code not
            // listed in the CASE gives a NULL label.
            var dtSupList = SQLServerHelper.ExecuteDataTable(
@"select supplier_code,supplier_name,primary_contacter,contacter_mobile,
case when supplier_source=0 then '定价计划' when supplier_source=1 then '货源供应商' 
  when supplier_source=2 then '系统添加' when supplier_source=3 then '手工添加' end supplier_source
from buz_purchase_program_supplier a
where purchase_program_id=@PurchaseProgramId order by purchase_program_supplier_id", SQLServerHelper.EPSConnString,
                new SqlParameter("@PurchaseProgramId", programId));

            // Like the material list, this projection is deferred until the list is enumerated.
            var supplierList = from o1 in dtSupList.AsEnumerable()
                                     select new
                                     {
                                         SupplierCode = o1.GetString("supplier_code"),
                                         SupplierName = o1.GetString("supplier_name"),
                                         PrimaryContacter = o1.GetString("primary_contacter"),
                                         ContacterMobile = o1.GetString("contacter_mobile"),
                                         SupplierSource = o1.GetString("supplier_source"),
                                     };

            result.PurchaseProgramSupplierList = supplierList;
            // The header properties exist only when a program row was found, but both list
            // properties are always present, possibly empty.
            return result;
        }
    }
}
