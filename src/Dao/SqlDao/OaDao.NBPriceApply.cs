/*
 * Gathers the data for auditing one price adjustment application from the EPS database and returns
 * it as a dynamic object. A header query joins buz_price_apply to employee, organization, material
 * category, supplier, currency and user tables, and SQL CASE expressions turn coded columns into
 * Chinese display labels. A second query reads the application's detail lines, which are projected
 * into anonymous objects and attached to the result. The creator's OA user name goes back to the
 * caller through the ref parameter rather than the returned object.
 */
using Eps.WebService.Helper;

using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WonderFramework.Common;

using Eps.WebService.Entity;
using System.Data.Common;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        protected override object GetNBPriceApplyAuditObj(int NBPriceApplyAuditId, ref string oaUserName)
        {
            dynamic result = new DynamicModel();
            //NB基本信息
            DataTable applyTable = SQLServerHelper.ExecuteDataTable(@"
            select adjust_code,adjust_name,o2.employee_name as create_by,o3.organization_name,o1.create_date,o4.material_category_name,o5.supplier_name,
            case when ADJUST_CUSTOM_TYPE=0 then '采购结果' when ADJUST_CUSTOM_TYPE=1  then '市场询价' end adjust_custom_type ,o6.currency_name,
			case when QUOTE_TYPE = 0 then '出厂价' when QUOTE_TYPE=1 then '到厂价' end QUOTE_TYPE,
			case when QUOTE_IS_TAX =0 then '否' when QUOTE_IS_TAX=1 then '是' end QUOTE_IS_TAX , ADJUST_DESC,o7.oa_user_name
            from buz_price_apply o1 
            left join base_employee o2 on o2.employee_id = o1.create_by
            left join base_organization o3 on o3.organization_id = o1.organization_id
            left join base_material_category o4 on o4.material_category_id = o1.material_category_id
            left join base_supplier o5 on o5.supplier_id = o1.supplier_id
            left join base_currency o6 on o6.currency_id = o1.DEFAULT_CURRENCY_ID
            left join base_user o7 on o7.user_id = o1.create_by
            where price_apply_id=@PriceApplyId", SQLServerHelper.EPSConnString, new SqlParameter("@PriceApplyId", NBPriceApplyAuditId));
            // When no header row matches, no header properties are set and oaUserName keeps the
            // value the caller passed in, but the detail query still runs.
            if (applyTable.Rows.Count > 0)
            {
                // Only the first row is read; any further rows returned for the same id are
                // ignored.
                var dr = applyTable.Rows[0];
                result.AdjustCode = dr.GetString("adjust_code");
                result.AdjustName = dr.GetString("adjust_name");
                result.CreateBy = dr.GetString("create_by");
                result.OrganizationName = dr.GetString("organization_name");
                result.CreateDate = dr.GetString("create_date");
                result.MaterialCategoryName = dr.GetString("material_category_name");
                result.SupplierName = dr.GetString("supplier_name");
                // AdjustCustomType, QuoteType and QuoteIsTax receive the labels built by the SQL
                // CASE expressions, not the stored codes; a code other than 0 or 1 makes the CASE
                // yield NULL.
                result.AdjustCustomType = dr.GetString("adjust_custom_type");
                result.CurrencyName = dr.GetString("currency_name");
                result.QuoteType = dr.GetString("QUOTE_TYPE");
                result.QuoteIsTax = dr.GetString("QUOTE_IS_TAX");

                result.AdjustDesc = dr.GetString("ADJUST_DESC");
                // oa_user_name comes from base_user joined on the application's create_by, through
                // a left join, so the column can be NULL when no matching user exists.
                oaUserName = dr.GetString("oa_user_name");
            }

            //NB明细
            DataTable detailTable = SQLServerHelper.ExecuteDataTable(@" 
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
             o1.MATERIAL_BUDGET_PRICE,o1.BUDGET_DESC,o1.MATERIAL_DESC,o1.DELIVERY_ADDRESS_NAME, o1.APPLY_PRICE,o4.tax_show_value
             from buz_price_apply_detail  o1
             left join base_units o2 on o2.units_id = o1.sub_material_units_id
             left join base_units o3 on o3.units_id = o1.material_units_id
             left join base_tax_rate o4 on o4.tax_id = o1.tax_rate
             where o1.price_apply_id=@PriceApplyId order by o1.price_apply_detail_id ", SQLServerHelper.EPSConnString, new SqlParameter("@PriceApplyId", NBPriceApplyAuditId));
           
          
            //将查询出来的datatable进行转化
            var detailList = detailTable.AsEnumerable().Select(o1=>new {
                material_code = o1.GetString("material_code"),
                material_name = o1.GetString("material_name"),
                material_model = o1.GetString("MATERIAL_SPECIFICATION"),
                sub_material_units_name = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                sub_material_count = o1.GetString("SUB_MATERIAL_COUNT"),
                material_units_name = o1.GetString("MATERIAL_UNITS_NAME"),
                material_count = o1.GetString("MATERIAL_COUNT"),
                delivery_date = o1.GetString("DELIVERY_DATE"),
                budget_source = o1.GetString("budget_source"),
                budget_type = o1.GetString("budget_type"),
                material_budget_price = o1.GetString("MATERIAL_BUDGET_PRICE"),
                budget_desc = o1.GetString("BUDGET_DESC"),
                material_desc = o1.GetString("MATERIAL_DESC"),
                delivery_address_name = o1.GetString("DELIVERY_ADDRESS_NAME"),
                apply_price = o1.GetString("APPLY_PRICE"),
                tax_value = o1.GetString("tax_show_value")
            });
            // The LINQ projection is deferred, so it runs over detailTable each time a consumer
            // enumerates ProjectBidList. Rows keep the order given by price_apply_detail_id, and
            // an application with no details yields an empty sequence.
            result.ProjectBidList = detailList;

            // The object is returned typed as object, so callers reach its properties only through
            // dynamic access.
            return result;
        }

    }
}
