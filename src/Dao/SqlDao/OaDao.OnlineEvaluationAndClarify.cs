/*
 * Builds the audit data for two online procurement workflows: a project evaluation and bidding
 * record, and a pre-bid clarification record. Each method takes a record id and runs parameterized
 * SQL Server queries through the shared helper. It copies the first header row into a dynamic
 * model and hands the creator's OA user name back through the ref parameter. The evaluation method
 * also runs three list queries on the same id and attaches them as collections of anonymous
 * objects. The SQL CASE expressions turn numeric codes into Chinese display labels, so callers get
 * readable text rather than codes.
 */
using Eps.WebService.Helper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WonderFramework.Common;
using WonderFramework.Domain;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {


        #region 在线立项评估招标流程审计


        /// <summary>
        /// 获取在线立项评估招标流程审计Obj
        /// </summary>
        protected override Object GetOnlineEvaluationAuditObj(int onlineEvaluationId, ref string oaUserName)
        {
            // Properties exist only once assigned, so when no header row matches, the returned
            // model carries just the three list properties.
            dynamic result = new DynamicModel();
            // Each CASE maps 0 to the "no" label and 1 to "yes"; any other value, including NULL,
            // yields NULL. Left joins keep the evaluation row when the creator, role, organization
            // or project lookup finds nothing.
            StringBuilder strSql = new StringBuilder(@"select b.oa_user_name, c.employee_name, e.organization_name,a.create_date,
f.project_code,f.project_name,
case when f.is_bid_evaluation=0 then '否'when f.is_bid_evaluation=1 then '是'end is_bid_evaluation,
case when f.is_online_evaluation =0 then '否' when f.is_online_evaluation=1 then '是' end is_online_evaluation,
a.ADJUST_DESC
from buz_online_evaluation a
left join base_user b on a.create_by=b.user_id
left join base_employee c on c.employee_id=b.user_id
left join base_R_business_Role d on d.business_role_id=a.create_business_role
left join base_organization e on e.organization_id=d.organization_id
left join buz_online_pricing_project f on f.online_pricing_project_id=a.online_pricing_project_id
where a.online_evaluation_id=@OnlineEvaluationId");
            SqlParameter[] parameters = {
                   new SqlParameter("@OnlineEvaluationId", onlineEvaluationId)
                  };
            DataTable dt = SQLServerHelper.ExecuteDataTable(strSql.ToString(), SQLServerHelper.EPSConnString, parameters);
            // Only the first row is read. If the id matches nothing, the header fields stay unset
            // and oaUserName keeps whatever value the caller passed in.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                result.ProjectCode = row.GetString("project_code");
                result.ProjectName = row.GetString("project_name");
                result.CreateDate = row.GetDateTime("create_date");
                result.CreateBy = row.GetString("employee_name");
                result.OrganizationName = row.GetString("organization_name");
                result.AdjustDesc = row.GetString("adjust_desc");
                result.IsBidEvaluation = row.GetString("is_bid_evaluation");
                result.IsOnlineEvaluation = row.GetString("is_online_evaluation");
                // This ref output lets the caller learn which OA account created the record
                // alongside the returned object.
                oaUserName = row.GetString("oa_user_name");

            }
            // Expert rows are keyed on the evaluation id directly and ordered by their own row id.
            // Role code 1 means panel leader and 0 member; type 0 is technical, 1 business, 2
            // both. Add type 0 is manual, 1 selected, 2 randomly drawn.
            DataTable expertTable = SQLServerHelper.ExecuteDataTable(@"select a.expert_name, b.user_name,organization_name,expert_mobile,expert_email,
case when is_purchase=0 then '否' when is_purchase=1 then '是' end is_purchase,
case when expert_role=0 then '评标组员' when expert_role=1 then '评标组长' end expert_role,
case when a.expert_type=0 then '技术评估' when a.expert_type=1 then '商务评估' when a.expert_type=2 then '全部' end expert_type,
case when EXPERT_ADD_TYPE=0 then '手工添加' when EXPERT_ADD_TYPE=1 then '选择添加' when EXPERT_ADD_TYPE=2 then '随机抽取'end expert_add_type,
expert_major,expert_post
from buz_online_evaluation_expert a
left join base_user b on a.employee_id= b.user_id
left join base_expert c on c.employee_id=a.employee_id
where a.online_evaluation_id=@OnlineEvaluationId order by a.online_evaluation_expert_id", SQLServerHelper.EPSConnString, new SqlParameter[] { new SqlParameter("@OnlineEvaluationId", onlineEvaluationId) });

            // Select is deferred, so the projection runs when the list is enumerated. It reads the
            // already filled DataTable and does not query the database again. Snake_case names
            // keep the SQL column names for the consumer.
            var evaluationExpertList = expertTable.AsEnumerable().Select(o1 => new {
                expert_name = o1.GetString("expert_name"),
                user_name = o1.GetString("user_name"),
                organization_name = o1.GetString("organization_name"),
                expert_mobile = o1.GetString("expert_mobile"),
                expert_email = o1.GetString("expert_email"),
                is_purchase = o1.GetString("is_purchase"),
                expert_role = o1.GetString("expert_role"),
                expert_type = o1.GetString("expert_type"),
                expert_add_type = o1.GetString("expert_add_type"),
                expert_major = o1.GetString("expert_major"),
                expert_post = o1.GetString("expert_post")
            });
            result.EvaluationExpertList = evaluationExpertList;

            // Project staff are reached through the shared online pricing project id, not the
            // evaluation id. Every evaluation on the same project therefore returns the same staff
            // list. The WHERE on the joined evaluation table drops staff rows that have no
            // matching evaluation. Role type 0 is supervisor, 1 judge, 2 other, 3 panel leader.
            DataTable proEmployeeTable = SQLServerHelper.ExecuteDataTable(@"select 
case when role_type=0 then '监督人员' when role_type=1 then '评委角色' when role_type=2 then '其它人员' when role_type=3 then '评标组长' end role_type,
employee_name,user_name,expert_major,expert_post,department_name,employee_contact,
case when employee_source=0 then '手工添加' when employee_source=1 then '选择添加' when employee_source=2 then '随机抽取' end employee_source
from buz_online_pro_employee a 
left join buz_online_evaluation b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_expert c on c.employee_id=a.employee_id
where b.online_evaluation_id=@OnlineEvaluationId order by a.online_pro_employee_id", SQLServerHelper.EPSConnString, new SqlParameter[] { new SqlParameter("@OnlineEvaluationId", onlineEvaluationId) });

            var proEmployeeList = proEmployeeTable.AsEnumerable().Select(o1 => new {
                role_type = o1.GetString("role_type"),
                employee_name = o1.GetString("employee_name"),
                user_name = o1.GetString("user_name"),
                expert_major = o1.GetString("expert_major"),
                expert_post = o1.GetString("expert_post"),
                department_name = o1.GetString("department_name"),
                employee_contact = o1.GetString("employee_contact"),
                employee_source = o1.GetString("employee_source")
            });
            result.ProEmployeeList = proEmployeeList;


            // Team member selections also link through the pricing project id. The role name comes
            // via the team member row, and the organization via the selection's business role.
            DataTable proTeamMembersTable = SQLServerHelper.ExecuteDataTable(@"select d.project_role_name,a.employee_name,e.user_name,g.organization_name,h.employee_mobile
 from buz_online_pro_team_mem_sel a
left join buz_online_evaluation b on a.online_pricing_project_id = b.online_pricing_project_id
left join buz_online_pro_team_members c on a.online_pro_team_members_id=c.online_pro_team_members_id
left join base_project_role d on d.project_role_id=c.project_role_id
left join base_user e on e.user_id=a.employee_id 
left join base_r_business_role f on f.business_role_id=a.business_role_id
left join base_organization g on g.organization_id=f.organization_id
left join base_employee h on h.employee_id=a.employee_id
where b.online_evaluation_id=@OnlineEvaluationId order by a.online_pro_team_mem_sel_id", SQLServerHelper.EPSConnString, new SqlParameter[] { new SqlParameter("@OnlineEvaluationId", onlineEvaluationId) });

            var proTeamMembersList = proTeamMembersTable.AsEnumerable().Select(o1 => new {
                project_role_name = o1.GetString("project_role_name"),
                employee_name = o1.GetString("employee_name"),
                user_name = o1.GetString("user_name"),
                organization_name = o1.GetString("organization_name"),
                employee_mobile = o1.GetString("employee_mobile")
            });
            result.ProTeamMembersList = proTeamMembersList;

           

            // The dynamic model is returned as object, so consumers must read its properties
            // dynamically or by reflection.
            return result;
        }
        #endregion



        #region 在线招标前澄清审计


        /// <summary>
        /// Follows the same pattern for a pre-bid clarification, keyed by clarify id, but returns
        /// only header fields and no lists.
        /// </summary>
        protected override object GetOnlineClarifyBeforeBidAuditObj(int clarifyId, ref string oaUserName)
        {
            dynamic result = new DynamicModel();
            // Unlike the evaluation query, the employee name is joined on create_by directly. The
            // project is found through the project_id column.
            StringBuilder strSql = new StringBuilder(@"select clarify_code,clarify_title,b.oa_user_name,c.employee_name,a.create_date,clarify_content ,d.project_code ,d.project_name
from Buz_Online_Clarify_Before_Bid a
left join base_user b on a.create_by=b.user_id
left join base_employee c on a.create_by=c.employee_id
left join buz_online_pricing_project d on a.project_id=d.online_pricing_project_id
where clarify_id=@ClarifyId");
            SqlParameter[] parameters = {
                   new SqlParameter("@ClarifyId", clarifyId)
                                     
                  };
            DataTable dt = SQLServerHelper.ExecuteDataTable(strSql.ToString(), SQLServerHelper.EPSConnString, parameters);
            // On no match the returned model has no properties, and oaUserName is left unchanged.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                result.ClarifyCode = row.GetString("clarify_code");
                result.ClarifyTitle = row.GetString("clarify_title");
                result.CreateDate = row.GetDateTime("create_date");
                result.CreateBy = row.GetString("employee_name");
                result.ClarifyContent = row.GetString("clarify_content");
                result.ProjectCode = row.GetString("project_code");
                result.ProjectName = row.GetString("project_name");
                oaUserName = row.GetString("oa_user_name");

            }
            return result;
        }
        #endregion
    }
}
