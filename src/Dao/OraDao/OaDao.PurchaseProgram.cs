/*
 * Builds the data for an approval request on one purchase program by running three Oracle queries
 * keyed by the same program id. The first query fills header fields on a dynamic model and returns
 * the creator's OA user name through the ref parameter. The second and third queries attach the
 * program's material lines and supplier lines as lists. Numeric codes such as pricing type,
 * supplier selection, purchasing mode and source are turned into display labels inside the SQL, so
 * callers receive text rather than codes.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using Eps.WebService.Helper;
using WonderFramework.Common;


namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns the dynamic model as Object; oaUserName is overwritten only when the program row
        /// exists, otherwise the caller's value is left as passed in.
        /// </summary>
        protected override Object GetPurchaseProgramAuditObj(int programId, ref string oaUserName)
        {


            dynamic modelOa = new DynamicModel();

            // The program's organization_id column can hold several comma-separated ids; wrapping
            // it and each candidate id in commas means "3,12" becomes ",3,12,", which matches
            // ",12," but not ",1,". The matching names are joined with commas in ascending id
            // order. A code with no CASE branch yields null.
            DataTable programTable = OraHelper.ExecuteDataTable(@"select c.employee_name,b.oa_user_name, e.organization_name create_by_dept_name,a.create_date,a.program_code,a.program_name,
   (SELECT listagg(to_char(organization_name), ',') within GROUP(ORDER BY organization_id)
                        FROM base_organization oo
                        WHERE (',' || a.organization_id || ',') LIKE
                              ('%,' || oo.organization_id || ',%')) AS organization_name,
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
where purchase_program_id=:PurchaseProgramId", OraHelper.EPSConnString,
              new OracleParameter { ParameterName = ":PurchaseProgramId", Value = programId });


            // When no program row exists, the header properties and oaUserName are not set, but
            // the material and supplier queries below still run and their lists are still
            // attached.
            if (programTable.Rows.Count > 0)
            {

                DataRow row = programTable.Rows[0];

                modelOa.EmployeeName = row.GetString("employee_name");
                modelOa.CreateByDeptName = row.GetString("create_by_dept_name");
                modelOa.CreateDate = row.GetDateTime("create_date");
                modelOa.ProgramCode = row.GetString("program_code");
                modelOa.ProgramName = row.GetString("program_name");
                modelOa.OrganizationName = row.GetString("organization_name");
                modelOa.MaterialCategoryName = row.GetString("material_category_name");
                modelOa.PricingType = row.GetString("pricing_type");
                modelOa.BudgetAmount = row.GetDouble("budget_amount");
                modelOa.CurrencyName = row.GetString("currency_name");
                modelOa.SupplierSelectType = row.GetString("supplier_select_type");
                modelOa.IsGroupPurchasing = row.GetString("is_group_purchasing");
                modelOa.ProgramDesc = row.GetString("program_desc");
                // Comes from the base_user row joined on the program's create_by, so it is empty
                // or null when that user row is missing.
                oaUserName = row.GetString("oa_user_name");
            }
            // Material lines are ordered by display_order so the list keeps its on-screen order.
            // Tax rate is read as the rate table's display value, not the stored id, and unmapped
            // material_source codes come back null.
            DataTable materialTable = OraHelper.ExecuteDataTable(@"select a.display_order,material_code,material_name,material_specification,b.units_name sub_material_units_name,c.units_name material_units_name,a.sub_material_count,
a.material_count,a.delivery_date,d.organization_name need_organization_name,delivery_address_name,e.tax_show_value tax_rate,a.material_desc,
case when a.material_source=0 then '系统物料库' when a.material_source=2 then '采购申请' when a.material_source=18 then '手工添加' when a.material_source=19 then '外部导入' end material_source
 from buz_purchase_program_material a
left join base_units b on a.sub_material_units_id=b.units_id
left join base_units c on c.units_id=a.material_units_id
left join base_organization d on d.organization_id=a.need_organization_id
left join base_tax_rate e on e.tax_id=a.tax_rate
where purchase_program_id=:PurchaseProgramId order by a.DISPLAY_ORDER", OraHelper.EPSConnString,
              new OracleParameter { ParameterName = ":PurchaseProgramId", Value = programId });


            // Select without ToList builds a deferred sequence, so the rows are converted each
            // time a consumer enumerates it rather than here. The upper-case anonymous property
            // names become the field names consumers see.
            var materialList = materialTable.AsEnumerable().Select(o1 => new
            {
                DISPLAY_ORDER = o1.GetInt32("display_order"),
                MATERIAL_CODE = o1.GetString("material_code"),
                MATERIAL_NAME = o1.GetString("material_name"),
                MATERIAL_SPECIFICATION = o1.GetString("material_specification"),
                SUB_MATERIAL_UNITS_NAME = o1.GetString("sub_material_units_name"),
                MATERIAL_UNITS_NAME = o1.GetString("material_units_name"),
                SUB_MATERIAL_COUNT = o1.GetDouble("sub_material_count"),
                MATERIAL_COUNT = o1.GetDouble("material_count"),
                DELIVERY_DATE = o1.GetDateTime("delivery_date"),
                NEED_ORGANIZATION_NAME = o1.GetString("need_organization_name"),
                DELIVERY_ADDRESS_NAME = o1.GetString("delivery_address_name"),
                TAX_RATE = o1.GetString("tax_rate"),
                MATERIAL_DESC = o1.GetString("material_desc"),
                MATERIAL_SOURCE = o1.GetString("material_source"),

            });



            // Assigned whether or not any material rows were found, so an empty program gives an
            // empty sequence rather than a missing property.
            modelOa.PurchaseProgramMaterialList = materialList;

            // Suppliers are ordered by their own row id, which gives a stable order across calls.
            // Unmapped supplier_source codes yield null.
            DataTable supplierTable = OraHelper.ExecuteDataTable(@"select supplier_code,supplier_name,primary_contacter,contacter_mobile,
case when supplier_source=0 then '定价计划' when supplier_source=1 then '货源供应商' 
  when supplier_source=2 then '系统添加' when supplier_source=3 then '手工添加' end supplier_source
from buz_purchase_program_supplier a
where purchase_program_id=:PurchaseProgramId order by purchase_program_supplier_id", OraHelper.EPSConnString,
             new OracleParameter { ParameterName = ":PurchaseProgramId", Value = programId });


            // Like the material list, this projection is deferred and runs when the list is
            // enumerated.
            var supplierList = supplierTable.AsEnumerable().Select(o1 => new
            {
                SUPPLIER_CODE = o1.GetString("supplier_code"),
                SUPPLIER_NAME = o1.GetString("supplier_name"),
                PRIMARY_CONTACTER = o1.GetString("primary_contacter"),
                CONTACTER_MOBILE = o1.GetString("contacter_mobile"),
                SUPPLIER_SOURCE = o1.GetString("supplier_source"),
            });

            modelOa.PurchaseProgramSupplierList = supplierList;

            // Header fields, both lists and the ref user name together make up the whole result of
            // this method.
            return modelOa;

        }


    }
}
