/*
 * Builds the data for an OA approval of a contract adjustment. One Oracle query reads the
 * adjustment header, joined with its contract, the contracting organization and the creating user.
 * Two more queries read the adjustment's added and deleted detail lines. The header fields and
 * both line lists go onto one dynamic object, and the creator's OA user name goes back to the
 * caller through the ref argument.
 */
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using Eps.WebService.Helper;
using Newtonsoft.Json.Linq;
using WonderFramework.Common;
using Eps.WebService.Models;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// The header fields are set only when a row matches. If none does, oaUserName keeps the
        /// caller's value and the object holds only the two detail lists.
        /// </summary>
        protected override dynamic GetContractAdjustAuditObj(int contractAdjustId, ref string oaUserName)
        {
            //详情
            dynamic JsonData = new DynamicModel();
            // The left joins keep the adjustment row even when its contract, organization or user
            // is missing. decode turns contract_type 1 or 2 and IS_ADJUST_BID 0 or 1 into labels,
            // and any other code gives null.
            var sql = $@"
             select o4.oa_user_name, o1.adjust_name,o2.contract_code,o2.contract_name, decode(o2.contract_type,1,'框架合同',2,'批次合同') as contract_type,o3.organization_name,o2.SUPPLIER_NAME,
             decode(o1.IS_ADJUST_BID,0,'文本变更',1,'标的变更')as IS_ADJUST_BID,o1.ADJUST_DESC  from buz_contract_adjust o1 
             left join buz_contract o2 on o1.contract_id = o2.contract_id
             left join base_organization o3 on o2.CONTRACTING_PARTY = o3.organization_id
             left join base_user o4 on o1.create_by = o4.user_id
             where o1.contract_adjust_id=:ContractAdjustId ";
            DataTable dt = OraHelper.ExecuteDataTable(sql, OraHelper.EPSConnString, new OracleParameter(":ContractAdjustId", contractAdjustId));
            // Only the first returned row is read.
            if (dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];
                JsonData.AdjustName = row.GetString("adjust_name");
                JsonData.ContractCode = row.GetString("contract_code");
                JsonData.ContractName = row.GetString("contract_name");
                JsonData.ContractType = row.GetString("contract_type");
                JsonData.OrganizationName = row.GetString("organization_name");
                JsonData.SupplierName = row.GetString("SUPPLIER_NAME");
                JsonData.IsAdjustBid = row.GetString("IS_ADJUST_BID");
                JsonData.AdjustDesc = row.GetString("ADJUST_DESC");
                oaUserName = row.GetString("oa_user_name");
            }
            // Both lists are queried even when no header row was found. They use the same id and
            // differ only in the adjust type, which is taken from the enum as an int.
            JsonData.ContractAdjustDetailAdd = GetContractAdjustDetailList(contractAdjustId, (int)BizCommon.ContractAdjustDetailType.Add);
            JsonData.ContractAdjustDetailDel = GetContractAdjustDetailList(contractAdjustId, (int)BizCommon.ContractAdjustDetailType.Del);
            return JsonData;
        }
        /// <summary>
        /// Returns the detail lines of one adjust type. decode labels Price_Category codes 0, 1 and
        /// 2, and any other code becomes null. Each column, including counts, prices and the
        /// delivery date, is read through GetString.
        /// </summary>
        protected dynamic GetContractAdjustDetailList(int contractAdjustId, int adjustType)
        {
            //详情
            var sql = $@"
             select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.CONTRACT_COUNT,
             o4.currency_name,o1.CONTRACT_PRICE,decode(Price_Category,0,'标准价格',1,'寄售价格',2,'委外价格') as Price_Category,o5.tax_show_value,o1.EXCHANGE_NOTAX_UNIT_PRICE,o1.EXCHANGE_TAX_UNIT_PRICE,
             o1.DELIVERY_DATE,o1.DELIVERY_ADDRESS_NAME,o1.Material_Desc
             from Buz_Contract_Adjust_Detail o1
            left join base_units o2 on o1.sub_material_units_id = o2.units_id
            left join base_units o3 on o1.material_units_id = o3.units_id
            left join base_currency o4 on o1.CURRENCY_ID = o4.currency_id
            left join base_tax_rate o5 on o1.tax_rate = o5.tax_id
            where o1.contract_adjust_id=:ContractAdjustId  and o1.adjust_type=:AdjustType";
            // The parameters are bound by name, so both filters are passed as values and never
            // spliced into the SQL text.
            DataTable dt = OraHelper.ExecuteDataTable(sql, OraHelper.EPSConnString, new OracleParameter(":ContractAdjustId", contractAdjustId),
                new OracleParameter(":AdjustType", adjustType));

            // The Select is deferred, but the DataTable is already filled, so later enumeration
            // reads memory, not the database. No rows give an empty sequence.
            return dt.AsEnumerable().Select(o1 => new
            {
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialSpecification = o1.GetString("MATERIAL_SPECIFICATION"),
                SubMaterialUnitsName = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                SubMaterialCount = o1.GetString("SUB_MATERIAL_COUNT"),
                MaterialUnitsName = o1.GetString("MATERIAL_UNITS_NAME"),
                ContractCount = o1.GetString("CONTRACT_COUNT"),
                CurrencyName = o1.GetString("currency_name"),
                ContractPrice = o1.GetString("CONTRACT_PRICE"),
                PriceCategory = o1.GetString("Price_Category"),
                TaxShowValue = o1.GetString("tax_show_value"),
                ExchangeNotaxUnitPrice = o1.GetString("EXCHANGE_NOTAX_UNIT_PRICE"),
                ExchangeTaxUnitPrice = o1.GetString("EXCHANGE_TAX_UNIT_PRICE"),
                DeliveryDate = o1.GetString("DELIVERY_DATE"),
                DeliveryAddressName = o1.GetString("DELIVERY_ADDRESS_NAME"),
                MaterialDesc = o1.GetString("Material_Desc")
            });
        }
    }
}
