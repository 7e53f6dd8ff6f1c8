/*
 * Loads one price-apply record and its detail lines from the EPS Oracle database and packs them
 * into a single dynamic object for an audit view. A header query, left-joined to the user,
 * employee, organization, material-category and pricing-project tables, fills the scalar fields
 * and reports the creator's OA user name through a ref parameter. A second query with the same id
 * fills the detail list. Both queries bind the id as the named parameter ":PriectApplyId".
 */
using System.Data;
using System.Data.OracleClient;
using WonderFramework.Common;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns the dynamic object with header fields plus ProjectBidList. oaUserName is only
        /// overwritten when the header row exists; otherwise the caller's value is left as it was.
        /// </summary>
        protected override object GetFollowPriceApplyAuditObj(int FollowPriceApplyAuditId, ref string oaUserName)
        {
            // Properties are added as they are assigned, so which members exist on the result
            // depends on whether the header row was found.
            dynamic Obj = new DynamicModel();

            //查询询报价 市场单列表
            DataTable dt = OraHelper.ExecuteDataTable(@"
               select adjust_name,adjust_code,o2.oa_user_name,o3.employee_name,o4.organization_name,o1.create_date,o5.material_category_name, o6.project_name,o6.project_code,o6.project_complete_date,o7.employee_name as send_notice_by,
               o1.adjust_desc from buz_price_apply o1 
               left join base_user o2 on o2.user_id = o1.create_by
               left join base_employee o3 on o3.employee_id = o1.create_by
               left join base_organization o4 on o4.organization_id = o1.organization_id
               left join base_material_category o5 on o5.material_category_id = o1.material_category_id
               left join buz_online_pricing_project o6 on o6.online_pricing_project_id= o1.pricing_project_id
               left join base_employee o7 on o7.employee_id = o1.send_notice_by
               where price_apply_id=:PriectApplyId", OraHelper.EPSConnString,
               new OracleParameter(":PriectApplyId", FollowPriceApplyAuditId));
            // With no matching apply row, none of the header properties are set and the result
            // carries only ProjectBidList, which will then be empty as well.
            if (dt.Rows.Count > 0)
            {
               // Only the first row is read; the filter is on price_apply_id alone.
               DataRow objrow = dt.Rows[0];
               Obj.AdjustName = objrow.GetString("adjust_name");
               Obj.AdjustCode = objrow.GetString("adjust_code");
               Obj.EmployeeName = objrow.GetString("employee_name");
               Obj.OrganizationName = objrow.GetString("organization_name");
               // The date comes back through GetString, so its text format is whatever that helper
               // produces, not a formatted date.
               Obj.CreateDate = objrow.GetString("create_date");
               Obj.MaterialCategoryName = objrow.GetString("material_category_name");
               Obj.ProjectName = objrow.GetString("project_name");
               Obj.ProjectCode = objrow.GetString("project_code");
               Obj.ProjectCompleteDate = objrow.GetString("project_complete_date");
               // send_notice_by is the aliased name of the second employee join (o7), not o3's
               // creator name.
               Obj.SendNoticeBy = objrow.GetString("send_notice_by");
               Obj.AdjustDesc = objrow.GetString("adjust_desc");
               // Taken from base_user joined on create_by, so this is the creator's OA account
               // name.
               oaUserName = objrow.GetString("oa_user_name");
            }

            //查询询报价 市场单明细列表
            DataTable dtDetail = OraHelper.ExecuteDataTable(@"
             select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.MATERIAL_COUNT,o1.DELIVERY_DATE, 
             decode(o1.BUDGET_SOURCE,0,'合同价格库',1,'授标价格库',2,'手工录入') budget_source,
             decode(budget_type,0,'上次采购价',1,'本年度加权平均',2,'上年度加权平均',3,'近二年加权平均',4,'近三年加权平均',5,'历史最低价',6,'计划采购价')budget_type,
             o1.MATERIAL_BUDGET_PRICE,o1.BUDGET_DESC, o1.APPLY_PRICE,o4.tax_show_value,o1.DELIVERY_ADDRESS_NAME,o5.supplier_name,o1.MATERIAL_DESC
             from buz_price_apply_detail  o1
             left join base_units o2 on o2.units_id = o1.sub_material_units_id
             left join base_units o3 on o3.units_id = o1.material_units_id
             left join base_tax_rate o4 on o4.tax_id = o1.tax_rate
             left join base_supplier o5 on o5.supplier_id = o1.supplier_id
             where o1.price_apply_id=:PriectApplyId order by o1.price_apply_detail_id ", OraHelper.EPSConnString,
             new OracleParameter(":PriectApplyId", FollowPriceApplyAuditId));

            // The detail rows arrive ordered by price_apply_detail_id. BUDGET_SOURCE and
            // budget_type codes were turned into display labels by Oracle DECODE, which yields
            // null for any code not listed. The LINQ projection is deferred and runs each time
            // ProjectBidList is enumerated, over the already-filled DataTable.
            var detailList = from o1 in dtDetail.AsEnumerable()
                           select new
                           {
                              // Every column, including counts and prices, is read as a string.
                              // The anonymous-type member names become the keys consumers see.
                              material_code = o1.GetString("material_code"),
                              material_name = o1.GetString("material_name"),
                              material_specification = o1.GetString("MATERIAL_SPECIFICATION"),
                              sub_material_units_name = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                              SUB_MATERIAL_COUNT = o1.GetString("SUB_MATERIAL_COUNT"),
                              material_units_name = o1.GetString("MATERIAL_UNITS_NAME"),
                              material_count = o1.GetString("MATERIAL_COUNT"),
                              delivery_date = o1.GetString("DELIVERY_DATE"),
                              budget_source = o1.GetString("budget_source"),
                              budget_type = o1.GetString("budget_type"),
                              material_budget_price = o1.GetString("MATERIAL_BUDGET_PRICE"),
                              budget_desc = o1.GetString("BUDGET_DESC"),
                              apply_price = o1.GetString("APPLY_PRICE"),
                              tax_rate = o1.GetString("tax_show_value"),
                              delivery_address_name = o1.GetString("DELIVERY_ADDRESS_NAME"),
                              supplier_name = o1.GetString("supplier_name"),
                              material_desc = o1.GetString("MATERIAL_DESC")
                           };
            // Stores the unevaluated query, not a materialized list.
            Obj.ProjectBidList = detailList;
            // Returned as object, so callers reach the fields only through dynamic access or
            // serialization.
            return Obj;
        }
    }
}
