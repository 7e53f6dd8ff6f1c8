/*
 * Builds the data shown for approving one purchase contents adjustment. One query reads the
 * adjustment's header, with its creator, employee and organization looked up through joins, into a
 * dynamic model, and passes the creator's OA user name back through the ref parameter. A second
 * query reads the adjustment's detail lines and attaches them to the same model as a list of
 * anonymous objects.
 */
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Xml.XPath;
using System.Xml.Schema;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        protected override object GetPurchaseContentsAuditObj(int purchasecontentsAdjustId, ref string oaUserName)
        {
            dynamic result = new WonderFramework.Common.DynamicModel();
            var dtHead = OraHelper.ExecuteDataTable(@"select b.oa_user_name,purchasecontents_adjust_code,purchasecontents_adjust_name,c.employee_name,e.organization_name,a.create_date,a.comments
from Buz_Purchasecontents_Adjust a
left join base_user b on a.create_by=b.user_id
left join base_employee c on c.employee_id=a.create_by
left join base_r_business_role d on d.business_role_id=a.create_business_role
left join base_organization e on e.organization_id=d.organization_id
where a.purchasecontents_adjust_id=:PurchasecontentsAdjustId",
                OraHelper.EPSConnString, new OracleParameter(":PurchasecontentsAdjustId", purchasecontentsAdjustId));

            // When no adjustment has this id, the header properties are never set on the model and
            // oaUserName keeps whatever value the caller passed in.
            if (dtHead.Rows.Count > 0)
            {
                // Only the first row is read. The left joins keep the adjustment row even when the
                // creator, employee, role or organization lookup finds no match.
                var row = dtHead.Rows[0];
                result.EmployeeName = row.GetString("employee_name");
                result.OrganizationName = row.GetString("organization_name");
                result.CreateDate = row.GetDateTime("create_date");
                result.PurchasecontentsAdjustCode = row.GetString("purchasecontents_adjust_code");
                result.PurchasecontentsAdjustName = row.GetString("purchasecontents_adjust_name");
                result.Comments = row.GetString("comments");
                oaUserName = row.GetString("oa_user_name");
            }

            // Tax rate is returned as its display value rather than the stored id. Rows are
            // ordered by detail id, so the list order is stable between calls.
            var dtDetail = OraHelper.ExecuteDataTable(@"select material_code,material_name,material_specification,material_units_name,supplier_name,current_price,adjust_price,invalid_date,b.tax_show_value tax_rate,c.currency_name
from buz_purchasecontents_addetail a
left join base_tax_rate b on a.tax_rate=b.tax_id
left join base_currency c on c.currency_id=a.currency_id
where purchasecontents_adjust_id=:PurchasecontentsAdjustId order by PURCHASECONTENTS_ADDETAIL_ID",
               OraHelper.EPSConnString, new OracleParameter(":PurchasecontentsAdjustId", purchasecontentsAdjustId));

            // Select is deferred, so rows are projected only when DetailList is enumerated, which
            // happens after this method returns.
            var detailList = dtDetail.AsEnumerable().Select(o1 => new
            {
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialSpecification = o1.GetString("material_specification"),
                MaterialUnitsName = o1.GetString("material_units_name"),
                SupplierName = o1.GetString("supplier_name"),
                CurrentPrice = o1.GetDouble("current_price"),
                AdjustPrice = o1.GetDouble("adjust_price"),
                InvalidDate = o1.GetDateTime("invalid_date"),
                TaxRate = o1.GetString("tax_rate"),
                CurrencyName = o1.GetString("currency_name"),
            });

            result.DetailList = detailList;

            return result;
        }
    }
}
