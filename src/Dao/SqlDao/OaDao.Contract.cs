/*
 * Builds the data for an OA approval of a purchase contract from two queries on the same contract
 * id against the EPS connection string. The first reads the contract header joined to lookup
 * tables, turns coded columns into Chinese display labels and copies the values as strings onto a
 * dynamic model. The second reads the contract's detail lines and attaches them to that model as a
 * projected sequence. The OA user name of the contract's creator is passed back through the ref
 * parameter.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns the dynamic model; if no header row is found, only ContractBidList is set and
        /// oaUserName keeps whatever value the caller passed in.
        /// </summary>
        protected override object GetContractAuditObj(int contractId, ref string oaUserName)
        {
            dynamic auditObj = new DynamicModel();

            // Left joins keep the contract row even when a lookup row is missing, leaving that
            // column null. A CASE without ELSE also gives null for codes outside the listed
            // values. ORGANIZATION_SCOPE holds comma-separated organization ids, and wrapping both
            // sides in commas matches whole ids only: scope "3,12" becomes ",3,12,", which matches
            // ",12," but not ",1,". FOR XML PATH('') joins the matching names as ",A,B", and STUFF
            // removes the first character to give "A,B".
            DataTable dt = SQLServerHelper.ExecuteDataTable(@"
             select o2.material_category_name,case  when CONTRACT_QUOTA=0 then '不定额合同' when CONTRACT_QUOTA=1 then '定额合同' end  Contract_Quota,
            o3.employee_name as CHECK_DELIVERY_BY,
			 ( STUFF(( SELECT    ',' + organization_name
                          FROM       base_organization o where (','+ORGANIZATION_SCOPE+',') like ('%,'+cast(o.organization_id as nvarchar)+',%')
                         
                        FOR
                          XML PATH('')
                        ), 1, 1, '') )as ORGANIZATION_SCOPE,
          
            case when QUOTE_TYPE=0 then '出厂价' when QUOTE_TYPE=1 then '到厂价' end QUOTE_TYPE,
			case when QUOTE_IS_TAX=0 then '否' when QUOTE_IS_TAX=1 then '是'end QUOTE_IS_TAX,
			o1.contract_name,o1.contract_code,o4.organization_name,o1.EFFECTIVE_DATE ,o1.CONTRACT_DATE,
            o5.supplier_name ,o1.INVALID_DATE,o6.currency_name,o7.employee_name as create_by,o1.CONTRACT_AMOUNT,
			case when DELIVERY_POSITION=1 then '按实际订单地址发货' when DELIVERY_POSITION=2 then '本公司交货地' when DELIVERY_POSITION=3 then '指定交货地' end DELIVERY_POSITION,
			o1.DELIVERY_PLACE,o8.oa_user_name
            from buz_contract o1
            left join base_material_category o2 on o1.material_category_id = o2.material_category_id
            left join base_employee o3 on o1.CHECK_DELIVERY_BY = o3.employee_id
            left join base_organization o4 on o1.CONTRACTING_PARTY = o4.organization_id
            left join base_supplier o5 on o1.Supplier_Id=o5.supplier_id
            left join base_currency o6 on o1.Currency_Id= o6.currency_id
            left join base_employee o7 on o1.create_by = o7.employee_id
            left join base_user o8 on o1.create_by = o8.user_id
            where contract_id=@ContractId ", SQLServerHelper.EPSConnString
            , new SqlParameter("@ContractId", contractId));

            // Only the first returned row is read; with no rows the header properties are never
            // assigned.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                auditObj.MaterialCategoryName = row.GetString("material_category_name");
                auditObj.ContractQuota = row.GetString("Contract_Quota");
                auditObj.CheckDeliveryBy = row.GetString("CHECK_DELIVERY_BY");
                auditObj.OrganizationScope = row.GetString("ORGANIZATION_SCOPE");
                auditObj.QuoteType = row.GetString("QUOTE_TYPE");
                auditObj.QuoteIsTax = row.GetString("QUOTE_IS_TAX");
                auditObj.ContractName = row.GetString("contract_name");
                auditObj.ContractCode = row.GetString("contract_code");
                auditObj.OrganizationName = row.GetString("organization_name");
                // Dates and the amount are read through GetString like the text columns, so the
                // model holds them as strings rather than typed values.
                auditObj.EffectiveDate = row.GetString("EFFECTIVE_DATE");
                auditObj.ContractDate = row.GetString("CONTRACT_DATE");
                auditObj.SupplierName = row.GetString("supplier_name");
                auditObj.InvalidDate = row.GetString("INVALID_DATE");
                auditObj.CurrencyName = row.GetString("currency_name");
                auditObj.CreateBy = row.GetString("create_by");
                auditObj.ContractAmount = row.GetString("CONTRACT_AMOUNT");
                auditObj.DeliveryPosition = row.GetString("DELIVERY_POSITION");
                auditObj.DeliveryPlace = row.GetString("DELIVERY_PLACE");
                // The creator's OA user name comes from base_user joined on create_by, separately
                // from the employee name used for CreateBy.
                oaUserName = row.GetString("oa_user_name");
            }

            // Detail lines are loaded even when no header row was found. tax_show_value is looked
            // up by matching the line's tax_rate column to tax_id, and Price_Category codes other
            // than 0, 1 and 2 come back as null.
            DataTable detaildt = SQLServerHelper.ExecuteDataTable(@"
            select o1.material_code,o1.material_name,o1.MATERIAL_SPECIFICATION,o2.units_name as SUB_MATERIAL_UNITS_NAME,o1.SUB_MATERIAL_COUNT,o3.units_name as MATERIAL_UNITS_NAME,o1.CONTRACT_COUNT,
             o4.currency_name,o1.CONTRACT_PRICE,
			  case when Price_Category=0 then '标准价格' when Price_Category=1 then '寄售价格' when Price_Category=2 then '委外价格' end Price_Category,
			 o5.tax_show_value,o1.EXCHANGE_NOTAX_UNIT_PRICE,o1.EXCHANGE_TAX_UNIT_PRICE,
             o1.DELIVERY_DATE,o1.DELIVERY_ADDRESS_NAME,o1.Material_Desc
             from buz_contract_detail o1
            left join base_units o2 on o1.sub_material_units_id = o2.units_id
            left join base_units o3 on o1.material_units_id = o3.units_id
            left join base_currency o4 on o1.CURRENCY_ID = o4.currency_id
            left join base_tax_rate o5 on o1.tax_rate = o5.tax_id
            where contract_id=@ContractId"
                    , SQLServerHelper.EPSConnString
                    , new SqlParameter("@ContractId", contractId));


            // The LINQ query is deferred, so rows are converted only when the sequence is
            // enumerated. Because detaildt is already filled in memory, this needs no further
            // database access. The anonymous type's property names are the field names that
            // consumers of ContractBidList see.
            var contractBidList = from o1 in detaildt.AsEnumerable()
                         select new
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
                         };

            // When the contract has no detail lines, this is an empty sequence rather than null.
            auditObj.ContractBidList = contractBidList;
            return auditObj;
        }
    }
}
