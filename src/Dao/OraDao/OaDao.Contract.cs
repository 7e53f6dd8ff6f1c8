/*
 * Loads one contract by id from the EPS Oracle database and reshapes it into a dynamic object:
 * header fields copied as named properties, plus a ContractBidList of its material detail lines.
 * The header query also yields the creator's oa_user_name, which is passed back to the caller
 * through the ref parameter. The two queries run one after the other on the same connection string
 * and share only the contract id parameter.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using System.Web;
using WonderFramework.Common;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Overrides a base-class hook. oaUserName is assigned only when the header query returns a
        /// row, so for an unknown id the caller's own value is left as it was.
        /// </summary>
        protected override object GetContractAuditObj(int contractId, ref string oaUserName)
        {
            dynamic dynaModel = new DynamicModel();
            #region 合同主体1
            // All joins are left joins, so a missing category, employee, supplier or currency
            // yields a null column rather than dropping the contract. Each decode maps only its
            // listed codes; any other code gives null. ORGANIZATION_SCOPE stores a comma-separated
            // id list, and the subquery wraps both sides in commas so that ids match exactly. For
            // example, with scope "12,3", the string ",12,3," matches "%,12,%" but not "%,1,%".
            // The matching names are then joined with commas in organization_id order.
            var contractTable = OraHelper.ExecuteDataTable(@"
            select o2.material_category_name,decode(CONTRACT_QUOTA,0,'不定额合同',1,'定额合同') as Contract_Quota,o3.employee_name as CHECK_DELIVERY_BY,
            (select listagg(to_char(organization_name),',') within group(order by organization_id) from base_organization o where (','||ORGANIZATION_SCOPE||',') like ('%,'||o.organization_id||',%')) as ORGANIZATION_SCOPE,
            decode(QUOTE_TYPE,0,'出厂价',1,'到厂价') as QUOTE_TYPE,decode(QUOTE_IS_TAX,0,'否',1,'是') as QUOTE_IS_TAX,o1.contract_name,o1.contract_code,o4.organization_name,o1.EFFECTIVE_DATE ,o1.CONTRACT_DATE,
            o5.supplier_name ,o1.INVALID_DATE,o6.currency_name,o7.employee_name as create_by,o1.CONTRACT_AMOUNT,decode(DELIVERY_POSITION,1,'按实际订单地址发货',2,'本公司交货地',3,'指定交货地')as DELIVERY_POSITION,o1.DELIVERY_PLACE,o8.oa_user_name
            from buz_contract o1
            left join base_material_category o2 on o1.material_category_id = o2.material_category_id
            left join base_employee o3 on o1.CHECK_DELIVERY_BY = o3.employee_id
            left join base_organization o4 on o1.CONTRACTING_PARTY = o4.organization_id
            left join base_supplier o5 on o1.Supplier_Id=o5.supplier_id
            left join base_currency o6 on o1.Currency_Id= o6.currency_id
            left join base_employee o7 on o1.create_by = o7.employee_id
            left join base_user o8 on o1.create_by = o8.user_id
            where contract_id=:ContractId "
            , OraHelper.EPSConnString,
             new OracleParameter(":ContractId", contractId));

            // With no matching row, none of the header properties are set on the model. Only the
            // detail list is added in that case.
            if (contractTable.Rows.Count > 0)
            {
                // Only the first row is read. Any further rows returned for the same id are
                // ignored.
                DataRow row = contractTable.Rows[0];
                dynaModel.MaterialCategoryName = row.GetString("material_category_name");
                dynaModel.ContractQuota = row.GetString("Contract_Quota");
                dynaModel.CheckDeliveryBy = row.GetString("CHECK_DELIVERY_BY");
                dynaModel.OrganizationScope = row.GetString("ORGANIZATION_SCOPE");
                dynaModel.QuoteType = row.GetString("QUOTE_TYPE");
                dynaModel.QuoteIsTax = row.GetString("QUOTE_IS_TAX");
                dynaModel.ContractName = row.GetString("contract_name");
                dynaModel.ContractCode = row.GetString("contract_code");
                dynaModel.OrganizationName = row.GetString("organization_name");
                dynaModel.EffectiveDate = row.GetString("EFFECTIVE_DATE");
                dynaModel.ContractDate = row.GetString("CONTRACT_DATE");
                dynaModel.SupplierName = row.GetString("supplier_name");
                dynaModel.InvalidDate = row.GetString("INVALID_DATE");
                dynaModel.CurrencyName = row.GetString("currency_name");
                dynaModel.CreateBy = row.GetString("create_by");
                dynaModel.ContractAmount = row.GetString("CONTRACT_AMOUNT");
                dynaModel.DeliveryPosition = row.GetString("DELIVERY_POSITION");
                dynaModel.DeliveryPlace = row.GetString("DELIVERY_PLACE");
                // This value comes from base_user joined on create_by, not from the model. It is
                // handed back to the caller rather than stored on the returned object.
                oaUserName = row.GetString("oa_user_name");
            }
            #endregion

            #region 合同物料明细
            // This query runs whether or not the header was found, using the same contract id. It
            // returns one row per detail line. Price_Category codes outside 0–2 decode to null,
            // and tax_show_value is looked up by matching tax_rate against base_tax_rate.tax_id.
            var detailTable = OraHelper.ExecuteDataTable(@"
             select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.CONTRACT_COUNT,
             o4.currency_name,o1.CONTRACT_PRICE,decode(Price_Category,0,'标准价格',1,'寄售价格',2,'委外价格') as Price_Category,o5.tax_show_value,o1.EXCHANGE_NOTAX_UNIT_PRICE,o1.EXCHANGE_TAX_UNIT_PRICE,
             o1.DELIVERY_DATE,o1.DELIVERY_ADDRESS_NAME,o1.Material_Desc
             from buz_contract_detail o1
            left join base_units o2 on o1.sub_material_units_id = o2.units_id
            left join base_units o3 on o1.material_units_id = o3.units_id
            left join base_currency o4 on o1.CURRENCY_ID = o4.currency_id
            left join base_tax_rate o5 on o1.tax_rate = o5.tax_id
            where contract_id=:ContractId", OraHelper.EPSConnString,
               new OracleParameter(":ContractId", contractId));

            // Each detail row becomes an anonymous object, and every column is read through
            // GetString. The Select is deferred: rows are projected when the list is enumerated,
            // so detailTable must stay unmodified until then.
            var contractBidList = detailTable.AsEnumerable()
                        .Select(o1 => new
                        {
                            materialCode = o1.GetString("material_code"),
                            materialName = o1.GetString("material_name"),
                            materialSpecification = o1.GetString("MATERIAL_SPECIFICATION"),
                            subMaterialUnitName = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                            subMaterialCount = o1.GetString("SUB_MATERIAL_COUNT"),
                            materialUnitName = o1.GetString("MATERIAL_UNITS_NAME"),
                            subContractCount = o1.GetString("CONTRACT_COUNT"),
                            currencyName = o1.GetString("currency_name"),
                            contractPrice = o1.GetString("CONTRACT_PRICE"),
                            priceCategory = o1.GetString("Price_Category"),
                            taxShowValue = o1.GetString("tax_show_value"),
                            exchangeNoTaxUnitPrice = o1.GetString("EXCHANGE_NOTAX_UNIT_PRICE"),
                            exchangeTaxUnitPrice = o1.GetString("EXCHANGE_TAX_UNIT_PRICE"),
                            deliveryDate = o1.GetString("DELIVERY_DATE"),
                            deliveryAddressName = o1.GetString("DELIVERY_ADDRESS_NAME"),
                            materialDesc = o1.GetString("Material_Desc")
                        });
            // An empty detail table gives an empty sequence, not null.
            dynaModel.ContractBidList = contractBidList;
            #endregion
            // The result is returned as object, so callers only see these property names at run
            // time.
            return dynaModel;
        }
    }
}
