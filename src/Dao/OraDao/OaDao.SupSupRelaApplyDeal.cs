/*
 * Builds one audit record for a supplier relation application deal, for an OA approval step. Two
 * parameterised Oracle queries run against the EPS connection. The first reads the deal header,
 * its creator, and the supplier's registration, finance and contact data, with code columns turned
 * into Chinese labels in SQL. The second reads the per-organisation detail lines. Both results go
 * onto one DynamicModel. The creator's OA user name is passed back through the ref argument.
 */
using System.Data.OracleClient;
using System.Linq;
using System.Web;
using Eps.WebService.Helper;
using WonderFramework.Common;
using System.Data;
using Eps.Interface.Domain;
using WonderFramework;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns a DynamicModel whose property names are the contract for whoever renders the
        /// audit form. Renaming a property here breaks those readers without a compile error,
        /// because access is dynamic.
        /// </summary>
        protected override object GetSupSupRelaApplyDealAuditObj(int supSupRelaApplyDealId, ref string oaUserName)
        {
            // Declared dynamic so that properties can be attached by name below without a declared
            // class.
            dynamic obj = new DynamicModel();
            // Each CASE turns a stored code into a display label, and a code outside the listed
            // values yields NULL. Oracle's || treats NULL as empty text. So with country, province
            // and city names present, a NULL county and place "X", reg_address comes out as
            // country+province+city+"X". Registered capital 500 with unit name U gives "500万U",
            // and a NULL capital gives just "万U". The contact joins through n, o and p can return
            // several rows for one deal.
            var dealTable = OraHelper.ExecuteDataTable(@"select c.oa_user_name,d.employee_name,f.organization_name,d.employee_mobile,a.deal_code,a.deal_name,a.dispose_date,a.dispose_desc,
b.supplier_code,b.supplier_name,
case when b.Domestic=0 then '企业' when b.Domestic=1 then '个人' when b.Domestic=2 then '其他组织或国外企业' end domestic,
g.area_name||h.area_name||i.area_name||j.area_name||b.incorporation_place reg_address,b.office_address,b.supplier_ename,b.supplier_sname,
b.begin_work_year,case when b.supplier_type=1 then '生产供方' when b.supplier_type=2 then '贸易供方' when b.supplier_type=3 then '承运商'
when b.supplier_type=4 then '工程供方' when b.supplier_type=5 then '服务供方' end supplier_type,
case when b.TAXPAYER_QUALIFICATION=0 then '一般纳税人' when b.TAXPAYER_QUALIFICATION=1 then '小规模纳税人' when b.TAXPAYER_QUALIFICATION=2 then '个人' end TAXPAYER_QUALIFICATION,
case when b.IS_INTEGRATE_BUSINESS_LICENSE=0 then '否' when b.IS_INTEGRATE_BUSINESS_LICENSE=1 then '是' end IS_INTEGRATE_BUSINESS_LICENSE,
b.INTEGRATE_BUSINESS_LICENSE_ID,b.SUPPLIER_BUSINESS_LICENSE,b.SUPPLIER_TAXID,b.ORGANIZATION_CODE,b.Legal_Person,
case when b.Document_Type=0 then '身份证' when b.document_type=1 then '护照' end document_type,
b.Legal_Person_Idnumber,b.Passport_Number,b.Established_Time,b.Registered_Capital||'万'||k.unit_name registered_capital,
b.Fixed_Assets||'万'||l.unit_name fixed_assets,b.employees_number,b.supplier_telephone,b.supplier_fax,b.supplier_website,b.office_address_zip,
m.currency_name default_currency,b.supplier_bank,b.supplier_bank_account,b.business_scope,b.supplier_desc,b.business_content,
p.employee_name supplier_employee_name,q.user_name supplier_user_name,p.employee_post supplier_employee_post,
p.employee_telephone supplier_employee_telephone,p.employee_mobile supplier_employee_mobile,p.employee_email supplier_employee_email,p.employee_fax supplier_employee_fax
from base_sup_sup_rela_apply_deal a
left join base_supplier b on a.supplier_id=b.supplier_id
left join base_user c on c.user_id=a.create_by
left join base_employee d on d.employee_id=a.create_by
left join base_r_business_role e on e.business_role_id=a.create_business_role
left join base_organization f on f.organization_id=e.organization_id
left join base_area g on g.area_id= b.reg_country_id
left join base_area h on h.area_id=b.reg_province_id
left join base_area i on i.area_id=b.reg_city_id
left join base_area j on j.area_id=b.reg_county_id
left join base_currency k on k.currency_id=b.Registered_Capital_Unit
left join base_currency l on l.currency_id=b.fixed_assets_unit
left join base_currency m on m.currency_id=b.default_currency
left join base_R_business_role n on n.supplier_id=a.supplier_id
left join (base_R_user_business_role o
join base_employee p on p.employee_id=o.user_id and p.is_primary=1) on o.business_role_id=n.business_role_id
left join base_user q on q.user_id=o.user_id
where a.sup_sup_rela_apply_deal_id=:SupSupRelaApplyDealId",
               OraHelper.EPSConnString,
               new OracleParameter(":SupSupRelaApplyDealId", supSupRelaApplyDealId));
            // With no matching deal, none of the header properties are set and oaUserName keeps
            // the value the caller passed in.
            if (dealTable.Rows.Count > 0)
            {
                // Only the first row is read, so any extra rows produced by the supplier contact
                // joins are ignored.
                var row = dealTable.Rows[0];
                obj.EmployeeName = row.GetString("employee_name");
                obj.OrganizationName = row.GetString("organization_name");
                obj.EmployeeMobile = row.GetString("employee_mobile");
                obj.DealCode = row.GetString("deal_code");
                obj.DealName = row.GetString("deal_name");
                // Dates go through GetDateTime, while every other column, numeric ones included,
                // is read as text with GetString.
                obj.DisposeDate = row.GetDateTime("dispose_date");
                obj.DisposeDesc = row.GetString("dispose_desc");
                obj.SupplierCode = row.GetString("supplier_code");
                obj.SupplierName = row.GetString("supplier_name");
                obj.Domestic = row.GetString("domestic");
                obj.RegAddress = row.GetString("reg_address");
                obj.OfficeAddress = row.GetString("office_address");
                obj.SupplierEname = row.GetString("supplier_ename");
                obj.SupplierSname = row.GetString("supplier_sname");
                obj.BeginWorkYear = row.GetString("begin_work_year");
                obj.SupplierType = row.GetString("supplier_type");
                obj.TaxpayerQualification = row.GetString("taxpayer_qualification");
                obj.IsIntegrateBusinessLicense = row.GetString("is_integrate_business_license");
                obj.IntegrateBusinessLicenseId = row.GetString("integrate_business_license_id");
                obj.SupplierBusinessLicense = row.GetString("supplier_business_license");
                obj.SupplierTaxid = row.GetString("supplier_taxid");
                obj.OrganizationCode = row.GetString("organization_code");
                obj.LegalPerson = row.GetString("legal_person");
                obj.DocumentType = row.GetString("document_type");
                obj.LegalPersonIdnumber = row.GetString("legal_person_idnumber");
                obj.PassportNumber = row.GetString("passport_number");
                obj.EstablishedTime = row.GetDateTime("established_time");
                // Already formatted in SQL as amount, then 万, then unit name, so it is read as
                // text rather than as a number.
                obj.RegisteredCapital = row.GetString("registered_capital");
                obj.FixedAssets = row.GetString("fixed_assets");
                obj.EmployeesNumber = row.GetString("employees_number");
                obj.SupplierTelephone = row.GetString("supplier_telephone");
                obj.SupplierFax = row.GetString("supplier_Fax");
                obj.SupplierWebsite = row.GetString("supplier_website");
                obj.OfficeAddressZip = row.GetString("office_address_zip");
                obj.DefaultCurrency = row.GetString("default_currency");
                obj.SupplierBank = row.GetString("supplier_bank");
                obj.SupplierBankAccount = row.GetString("supplier_bank_account");
                obj.BusinessScope = row.GetString("business_scope");
                obj.SupplierDesc = row.GetString("supplier_desc");
                obj.BusinessContent = row.GetString("business_content");
                // The supplier_* contact fields come from the employee marked is_primary=1 among
                // users in the supplier's business role.
                obj.SupplierEmployeeName = row.GetString("supplier_employee_name");
                obj.SupplierUserName = row.GetString("supplier_user_name");
                obj.SupplierEmployeePost = row.GetString("supplier_employee_post");
                obj.SupplierEmployeeTelephone = row.GetString("supplier_employee_telephone");
                obj.SupplierEmployeeMobile = row.GetString("supplier_employee_mobile");
                obj.SupplierEmployeeEmail = row.GetString("supplier_employee_email");
                obj.SupplierEmployeeFax = row.GetString("supplier_employee_fax");
                // Sent back to the caller through the ref parameter; this is the creator's OA
                // account taken from base_user.
                oaUserName = row.GetString("oa_user_name");
            }
            // Each detail line labels the relation as "organisation(category)". It maps
            // dispose_result 0/1 to reject/pass and supply_relation_rate 0–3 to unqualified,
            // potential, prepared and qualified. Any other code becomes NULL.
            var detailList = OraHelper.ExecuteDataTable(@"select b.organization_name||'('||c.material_category_name||')' supply_relation_name,supply_material,
case when a.dispose_result=0 then '拒绝' when a.dispose_result=1 then '通过' end dispose_result,
case when a.Supply_Relation_Rate=0 then '不合格' when a.supply_relation_rate=1 then '潜在' when a.supply_relation_rate=2 then '预备' when a.supply_relation_rate=3 then '合格' end supply_relation_rate,
a.dispose_desc,a.create_date
from base_sup_sup_rela_apply_detail a
left join base_organization b on a.organization_id=b.organization_id
left join base_material_category c on c.material_category_id=a.material_category_id
where a.sup_sup_rela_apply_deal_id=:SupSupRelaApplyDealId 
order by sup_sup_rela_apply_deal_id",
              OraHelper.EPSConnString,
              new OracleParameter(":SupSupRelaApplyDealId", supSupRelaApplyDealId)).AsEnumerable().Select(o1 =>
              new
              {
                  SupplyRelationName = o1.GetString("supply_relation_name"),
                  SupplyMaterial = o1.GetString("supply_material"),
                  DisposeResult = o1.GetString("dispose_result"),
                  SupplyRelationRate = o1.GetString("supply_relation_rate"),
                  DisposeDesc = o1.GetString("dispose_desc"),
                  CreateDate = o1.GetDateTime("create_date")
              });
            // Assigned even when the header query found nothing, so the property always exists. It
            // holds a lazy Select over anonymous objects: the projection runs each time a reader
            // enumerates it, not here.
            obj.SupSupRelaApplyDealDetailList = detailList;
            // The caller gets the same object whether or not the header row was found, so an empty
            // deal shows up only as missing properties.
            return obj;
        }
    }
}
