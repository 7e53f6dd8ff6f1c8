/*
 * Builds the data for an approval form for one price application by running two SQL Server queries
 * on the EPS connection, both keyed by the same id. The first query reads the header row and joins
 * in display names for creator, organization, material category, supplier, currency and OA user.
 * It also turns coded columns into Chinese labels inside SQL. The second query reads the detail
 * lines in detail-id order. Header values go onto a dynamic object, the detail rows become a
 * sequence of anonymous objects under ProjectBidList, and the creator's OA user name is returned
 * through the ref parameter.
 */
using Eps.WebService.Helper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    /// <summary>
    /// OA
    /// </summary>
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// 获取询价公告审批单据数据
        /// </summary>
        /// <param name="LXPriceApplyAuditId">价格申请表主键</param>
        /// <returns></returns>
        protected override dynamic GetLXPriceApplyAuditObj(int LXPriceApplyAuditId, ref string oaUserName)
        {
            // DynamicModel takes properties assigned by name, so its shape depends on which
            // branches below run.
            dynamic dynObj = new DynamicModel();

            //主表
            var dtMasters = SQLServerHelper.ExecuteDataTable(@"
            select adjust_code,adjust_name,o2.employee_name as create_by,o3.organization_name,o1.create_date,o4.material_category_name,o5.supplier_name,
            case when ADJUST_CUSTOM_TYPE=0 then '采购结果' when ADJUST_CUSTOM_TYPE=1  then '市场询价' end adjust_custom_type ,o6.currency_name,
			case when QUOTE_TYPE = 0 then '出厂价' when QUOTE_TYPE=1 then '到厂价' end QUOTE_TYPE,
			case when QUOTE_IS_TAX =0 then '否' when QUOTE_IS_TAX=1 then '是' end QUOTE_IS_TAX , ADJUST_DESC,o7.oa_user_name,o1.AGREEMENT_NAME,o1.REQUEST_TYPE
            from buz_price_apply o1 
            left join base_employee o2 on o2.employee_id = o1.create_by
            left join base_organization o3 on o3.organization_id = o1.organization_id
            left join base_material_category o4 on o4.material_category_id = o1.material_category_id
            left join base_supplier o5 on o5.supplier_id = o1.supplier_id
            left join base_currency o6 on o6.currency_id = o1.DEFAULT_CURRENCY_ID
            left join base_user o7 on o7.user_id = o1.create_by
            where price_apply_id=@PriceApplyId", SQLServerHelper.EPSConnString, new SqlParameter("@PriceApplyId", LXPriceApplyAuditId));
            // If no header row matches, none of the header properties are set and oaUserName keeps
            // the value the caller passed in.
            if (dtMasters.Rows.Count > 0)
            {
                // Only the first returned row is read, even if the filter matches more than one.
                var dr = dtMasters.Rows[0];
                dynObj.AdjustCode = dr.GetString("adjust_code");
                dynObj.AdjustName = dr.GetString("adjust_name");
                dynObj.CreateBy = dr.GetString("create_by");
                dynObj.OrganizationName = dr.GetString("organization_name");
                dynObj.CreateDate = dr.GetString("create_date");
                dynObj.MaterialCategoryName = dr.GetString("material_category_name");
                dynObj.SupplierName = dr.GetString("supplier_name");
                // This and the QUOTE_TYPE and QUOTE_IS_TAX columns are CASE labels from SQL with
                // no ELSE branch. For example, ADJUST_CUSTOM_TYPE 1 gives '市场询价', while any
                // unlisted code such as 2 gives NULL.
                dynObj.AdjustCustomType = dr.GetString("adjust_custom_type");
                dynObj.CurrencyName = dr.GetString("currency_name");
                dynObj.QuoteType = dr.GetString("QUOTE_TYPE");
                dynObj.QuoteIsTax = dr.GetString("QUOTE_IS_TAX");
                dynObj.AdjustDesc = dr.GetString("ADJUST_DESC");
                // The REQUEST_TYPE text is parsed with Convert.ToInt32, which throws if the text
                // is not an integer. For any type other than 8, AgreementName is never assigned on
                // the object.
                if (Convert.ToInt32(dr.GetString("REQUEST_TYPE")) == 8)//协议询价
                {
                    dynObj.AgreementName = dr.GetString("AGREEMENT_NAME");
                }
                // oa_user_name comes from base_user joined on create_by, so it names the creator's
                // OA account. Because the join is a left join, a creator with no user row gives no
                // name.
                oaUserName = dr.GetString("oa_user_name");
            }

            //报名物料
            var dtDetails = SQLServerHelper.ExecuteDataTable(@" 
             select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.MATERIAL_COUNT,o1.DELIVERY_DATE, 
             case when BUDGET_SOURCE=0 then'合同价格库'  when BUDGET_SOURCE=1 then'授标价格库' when BUDGET_SOURCE=2 then'手工录入' end budget_source,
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
             where o1.price_apply_id=@PriceApplyId order by o1.price_apply_detail_id ", SQLServerHelper.EPSConnString, new SqlParameter("@PriceApplyId", LXPriceApplyAuditId));
            // Select is deferred, but it projects from the DataTable that is already loaded, so
            // enumerating it later runs no further query. Every field, numbers and dates included,
            // is read through GetString.
            var detailList = dtDetails.AsEnumerable().Select(o1 => new
            {
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialSpecification = o1.GetString("MATERIAL_SPECIFICATION"),
                SubMaterialUnitsName = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                SubMaterialCount = o1.GetString("SUB_MATERIAL_COUNT"),
                MaterialUnitsName = o1.GetString("MATERIAL_UNITS_NAME"),
                MaterialCount = o1.GetString("MATERIAL_COUNT"),
                DeliveryDate = o1.GetString("DELIVERY_DATE"),
                BudgetSource = o1.GetString("budget_source"),
                BudgetType = o1.GetString("budget_type"),
                MaterialBudgetPrice = o1.GetString("MATERIAL_BUDGET_PRICE"),
                BudgetDesc = o1.GetString("BUDGET_DESC"),
                MaterialDesc = o1.GetString("MATERIAL_DESC"),
                DeliveryAddressName = o1.GetString("DELIVERY_ADDRESS_NAME"),
                ApplyPrice = o1.GetString("APPLY_PRICE"),
                TaxShowValue = o1.GetString("tax_show_value")
            });
            // This assignment sits outside the header check, so ProjectBidList is set even when no
            // header row exists. It may be an empty sequence.
            dynObj.ProjectBidList = detailList;
            return dynObj;

        }
    }
}
