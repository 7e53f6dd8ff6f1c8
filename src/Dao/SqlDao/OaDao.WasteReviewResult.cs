/*
 * Builds an audit view of one waste review result for the OA side. Two SQL Server queries use the
 * same id. The first reads the review's header fields, joined to its project, creator, role and
 * organization. The second lists the suppliers attending the review's project. Both results go
 * onto one DynamicModel, and the creator's OA user name goes back through the ref parameter.
 */
using System.Linq;
using System.Text;
using WonderFramework.Common;
using System.Data.OracleClient;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        protected override object GetWasteReviewResultAuditObj(int wasteReviewResultId,ref string oaUserName)
        {
            dynamic dynamicModel = new DynamicModel();
            DataTable reviewTable = SQLServerHelper.ExecuteDataTable(@"select c.oa_user_name,d.employee_name,f.organization_name,a.create_date,b.project_code, b.project_name,
b.BIDDING_REQUIREMENT,a.review_desc
from buz_waste_review_result a
left join buz_waste_mate_project b on a.waste_mate_project_id=b.waste_mate_project_id
left join base_user c on c.user_id=a.create_by
left join base_employee d on d.employee_id=a.create_by
left join base_r_business_role e on e.business_role_id=a.create_business_Role
left join base_organization f on f.organization_id=e.organization_id
where waste_review_result_id=@WasteReviewResultId", SQLServerHelper.EPSConnString,
            new SqlParameter("@WasteReviewResultId", wasteReviewResultId));

            // Only the first row is read. With no row, the header properties are never set and
            // oaUserName keeps the caller's value.
            if(reviewTable.Rows.Count > 0)
            {
                var row= reviewTable.Rows[0];
                dynamicModel.ProjectCode = row.GetString("project_code");
                dynamicModel.ProjectName = row.GetString("project_name");
                dynamicModel.CreateBy = row.GetString("employee_name");
                dynamicModel.OrganizationName = row.GetString("organization_name");
                dynamicModel.CreateDate = row.GetDateTime("create_date");
                dynamicModel.BiddingRequirement = row.GetString("bidding_requirement");
                dynamicModel.ReviewDesc = row.GetString("review_desc");

                oaUserName = row.GetString("oa_user_name");                
            }

            // Suppliers are found through the review's project, keeping only attendance rows with
            // attend_status 2 or higher. The CASE turns audit result 0 into the disagree text and
            // 1 into the agree text, and any other value into null.
            DataTable supTable = SQLServerHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,b.primary_contacter,b.contacter_mobile,
case when a.Qualify_Audit_Result=0 then '不同意' when a.Qualify_Audit_Result=1 then '同意' end Qualify_Audit_Result,
  a.Qualify_Audit_Desc
 from buz_waste_mate_pro_sup_attend a
left join buz_waste_mate_pro_sup b on a.waste_mate_pro_sup_id=b.waste_mate_pro_sup_id
left join buz_waste_review_result c on c.waste_mate_project_id=a.waste_mate_project_id
where c.waste_review_result_id=@WasteReviewResultId
and  a.attend_status>=2", SQLServerHelper.EPSConnString,
                       new SqlParameter("@WasteReviewResultId", wasteReviewResultId));
            // The LINQ query is deferred, so rows of supTable are projected into anonymous objects
            // each time the list is enumerated.
            var reviewSupList = from o1 in supTable.AsEnumerable()
                        select new
                        {
                        
                        SupplierCode = o1.GetString("supplier_code"),
                       SupplierName=o1.GetString("supplier_name"),
                        PrimaryContacter = o1.GetString("primary_contacter"),
                        ContacterMobile = o1.GetString("contacter_mobile"),
                        QualifyAuditResult = o1.GetString("qualify_audit_result"),
                        QualifyAuditDesc = o1.GetString("qualify_audit_desc")
                    };

            // This is set whether or not the header row was found, so the list property is always
            // present, possibly empty.
            dynamicModel.ReviewSupDetailList = reviewSupList;

            return dynamicModel;
        }

    }
}
