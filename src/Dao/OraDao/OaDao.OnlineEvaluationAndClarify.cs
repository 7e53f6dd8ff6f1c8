/*
 * Builds the data objects that OA approval workflows receive for an online evaluation and for a
 * pre-bid clarification. Each method runs parameterized Oracle queries on the EPS connection,
 * copies the first header row onto a DynamicModel, and writes the creator's OA user name back
 * through the ref parameter. The evaluation method also attaches three lists: experts, project
 * personnel and selected team members, each ordered by its table's id column. Coded columns become
 * Chinese display labels inside the SQL through decode, so callers receive text rather than
 * numeric codes.
 */
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OracleClient;
using WonderFramework.Common;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        #region 在线评估信息发起OA流程
        /// <summary>
        /// 获取在线评估的审批数据
        /// </summary>
        /// <param name="onlineEvaluationId"></param>
        /// <param name="oaUserName"></param>
        /// <returns></returns>
        protected override object GetOnlineEvaluationAuditObj(int onlineEvaluationId, ref string oaUserName)
        {
            dynamic onlineEvaluationAuditObj = new DynamicModel();
            // Left joins keep the evaluation row even when its creator, business role,
            // organization or pricing project has no match; those columns then come back null.
            // Decode maps 0 to 否 and 1 to 是, and any other value to null.
            DataTable BaseDt = OraHelper.ExecuteDataTable(@"select b.oa_user_name, c.employee_name, e.organization_name,a.create_date,
f.project_code,f.project_name,
decode(f.is_bid_evaluation,0,'否',1,'是') is_bid_evaluation,
decode(f.is_online_evaluation ,0,'否',1,'是') is_online_evaluation,
a.ADJUST_DESC
from buz_online_evaluation a
left join base_user b on a.create_by=b.user_id
left join base_employee c on c.employee_id=b.user_id
left join base_R_business_Role d on d.business_role_id=a.create_business_role
left join base_organization e on e.organization_id=d.organization_id
left join buz_online_pricing_project f on f.online_pricing_project_id=a.online_pricing_project_id
where a.online_evaluation_id=:OnlineEvaluationId", OraHelper.EPSConnString,
                new OracleParameter(":OnlineEvaluationId", onlineEvaluationId));
            // Only the first row is read. If nothing matches the id, no header properties are set
            // and oaUserName keeps whatever value the caller passed in.
            if (BaseDt.Rows.Count > 0)
            {
                DataRow dataRow = BaseDt.Rows[0];
                onlineEvaluationAuditObj.ProjectCode = dataRow.GetString("project_code");
                onlineEvaluationAuditObj.ProjectName = dataRow.GetString("project_name");
                onlineEvaluationAuditObj.CreateDate = dataRow.GetDateTime("create_date");
                onlineEvaluationAuditObj.CreateBy = dataRow.GetString("employee_name");
                onlineEvaluationAuditObj.OrganizationName = dataRow.GetString("organization_name");
                onlineEvaluationAuditObj.AdjustDesc = dataRow.GetString("adjust_desc");
                onlineEvaluationAuditObj.IsBidEvaluation = dataRow.GetString("is_bid_evaluation");
                onlineEvaluationAuditObj.IsOnlineEvaluation = dataRow.GetString("is_online_evaluation");
                // The creator's OA account name goes back to the caller through the ref parameter
                // rather than onto the returned object.
                oaUserName = dataRow.GetString("oa_user_name");
            }

            // Each decode turns a code into a label. For example, expert_role 1 becomes 评标组长, and
            // expert_add_type 2 becomes 随机抽取. Codes that are not listed come out null. The
            // base_expert join supplies major and post by employee id.
            DataTable dt = OraHelper.ExecuteDataTable(@"select a.expert_name, b.user_name,organization_name,expert_mobile,expert_email,
decode(is_purchase,0,'否',1,'是') is_purchase,
decode(expert_role,0,'评标组员',1,'评标组长') expert_role,
decode(a.expert_type,0,'技术评估',1,'商务评估',2,'全部') expert_type,
decode(EXPERT_ADD_TYPE,0,'手工添加',1,'选择添加',2,'随机抽取') expert_add_type,
expert_major,expert_post
from buz_online_evaluation_expert a
left join base_user b on a.employee_id= b.user_id
left join base_expert c on c.employee_id=a.employee_id
where a.online_evaluation_id=:OnlineEvaluationId order by a.online_evaluation_expert_id", OraHelper.EPSConnString,
                new OracleParameter(":OnlineEvaluationId", onlineEvaluationId));

            // Select is deferred, so these anonymous objects are built from the DataTable each
            // time the list is enumerated, not at this line.
            var evaluationExpertList = dt.AsEnumerable().Select(o1 => new
            {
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
            }
                );

            onlineEvaluationAuditObj.EvaluationExpertList = evaluationExpertList;

            // Personnel are reached through the project. The evaluation's pricing project links to
            // every employee row of that project. Because the filter on b sits in WHERE, the left
            // join to buz_online_evaluation behaves like an inner join.
            DataTable dtPPE = OraHelper.ExecuteDataTable(@"select 
decode(role_type,0,'监督人员',1,'评委角色',2,'其它人员',3,'评标组长') role_type,
employee_name,user_name,expert_major,expert_post,department_name,employee_contact,
decode(employee_source,0,'手工添加',1,'选择添加',2,'随机抽取') employee_source
from buz_online_pro_employee a 
left join buz_online_evaluation b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_expert c on c.employee_id=a.employee_id
where b.online_evaluation_id=:OnlineEvaluationId order by a.online_pro_employee_id", OraHelper.EPSConnString,
                new OracleParameter(":OnlineEvaluationId", onlineEvaluationId));

            var proEmployeeList = dtPPE.AsEnumerable().Select(o1 => new
            {
                role_type = o1.GetString("role_type"),
                employee_name = o1.GetString("employee_name"),
                user_name = o1.GetString("user_name"),
                expert_major = o1.GetString("expert_major"),
                expert_post = o1.GetString("expert_post"),
                department_name = o1.GetString("department_name"),
                employee_contact = o1.GetString("employee_contact"),
                employee_source = o1.GetString("employee_source")

            });

            onlineEvaluationAuditObj.ProEmployeeList = proEmployeeList;


            // These are the team member selections for the evaluation's pricing project, limited
            // to rows whose online_evaluation_adjust_id is 0. The role name is found through the
            // team member row, and the organization is found through the selection's business
            // role.
            DataTable dtPPTME = OraHelper.ExecuteDataTable(@"select d.project_role_name,a.employee_name,e.user_name,g.organization_name,h.employee_mobile
 from buz_online_pro_team_mem_sel a
left join buz_online_evaluation b on a.online_pricing_project_id = b.online_pricing_project_id
left join buz_online_pro_team_members c on a.online_pro_team_members_id=c.online_pro_team_members_id
left join base_project_role d on d.project_role_id=c.project_role_id
left join base_user e on e.user_id=a.employee_id 
left join base_r_business_role f on f.business_role_id=a.business_role_id
left join base_organization g on g.organization_id=f.organization_id
left join base_employee h on h.employee_id=a.employee_id
where b.online_evaluation_id=:OnlineEvaluationId and a.online_evaluation_adjust_id=0 order by a.online_pro_team_mem_sel_id", OraHelper.EPSConnString,
                new OracleParameter(":OnlineEvaluationId", onlineEvaluationId));

            // Like the other lists, this is a deferred projection over dtPPTME that stores only
            // the five display columns under their SQL names.
            var proTeamMembersList = dtPPTME.AsEnumerable().Select(o1 => new
            {
                project_role_name = o1.GetString("project_role_name"),
                employee_name = o1.GetString("employee_name"),
                user_name = o1.GetString("user_name"),
                organization_name = o1.GetString("organization_name"),
                employee_mobile = o1.GetString("employee_mobile")
            });

            onlineEvaluationAuditObj.ProTeamMembersList = proTeamMembersList;
            
            // The model is returned as object. Callers read the header properties and the three
            // lists dynamically.
            return onlineEvaluationAuditObj;
        }
        #endregion

        #region 在线答疑信息发起OA流程
        /// <summary>
        /// 获取评标前答疑的审批数据
        /// </summary>
        /// <param name="clarifyId"></param>
        /// <param name="oaUserName"></param>
        /// <returns></returns>
        protected override object GetOnlineClarifyBeforeBidAuditObj(int clarifyId, ref string oaUserName)
        {
            dynamic onlineClarifyBeforeBidAuditObj = new DynamicModel();
            // The creator is joined to both base_user and base_employee on create_by. The project
            // is found by matching project_id against the pricing project key, so a missing
            // project leaves the project code and name null.
            DataTable BaseDt = OraHelper.ExecuteDataTable(@"select clarify_code,clarify_title,b.oa_user_name,c.employee_name,a.create_date,clarify_content ,d.project_code ,d.project_name
from Buz_Online_Clarify_Before_Bid a
left join base_user b on a.create_by=b.user_id
left join base_employee c on a.create_by=c.employee_id
left join buz_online_pricing_project d on a.project_id=d.online_pricing_project_id
where clarify_id=:ClarifyId", OraHelper.EPSConnString,
               new OracleParameter(":ClarifyId", clarifyId));
            // The same first-row rule applies here: with no match, the returned model carries no
            // properties and oaUserName is left unchanged.
            if (BaseDt.Rows.Count > 0)
            {
                DataRow dataRow = BaseDt.Rows[0];
                onlineClarifyBeforeBidAuditObj.ClarifyCode = dataRow.GetString("clarify_code");
                onlineClarifyBeforeBidAuditObj.ClarifyTitle = dataRow.GetString("clarify_title");
                onlineClarifyBeforeBidAuditObj.CreateDate = dataRow.GetDateTime("create_date");
                onlineClarifyBeforeBidAuditObj.CreateBy = dataRow.GetString("employee_name");
                onlineClarifyBeforeBidAuditObj.ClarifyContent = dataRow.GetString("clarify_content");
                onlineClarifyBeforeBidAuditObj.ProjectCode = dataRow.GetString("project_code");
                onlineClarifyBeforeBidAuditObj.ProjectName = dataRow.GetString("project_name");
                oaUserName = dataRow.GetString("oa_user_name");
            }

            // Unlike the evaluation payload, this object carries only header fields and has no
            // attached lists.
            return onlineClarifyBeforeBidAuditObj;
        }
        #endregion
    }
}
