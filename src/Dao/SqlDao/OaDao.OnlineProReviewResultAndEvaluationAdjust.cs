/*
 * Builds the data objects for two approval records: an online project review result and an online
 * evaluation adjustment. Each override reads one header row from SQL Server into a DynamicModel,
 * then attaches one or more detail lists built from further queries that use the same id. Each
 * method also returns the creator's OA user name through its ref parameter. All queries go through
 * SQLServerHelper on the EPS connection string, with the id passed as a SqlParameter rather than
 * concatenated into the SQL.
 */
using System.Linq;
using System.Text;
using WonderFramework;
using WonderFramework.Common;
using System.Data;
using System.Data.SqlClient;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Fills the header fields and ReviewSupDetailList for one review result, and sets
        /// oaUserName from the creator's base_user row. The joins go from the result to its pricing
        /// project, to the creator's user and employee records, and from the creating business role
        /// to its organization.
        /// </summary>
        protected override dynamic GetOnlineProReviewResultAuditObj(int onlineProReviewResultId,ref string oaUserName)
        {
            dynamic data = new DynamicModel();
            // The left joins keep the review result row even when the creator, role or
            // organization has no match, so those columns can be database NULL.
            var dt = SQLServerHelper.ExecuteDataTable(@"select c.oa_user_name,d.employee_name,f.organization_name,a.create_date,b.project_code, b.project_name,
b.BIDDING_REQUIREMENT,a.review_desc
from buz_online_pro_review_result  a
left join buz_online_pricing_project b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_user c on c.user_id=a.create_by
left join base_employee d on d.employee_id=a.create_by
left join base_r_business_role e on e.business_role_id=a.create_business_Role
left join base_organization f on f.organization_id=e.organization_id
where online_pro_review_result_id=@OnlineProReviewResultId", SQLServerHelper.EPSConnString, new SqlParameter("@OnlineProReviewResultId", onlineProReviewResultId));
            // If no review result has this id, the header properties are never assigned and
            // oaUserName keeps the caller's value, but the supplier query still runs and yields an
            // empty list.
            if (dt.Rows.Count > 0)
            {
                var dr = dt.Rows[0];
                data.ProjectCode = dr.GetString("project_code");
                data.ProjectName = dr.GetString("project_name");
                data.CreateBy = dr.GetString("employee_name");
                data.OrganizationName = dr.GetString("organization_name");
                data.CreateDate = dr.GetDateTime("create_date");
                data.BiddingRequirement = dr.GetString("bidding_requirement");
                data.ReviewDesc = dr.GetString("review_desc");
                  oaUserName = dr.GetString("oa_user_name");
            }
            // The link to the review result is made through the shared online_pricing_project_id,
            // so the list holds every supplier attendance row of the result's project with
            // attend_status of 2 or more. The CASE turns Qualify_Audit_Result 0 or 1 into a text
            // label; any other value, including NULL, becomes NULL because there is no ELSE.
            var supTable = SQLServerHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,b.primary_contacter,b.contacter_mobile,
case when a.Qualify_Audit_Result=0 then '不同意' when a.Qualify_Audit_Result=1 then '同意' end Qualify_Audit_Result,
  a.Qualify_Audit_Desc
 from buz_online_pri_pro_sup_attend a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
left join buz_online_pro_review_result c on c.online_pricing_project_id=a.online_pricing_project_id
where c.online_pro_review_result_id=@OnlineProReviewResultId
and  a.attend_status>=2", SQLServerHelper.EPSConnString, new SqlParameter("@OnlineProReviewResultId", onlineProReviewResultId));
            // Select is deferred, so the rows are read when the list is enumerated, not here; the
            // source DataTable is already in memory.
            var reviewSupList = supTable.AsEnumerable().Select(o1 => new 
            {
                SupplierCode=o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                PrimaryContacter = o1.GetString("primary_contacter"),
                ContacterMobile = o1.GetString("contacter_mobile"),
                QualifyAuditResult = o1.GetString("qualify_audit_result"),
                QualifyAuditDesc = o1.GetString("qualify_audit_desc"),
            
            });
            data.ReviewSupDetailList = reviewSupList;
            return data;
        }

        /// <summary>
        /// Gathers an evaluation adjustment's header, then three lists tied to the same adjustment
        /// id: expert changes, project employee changes and team member replacements.
        /// </summary>
        protected override dynamic GetOnlineEvaluationAdjustAuditObj(int onlineEvaAdjustId, ref string oaUserName)
        {
            dynamic data = new DynamicModel();
            // Both joins use create_by, one to base_employee for the display name and one to
            // base_user for the OA user name.
            var dt = SQLServerHelper.ExecuteDataTable(
              @"select online_pricing_project_code,online_pricing_project_name,
b.employee_name,c.oa_user_name,a.create_date,
adjust_cause
 from buz_online_evaluation_adjust  a
 left join base_employee b on a.create_by=b.employee_id
 left join base_user c on c.user_id=a.create_by
 where online_evaluation_adjust_id=@OnlineEvaAdjustId"
, SQLServerHelper.EPSConnString, new SqlParameter("@OnlineEvaAdjustId", onlineEvaAdjustId));
            // As in the review method, a missing adjustment leaves the header unset and oaUserName
            // unchanged, while the detail queries still run.
            if (dt.Rows.Count > 0)
            {
                var dr = dt.Rows[0];
                data.ProjectCode = dr.GetString("online_pricing_project_code");
                data.ProjectName = dr.GetString("online_pricing_project_name");
                data.CreateDate = dr.GetDateTime("create_date");
                data.CreateBy = dr.GetString("employee_name"); 
                data.AdjustCause = dr.GetString("adjust_cause"); 
                oaUserName = dr.GetString("oa_user_name");
            }
            // employee_type=1 selects the expert rows of this adjustment. The CASE expressions
            // replace the numeric role, expert type, source and adjust type codes with text
            // labels. Codes outside the listed values give NULL, except is_purchase, whose ELSE
            // gives the second label for every value other than 1. Ordering by the row id keeps
            // the list in insertion order.
            var expertTable = SQLServerHelper.ExecuteDataTable(@" select employee_name,user_name,department_name,b.EXPERT_MAJOR,b.EXPERT_POST,employee_contact,expert_email,
 case when is_purchase=1 then '是' else '否' end as is_purchase,
   case when role_type=0 then '监督人员' when role_type=1 then '评委角色' when role_type=2 then '其他人员' when role_type=3 then '评标组长' end as role_type,
     case when a.expert_type=0 then '技术专家' when a.expert_type=1 then '商务专家' when a.expert_type=2 then '全部' end as expert_type,
       case when EMPLOYEE_SOURCE=0 then '手工添加' when employee_source=1 then '选择添加' when employee_source=2 then '随机抽取' end as employee_source,
         case when a.AJUST_TYPE =0 then '未变更' when a.AJUST_TYPE=1 then '添加' when a.AJUST_TYPE=2 then '修改' when a.AJUST_TYPE=3 then '删除' end as AJUST_TYPE
 from buz_Online_Pro_Adjustemployee a
 left join base_expert b on b.employee_id=a.employee_id
  where online_evaluation_adjust_id=@OnlineEvaAdjustId
  and employee_type=1 order by a.online_pro_adjustEmployee_id"
  , SQLServerHelper.EPSConnString, new SqlParameter("@OnlineEvaAdjustId", onlineEvaAdjustId));
            // Property names are taken from the SQL column aliases; GetString matches them in
            // lower case, for example the alias AJUST_TYPE is read as "ajust_type".
            var expertList = expertTable.AsEnumerable().Select(o1 => new
            {
                EmployeeName = o1.GetString("employee_name"),
                UserName = o1.GetString("user_name"),
                DepartmentName = o1.GetString("department_name"),
                ExpertMajor = o1.GetString("expert_major"),
                ExpertPost = o1.GetString("expert_post"),
                EmployeeContact = o1.GetString("employee_contact"),
                ExpertEmail = o1.GetString("expert_email"),
                IsPurchase = o1.GetString("is_purchase"),
                RoleType = o1.GetString("role_type"),
                ExpertType = o1.GetString("expert_type"),
                EmployeeSource = o1.GetString("employee_source"),
                AjustType = o1.GetString("ajust_type"),

            });
            data.EvaluationExpertList = expertList;
            // Same table and labels as the expert query, but employee_type=0 selects the
            // non-expert project employees. This query omits the expert email and purchase flag
            // columns.
            var proEmployeeTable = SQLServerHelper.ExecuteDataTable(@" select    case when role_type=0 then '监督人员' when role_type=1 then '评委角色' when role_type=2 then '其他人员' when role_type=3 then '评标组长' end as role_type,
 employee_name,user_name,department_name,b.EXPERT_MAJOR,b.EXPERT_POST,employee_contact,
 case when EMPLOYEE_SOURCE=0 then '手工添加' when employee_source=1 then '选择添加' when employee_source=2 then '随机抽取' end as employee_source,
case when a.AJUST_TYPE =0 then '未变更' when a.AJUST_TYPE=1 then '添加' when a.AJUST_TYPE=2 then '修改' when a.AJUST_TYPE=3 then '删除' end as AJUST_TYPE
 from buz_Online_Pro_Adjustemployee a
 left join base_expert b on b.employee_id=a.employee_id
  where online_evaluation_adjust_id=@OnlineEvaAdjustId
  and employee_type=0 order by a.online_pro_adjustEmployee_id"
  , SQLServerHelper.EPSConnString, new SqlParameter("@OnlineEvaAdjustId", onlineEvaAdjustId));
            var proEmployeeList = proEmployeeTable.AsEnumerable().Select(o1 => new
            {
                RoleType = o1.GetString("role_type"),
                EmployeeName = o1.GetString("employee_name"),
                UserName = o1.GetString("user_name"),
                DepartmentName = o1.GetString("department_name"),
                ExpertMajor = o1.GetString("expert_major"),
                ExpertPost = o1.GetString("expert_post"),
                EmployeeContact = o1.GetString("employee_contact"),
                EmployeeSource = o1.GetString("employee_source"),
                AjustType = o1.GetString("ajust_type"),

            });
            data.ProEmployeeList = proEmployeeList;
            // Each selection row records a team member replacement. base_user is joined twice, as
            // d for the old employee and as e for the new one, so both user names appear in one
            // row. The organization comes from the selection's business role, and the mobile
            // number from the new employee.
            var proTeamMembersTable = SQLServerHelper.ExecuteDataTable(@"select c.project_role_name,old_employee_name,d.user_name old_user_name,a.employee_name,e.user_name,g.organization_name,h.employee_mobile
from buz_Online_Pro_Team_Mem_Sel a
left join buz_online_pro_team_members b on a.online_pro_team_members_id=b.online_pro_team_members_id
left join base_project_role c on b.project_role_id=c.project_role_id
left join base_user d on d.user_id=a.old_employee_id
left join base_user e on e.user_id=a.employee_id
left join Base_r_Business_Role f on f.business_role_id=a.business_role_id
left join base_organization g on g.organization_id=f.organization_id
left join base_employee h on h.employee_id=a.employee_id
where online_evaluation_adjust_id=@OnlineEvaAdjustId order by a.online_pro_team_mem_sel_id"
  , SQLServerHelper.EPSConnString, new SqlParameter("@OnlineEvaAdjustId", onlineEvaAdjustId));
            var proTeamMembersList = proTeamMembersTable.AsEnumerable().Select(o1 => new
            {
                ProjectRoleName = o1.GetString("project_role_name"),
                OldEmployeeName = o1.GetString("old_employee_name"),
                OldUserName = o1.GetString("old_user_name"),
                EmployeeName = o1.GetString("employee_name"),
                UserName = o1.GetString("user_name"),
                OrganizationName = o1.GetString("organization_name"),
                EmployeeMobile = o1.GetString("employee_mobile"),

            });
            data.ProTeamMembersList = proTeamMembersList;

            // The three lists are still lazy sequences when the object is returned.
            return data;
        }
    }
}
