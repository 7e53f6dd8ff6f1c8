/*
 * Reads one contract adjustment and its detail rows from the EPS database and assembles them into
 * a dynamic model for an OA audit request. GetContractAdjustAuditObj loads the adjustment header,
 * returns the creator's OA user name through its ref parameter, and then calls
 * GetContractAdjustDetailList twice, once for added lines and once for deleted lines. Each query
 * is parameterized, and every column value is read as a string.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Eps.WebService.Helper;
using WonderFramework.Common;
using Eps.WebService.Models;
namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao: IOaDao
    {
        /// <summary>
        /// Builds the audit object for the given adjustment id, and sets oaUserName from the joined
        /// base_user row when the adjustment exists.
        /// </summary>
        protected override dynamic GetContractAdjustAuditObj(int contractAdjustId, ref string oaUserName)
        {

            dynamic model = new DynamicModel();
            // Left joins keep the adjustment row even when its contract, organization or creator
            // is missing; those columns then come back NULL. The CASE expressions turn
            // contract_type 1/2 and IS_ADJUST_BID 0/1 into text labels, and any other code becomes
            // NULL.
            var adjustTable = SQLServerHelper.ExecuteDataTable(@"
             select o4.oa_user_name, o1.adjust_name,o2.contract_code,o2.contract_name, case when o2.contract_type=1 then '框架合同' when o2.contract_type=2 then '批次合同' end contract_type ,o3.organization_name,o2.SUPPLIER_NAME,
             case when o1.IS_ADJUST_BID=0 then '文本变更' when o1.IS_ADJUST_BID=1 then '标的变更' end  IS_ADJUST_BID ,o1.ADJUST_DESC  from buz_contract_adjust o1 
             left join buz_contract o2 on o1.contract_id = o2.contract_id
             left join base_organization o3 on o2.CONTRACTING_PARTY = o3.organization_id
             left join base_user o4 on o1.create_by = o4.user_id
             where o1.contract_adjust_id=@ContractAdjustId ", SQLServerHelper.EPSConnString, new SqlParameter("@ContractAdjustId", contractAdjustId));
            // When no row matches, the header fields are never set and oaUserName keeps whatever
            // value the caller passed in, but the detail lists below are still attached.
            if (adjustTable.Rows.Count > 0)
            {
                // Only the first row is read, because the query filters on a single
                // contract_adjust_id.
                var row = adjustTable.Rows[0];
                model.AdjustName = row.GetString("adjust_name");
                model.ContractCode = row.GetString("contract_code");
                model.ContractName = row.GetString("contract_name");
                model.ContractType = row.GetString("contract_type");
                model.OrganizationName = row.GetString("organization_name");
                model.SupplierName = row.GetString("SUPPLIER_NAME");
                model.IsAdjustBid = row.GetString("IS_ADJUST_BID");
                model.AdjustDesc = row.GetString("ADJUST_DESC");
                //oa 登陆账号
                oaUserName = row.GetString("oa_user_name");

            }
            // The enum values are cast to int so that they match the adjust_type column that
            // GetContractAdjustDetailList filters on.
            model.ContractAdjustDetailAdd = GetContractAdjustDetailList(contractAdjustId, (int)BizCommon.ContractAdjustDetailType.Add);
            model.ContractAdjustDetailDel = GetContractAdjustDetailList(contractAdjustId, (int)BizCommon.ContractAdjustDetailType.Del);
          
            return model;
        }
        /// <summary>
        /// Returns the detail rows of one adjustment that have the given adjust_type, as a sequence
        /// of anonymous objects.
        /// </summary>
        protected dynamic GetContractAdjustDetailList(int contractAdjustId, int adjustType)
        {

            // base_units is joined twice under different aliases, once for the sub-material unit
            // and once for the material unit. Price_Category codes 0, 1 and 2 become labels, and
            // any other code becomes NULL.
            var detailTable = SQLServerHelper.ExecuteDataTable(@"
             select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.CONTRACT_COUNT,
             o4.currency_name,o1.CONTRACT_PRICE,case when Price_Category=0 then '标准价格' when Price_Category=1 then '寄售价格' when Price_Category=2 then '委外价格' end Price_Category,o5.tax_show_value,o1.EXCHANGE_NOTAX_UNIT_PRICE,o1.EXCHANGE_TAX_UNIT_PRICE,
             o1.DELIVERY_DATE,o1.DELIVERY_ADDRESS_NAME,o1.Material_Desc
             from Buz_Contract_Adjust_Detail o1
            left join base_units o2 on o1.sub_material_units_id = o2.units_id
            left join base_units o3 on o1.material_units_id = o3.units_id
            left join base_currency o4 on o1.CURRENCY_ID = o4.currency_id
            left join base_tax_rate o5 on o1.tax_rate = o5.tax_id
            where o1.contract_adjust_id=@ContractAdjustId  and o1.adjust_type=@AdjustType", SQLServerHelper.EPSConnString, new SqlParameter("@ContractAdjustId", contractAdjustId), new SqlParameter("@AdjustType", adjustType));
            // Select is deferred, so the projection runs over the already filled DataTable each
            // time the sequence is enumerated. Counts, prices and dates are all kept as strings.
            var detailList = detailTable.AsEnumerable().Select(o1 =>
            new
            {
                material_code = o1.GetString("material_code"),
                material_name = o1.GetString("material_name"),
                MATERIAL_SPECIFICATION = o1.GetString("MATERIAL_SPECIFICATION"),
                SUB_MATERIAL_UNITS_NAME = o1.GetString("SUB_MATERIAL_UNITS_NAME"),
                SUB_MATERIAL_COUNT = o1.GetString("SUB_MATERIAL_COUNT"),
                MATERIAL_UNITS_NAME = o1.GetString("MATERIAL_UNITS_NAME"),
                CONTRACT_COUNT = o1.GetString("CONTRACT_COUNT"),
                currency_name = o1.GetString("currency_name"),
                CONTRACT_PRICE = o1.GetString("CONTRACT_PRICE"),
                Price_Category = o1.GetString("Price_Category"),
                tax_show_value = o1.GetString("tax_show_value"),
                EXCHANGE_NOTAX_UNIT_PRICE = o1.GetString("EXCHANGE_NOTAX_UNIT_PRICE"),
                EXCHANGE_TAX_UNIT_PRICE = o1.GetString("EXCHANGE_TAX_UNIT_PRICE"),
                DELIVERY_DATE = o1.GetString("DELIVERY_DATE"),
                DELIVERY_ADDRESS_NAME = o1.GetString("DELIVERY_ADDRESS_NAME"),
                Material_Desc = o1.GetString("Material_Desc")
            });
            // When no rows match, the result is an empty sequence, not null.
            return detailList;
        }
    }
}
