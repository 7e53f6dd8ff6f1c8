/*
 * Builds the approval payload for one purchase catalog adjustment. One query loads its header and
 * another its detail lines, both filtered by the same adjustment id; the header fields and the
 * list of detail lines are set on a single dynamic object. The creator's OA user name goes back to
 * the caller through the ref parameter.
 */
using System.Data;
using WonderFramework.Common;
using System.Data.SqlClient;
using System.Linq;
using Eps.WebService.Helper;


namespace Eps.WebService.Dao.SqlDao
{
	public partial class OaDao : IOaDao
	{
        /// <summary>
        /// 采购目录调整核准
        /// </summary>
        /// <param name="purchasecontentsAdjustId"></param>
        /// <returns></returns>
        protected override object GetPurchaseContentsAuditObj(int purchasecontentsAdjustId,ref string oaUserName)
        {
            // Members are added dynamically below, so a missing header row leaves its fields
            // unset.
            dynamic dyObj = new DynamicModel();

            // Left joins keep the adjustment row even when the creator's user, employee, role or
            // organization record is missing.
            var adjustTable = SQLServerHelper.ExecuteDataTable(@"select b.oa_user_name,purchasecontents_adjust_code,purchasecontents_adjust_name,c.employee_name,e.organization_name,a.create_date,a.comments
from Buz_Purchasecontents_Adjust a
left join base_user b on a.create_by=b.user_id
left join base_employee c on c.employee_id=a.create_by
left join base_r_business_role d on d.business_role_id=a.create_business_role
left join base_organization e on e.organization_id=d.organization_id
where a.purchasecontents_adjust_id=@PurchasecontentsAdjustId", SQLServerHelper.EPSConnString,
                new SqlParameter("@PurchasecontentsAdjustId", purchasecontentsAdjustId));

            if (adjustTable.Rows.Count > 0)
            {
                // Only the first row is read; any further rows are ignored.
                var row = adjustTable.Rows[0];
                //主表
                dyObj.EmployeeName = row.GetString("employee_name");
                dyObj.OrganizationName = row.GetString("organization_name");
                dyObj.CreateDate = row.GetDateTime("create_date");
                dyObj.PurchasecontentsAdjustCode = row.GetString("purchasecontents_adjust_code");
                dyObj.PurchasecontentsAdjustName = row.GetString("purchasecontents_adjust_name");
                dyObj.Comments = row.GetString("comments");
                // This is the only assignment, so the caller's oaUserName stays unchanged when no
                // header row is found.
                oaUserName = row.GetString("oa_user_name");
            }

            // Runs even without a header row. Ordering by detail id keeps the lines in a stable
            // order.
            var detailTable = SQLServerHelper.ExecuteDataTable(@"select material_code,material_name,material_specification,material_units_name,supplier_name,current_price,adjust_price,invalid_date,b.tax_show_value tax_rate,c.currency_name
from buz_purchasecontents_addetail a
left join base_tax_rate b on a.tax_rate=b.tax_id
left join base_currency c on c.currency_id=a.currency_id
where purchasecontents_adjust_id=@PurchasecontentsAdjustId order by PURCHASECONTENTS_ADDETAIL_ID", SQLServerHelper.EPSConnString,
               new SqlParameter("@PurchasecontentsAdjustId", purchasecontentsAdjustId));

            // The query is deferred, so the rows are read and converted only when DetailList is
            // enumerated, after this method returns.
            var detailList = from o1 in detailTable.AsEnumerable()
                          select new
                          {
                              material_code = o1.GetString("material_code"),
                              material_name = o1.GetString("material_name"),
                              material_specification = o1.GetString("material_specification"),
                              material_units_name = o1.GetString("material_units_name"),
                              supplier_name = o1.GetString("supplier_name"),
                              current_price = o1.GetDouble("current_price"),
                              adjust_price = o1.GetDouble("adjust_price"),
                              invalid_date = o1.GetDateTime("invalid_date"),
                              tax_rate = o1.GetString("tax_rate"),
                              currency_name = o1.GetString("currency_name")
                          };
            // Snake_case property names are kept as the column names of the anonymous type.
            dyObj.DetailList = detailList;

            return dyObj;
        }
    }
}
