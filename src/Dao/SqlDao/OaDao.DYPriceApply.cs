/*
 * Collects one price adjustment application for an OA audit request and returns it as a dynamic
 * object. A header query fills the object's summary properties and hands the creator's OA user
 * name back through the ref argument. A second query over the application's detail rows fills
 * ProjectBidList. Both queries filter on the same application id and run against the EPS
 * connection string.
 */
namespace Eps.WebService.Dao.SqlDao
{
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Web;
    using Newtonsoft.Json;
    using Eps.WebService.Helper;
    using WonderFramework.Common;
    using Eps.WebService.Model;
    using Eps.WebService;
    using Quartz.Util;
    using System.Text;
    using Newtonsoft.Json.Linq;

    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns a DynamicModel with a fixed set of property names for the audit payload;
        /// oaUserName is written only when the header row exists.
        /// </summary>
        protected override object GetDYPriceApplyAuditObj(int DYPriceApplyAuditId, ref string oaUserName)
        {
            dynamic obj = new DynamicModel();

            // One parameter array serves both queries, so the header and the detail lines always
            // come from the same application id.
            SqlParameter[] parameter =
            {
                new SqlParameter("@PriceApplyId",DYPriceApplyAuditId)
            };
            // Left joins keep the application row even when its creator, organization, category,
            // supplier, currency or user lookup is missing; those columns then come back null.
            // Each CASE turns a stored code into display text, and a code outside the listed
            // values gives NULL because no ELSE branch exists.
            DataTable dtApply = SQLServerHelper.ExecuteDataTable(@"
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
            where price_apply_id=@PriceApplyId", SQLServerHelper.EPSConnString, parameter);
            // With no matching application, no header properties are set on obj and the caller's
            // oaUserName keeps its incoming value, yet the detail query below still runs.
            if (dtApply.Rows.Count > 0)
            {
                // Only the first row is read, since the filter is on the application id.
                DataRow row = dtApply.Rows[0];
                obj.AdjustCode = row.GetString("adjust_code");
                obj.AdjustName = row.GetString("adjust_name");
                obj.CreateBy = row.GetString("create_by");
                obj.OrganizationName = row.GetString("organization_name");
                obj.CreateDate = row.GetString("create_date");
                obj.MaterialCategoryName = row.GetString("material_category_name");
                obj.SupplierName = row.GetString("supplier_name");
                obj.AdjustCustomType = row.GetString("adjust_custom_type");
                obj.CurrencyName = row.GetString("currency_name");
                obj.QuoteType = row.GetString("QUOTE_TYPE");
                obj.QuoteIsTax= row.GetString("QUOTE_IS_TAX");
                obj.AdjustDesc = row.GetString("ADJUST_DESC");
                // This is the OA account of the employee who created the application, found by
                // matching base_user.user_id to create_by.
                oaUserName = row.GetString("oa_user_name");
            }
            // Rows are ordered by detail id so lines keep the order they were stored in;
            // budget_source and budget_type are mapped to text in the same way as the header
            // codes.
            DataTable dt = SQLServerHelper.ExecuteDataTable(@" 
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
             where o1.price_apply_id=@PriceApplyId order by o1.price_apply_detail_id ", SQLServerHelper.EPSConnString, parameter);
            // Select is deferred, so the anonymous line objects are built only when ProjectBidList
            // is enumerated, for example during serialization. Every field is read through
            // GetString, quantities and prices included.
            obj.ProjectBidList = dt.AsEnumerable().Select(o1 => new
            {
                materialCode = o1.GetString("material_code"),
                materialName = o1.GetString("material_name"),
                materiaSspecifications = o1.GetString("MATERIAL_SPECIFICATION"),
                subUnitName = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                subQuantity = o1.GetString("SUB_MATERIAL_COUNT"),
                unit = o1.GetString("MATERIAL_UNITS_NAME"),
                quantity = o1.GetString("MATERIAL_COUNT"),
                needTime = o1.GetString("DELIVERY_DATE"),
                budgetSource=o1.GetString("budget_source"),
                budgetType= o1.GetString("budget_type"),
                budget = o1.GetString("MATERIAL_BUDGET_PRICE"),
                budgetRemark = o1.GetString("BUDGET_DESC"),
                remark = o1.GetString("MATERIAL_DESC"),
                deliveryAddress = o1.GetString("DELIVERY_ADDRESS_NAME"),
                currencyPrice = o1.GetString("APPLY_PRICE"),
                taxRate = o1.GetString("tax_show_value"),
            });
            // The caller receives obj, and the detail list is still bound to dt.
            return obj;
        }

    }
}
