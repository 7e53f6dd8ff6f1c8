/*
 * Loads one price adjustment application and its detail lines from the EPS Oracle database and
 * packs them into a single dynamic object for an audit view. The header query supplies the scalar
 * fields and, through the ref argument, the OA user name of the creator. A second query supplies
 * the detail lines, which are attached as a list. Both queries are keyed by the same id.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using WonderFramework.Common;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// The return value carries the header fields plus ProjectBidList. oaUserName is
        /// overwritten only when the header row exists; otherwise the caller's value is kept.
        /// </summary>
        protected override dynamic GetDYPriceApplyAuditObj(int DYPriceApplyAuditId,ref string oaUserName)
        {
            dynamic aObj = new DynamicModel();
            // Every lookup uses a left join, so a missing employee, supplier, currency or user
            // still returns the header row with null name columns. Each decode turns a numeric
            // code into a display label. A code outside the listed values yields null.
            DataTable auditDt = OraHelper.ExecuteDataTable(@"select adjust_code,adjust_name,o2.employee_name as create_by,o3.organization_name,o1.create_date,o4.material_category_name,o5.supplier_name,
            decode(ADJUST_CUSTOM_TYPE,0,'采购结果',1,'市场询价')as adjust_custom_type,o6.currency_name,
            decode(QUOTE_TYPE,0,'出厂价',1,'到厂价') as QUOTE_TYPE,
            decode(QUOTE_IS_TAX,0,'否',1,'是') as QUOTE_IS_TAX, ADJUST_DESC,o7.oa_user_name
            from buz_price_apply o1 
            left join base_employee o2 on o2.employee_id = o1.create_by
            left join base_organization o3 on o3.organization_id = o1.organization_id
            left join base_material_category o4 on o4.material_category_id = o1.material_category_id
            left join base_supplier o5 on o5.supplier_id = o1.supplier_id
            left join base_currency o6 on o6.currency_id = o1.DEFAULT_CURRENCY_ID
            left join base_user o7 on o7.user_id = o1.create_by
            where price_apply_id=:PriceApplyId", OraHelper.EPSConnString, new OracleParameter(":PriceApplyId", DYPriceApplyAuditId));
            // When the id matches no row, aObj gets no header properties at all. The detail list
            // is still queried and attached.
            if (auditDt.Rows.Count > 0)
            {
                var row = auditDt.Rows[0];
                aObj.AdjustCode = row.GetString("adjust_code");
                aObj.AdjustName = row.GetString("adjust_name");
                aObj.CreateBy = row.GetString("create_by");
                aObj.OrganizationName = row.GetString("organization_name");
                // The date is read as a string, so its format is whatever GetString produces from
                // the Oracle date value.
                aObj.CreateDate = row.GetString("create_date");
                aObj.MaterialCategoryName = row.GetString("material_category_name");
                aObj.SupplierName = row.GetString("supplier_name");
                aObj.AdjustCustomType = row.GetString("adjust_custom_type");
                aObj.CurrencyName = row.GetString("currency_name");
                aObj.QuoteType = row.GetString("QUOTE_TYPE");
                aObj.QuoteIsTax = row.GetString("QUOTE_IS_TAX");
                aObj.AdjustDesc = row.GetString("ADJUST_DESC");
                oaUserName = row.GetString("oa_user_name");
            }
            // Ordering by price_apply_detail_id keeps the lines in their stored order.
            DataTable auditItemsDt = OraHelper.ExecuteDataTable(@" 
             select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.MATERIAL_COUNT,o1.DELIVERY_DATE, 
             decode(o1.BUDGET_SOURCE,0,'合同价格库',1,'授标价格库',2,'手工录入') budget_source,
             decode(budget_type,0,'上次采购价',1,'本年度加权平均',2,'上年度加权平均',3,'近二年加权平均',4,'近三年加权平均',5,'历史最低价',6,'计划采购价')budget_type,
             o1.MATERIAL_BUDGET_PRICE,o1.BUDGET_DESC,o1.MATERIAL_DESC,o1.DELIVERY_ADDRESS_NAME, o1.APPLY_PRICE,o4.tax_show_value
             from buz_price_apply_detail  o1
             left join base_units o2 on o2.units_id = o1.sub_material_units_id
             left join base_units o3 on o3.units_id = o1.material_units_id
             left join base_tax_rate o4 on o4.tax_id = o1.tax_rate
             where o1.price_apply_id=:PriceApplyId order by o1.price_apply_detail_id ", OraHelper.EPSConnString, new OracleParameter(":PriceApplyId", DYPriceApplyAuditId));
            // Select is deferred, so rows are converted only when ProjectBidList is enumerated,
            // and again on each enumeration. The anonymous type's properties are reached through
            // the dynamic object. In the mapping, MaterialUnitsName and MaterialCount come from
            // the SUB_MATERIAL columns, while the Recom fields come from MATERIAL_UNITS_NAME and
            // MATERIAL_COUNT.
            var projectBidList = auditItemsDt.AsEnumerable().Select(o1 => new
            {
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialSpecification = o1.GetString("MATERIAL_SPECIFICATION"),
                MaterialUnitsName = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                MaterialCount = o1.GetString("SUB_MATERIAL_COUNT"),
                RecomMaterialUnitsName = o1.GetString("MATERIAL_UNITS_NAME"),
                RecomMaterialCount = o1.GetString("MATERIAL_COUNT"),
                DeliveryDate = o1.GetString("DELIVERY_DATE"),
                BudgetSource = o1.GetString("budget_source"),
                BudgetType = o1.GetString("budget_type"),
                MaterialBudgetPrice = o1.GetString("MATERIAL_BUDGET_PRICE"),
                BudgetDesc = o1.GetString("BUDGET_DESC"),
                MaterialDesc = o1.GetString("MATERIAL_DESC"),
                DeliveryAddressName = o1.GetString("DELIVERY_ADDRESS_NAME"),
                ApplyPrice = o1.GetString("APPLY_PRICE"),
                TaxValue = o1.GetString("tax_show_value")
            });
            // An application without detail rows still gets an empty, non-null sequence.
            aObj.ProjectBidList = projectBidList;
            return aObj;
        }
    }
}
