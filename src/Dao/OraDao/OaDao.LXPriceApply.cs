/*
 * Builds the approval-form object for one price application, looked up by the id passed to
 * GetLXPriceApplyAuditObj. It runs two Oracle queries on the same id. The first reads the header
 * row and copies its fields onto a DynamicModel. The second reads the detail lines, which become
 * ProjectBidList. The creator's OA user name goes back to the caller through the ref parameter.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.ServiceModel;
using System.Web;
using Eps.Interface.Domain;
using Eps.WebService.Helper;
using WonderFramework.Common;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        protected override dynamic GetLXPriceApplyAuditObj(int LXPriceApplyAuditId, ref string oaUserName)
        {
            // The object is dynamic, so each property comes into being only when it is assigned
            // below, and a missing header leaves those properties absent.
            dynamic auditObj = new DynamicModel();
            // Left joins keep the header row when a lookup such as supplier or currency has no
            // match; those columns are then null instead of the row being dropped. The decode
            // calls turn stored numeric codes into display labels on the database side.
            DataTable dt = OraHelper.ExecuteDataTable(
                @"select adjust_code,adjust_name,o2.employee_name as create_by,o3.organization_name,o1.create_date,o4.material_category_name,o5.supplier_name,
            decode(ADJUST_CUSTOM_TYPE,0,'采购结果',1,'市场询价')as adjust_custom_type,o6.currency_name,
            decode(QUOTE_TYPE,0,'出厂价',1,'到厂价') as QUOTE_TYPE,
            decode(QUOTE_IS_TAX,0,'否',1,'是') as QUOTE_IS_TAX, ADJUST_DESC,o7.oa_user_name,o1.AGREEMENT_NAME,o1.REQUEST_TYPE
            from buz_price_apply o1 
            left join base_employee o2 on o2.employee_id = o1.create_by
            left join base_organization o3 on o3.organization_id = o1.organization_id
            left join base_material_category o4 on o4.material_category_id = o1.material_category_id
            left join base_supplier o5 on o5.supplier_id = o1.supplier_id
            left join base_currency o6 on o6.currency_id = o1.DEFAULT_CURRENCY_ID
            left join base_user o7 on o7.user_id = o1.create_by
            where price_apply_id=:PriceApplyId", OraHelper.EPSConnString, new OracleParameter(":PriceApplyId", LXPriceApplyAuditId));
            // If no header matches the id, no header properties are set, oaUserName keeps whatever
            // value the caller passed in, and the detail query still runs.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                auditObj.AdjustCode = dr.GetString("adjust_code");
                auditObj.AdjustName = dr.GetString("adjust_name");
                auditObj.CreateBy = dr.GetString("create_by");
                auditObj.OrganizationName = dr.GetString("organization_name");
                auditObj.CreateDate = dr.GetString("create_date");
                auditObj.MaterialCategoryName = dr.GetString("material_category_name");
                auditObj.SupplierName = dr.GetString("supplier_name");
                auditObj.AdjustCustomType = dr.GetString("adjust_custom_type");
                auditObj.CurrencyName = dr.GetString("currency_name");
                auditObj.QuoteType = dr.GetString("QUOTE_TYPE");
                auditObj.QuoteIsTax = dr.GetString("QUOTE_IS_TAX");
                auditObj.AdjustDesc = dr.GetString("ADJUST_DESC");
                // AgreementName is set only when REQUEST_TYPE equals 8; for any other type the
                // property is never added to the object.
                if (Convert.ToInt32(dr.GetString("REQUEST_TYPE")) == 8)
                    auditObj.AgreementName = dr.GetString("AGREEMENT_NAME");
                 // oa_user_name comes from base_user joined on create_by, so this is the OA
                 // account of the user who created the application.
                 oaUserName = dr.GetString("oa_user_name");
            }

            // Detail lines are ordered by price_apply_detail_id, so ProjectBidList keeps the order
            // in which the lines were stored. Unit names are joined twice, once for the
            // sub-material unit and once for the main material unit.
            DataTable dtDet=   OraHelper.ExecuteDataTable(@" 
             select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.MATERIAL_COUNT,o1.DELIVERY_DATE, 
             decode(o1.BUDGET_SOURCE,0,'合同价格库',1,'授标价格库',2,'手工录入') budget_source,
             decode(budget_type,0,'上次采购价',1,'本年度加权平均',2,'上年度加权平均',3,'近二年加权平均',4,'近三年加权平均',5,'历史最低价',6,'计划采购价')budget_type,
             o1.MATERIAL_BUDGET_PRICE,o1.BUDGET_DESC,o1.MATERIAL_DESC,o1.DELIVERY_ADDRESS_NAME, o1.APPLY_PRICE,o4.tax_show_value
             from buz_price_apply_detail  o1
             left join base_units o2 on o2.units_id = o1.sub_material_units_id
             left join base_units o3 on o3.units_id = o1.material_units_id
             left join base_tax_rate o4 on o4.tax_id = o1.tax_rate
             where o1.price_apply_id=:PriceApplyId order by o1.price_apply_detail_id ", OraHelper.EPSConnString, new OracleParameter(":PriceApplyId", LXPriceApplyAuditId));

        // Select is deferred, so the rows are read into anonymous objects only when ProjectBidList
        // is enumerated. The objects keep the lower-case snake_case property names from the query
        // columns.
        var priceList =  dtDet.AsEnumerable().Select(o1 => new
             {
                 material_code = o1.GetString("material_code"),
                 material_name = o1.GetString("material_name"),
                 material_specification = o1.GetString("MATERIAL_SPECIFICATION"),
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
                 tax_show_value = o1.GetString("tax_show_value"),

             });

            // An application with no detail rows gets an empty sequence here, not null.
            auditObj.ProjectBidList = priceList;


            return auditObj;
        }
    }
}
