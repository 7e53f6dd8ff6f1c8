/*
 * Gathers the details of one evaluation plan into a single dynamic object by running three SQL
 * Server queries, all keyed on the same plan id. The first query fills the plan's header fields
 * and passes the creator's OA user name back through the ref parameter. The second and third
 * queries attach the supplier list and the expert list. The header is filled only when the first
 * query returns a row, but both lists are attached in every case.
 */
using System.Linq;
using System.Text;
using Eps.WebService.Helper;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns the assembled object and may overwrite oaUserName; the caller's value stays
        /// unchanged when the plan id matches no row.
        /// </summary>
        protected override object GetEvaluationPlanAuditObj(int evaluationPlanId, ref string oaUserName)
        {
            dynamic obj = new DynamicModel();

            // CASE expressions turn stored codes into text labels: 0 gives the first label and any
            // other value gives the second. STUFF over FOR XML PATH joins the scope names with
            // commas and then removes the leading one, so names A and B become ",A,B" and then
            // "A,B". The scope joins repeat plan rows, and GROUP BY folds those repeats back
            // together.
            DataTable dt_Audit = SQLServerHelper.ExecuteDataTable(@"
            select o2.oa_user_name,o3.employee_name as create_by,o1.adjust_name,o1.adjust_code,o7.set_name,o8.employee_name as EvaluationBy,o1.EVALUATION_CYCLE,o1.CYCLE_BEGIN_MONTH,o1.ADJUST_DESC,
            case when o1.EVALUATION_TYPE=0 then '打分式' else '投票式' end  EVALUATION_TYPE  , 
            case when o1.SCORE_SUM_TYPE=0 then '加权平均' else '去掉最高分最低分后加权平均' end SCORE_SUM_TYPE ,
			case when o1.IS_SOME_SCORE=0 then '否' else '是' end IsSomeScore ,
            case when o1.IS_EXPERT_SIGN=0 then '否' else '是' end IsExpertSign ,
			(STUFF((select ','+ organization_name from  base_organization o join Buz_Evaluation_Plan_Scope s on s.ORGANIZATION_ID = o.ORGANIZATION_ID where s.evaluation_plan_id = o1.evaluation_plan_id for xml path('') ),1,1,'')) as organization_name,  
			(STUFF((select ','+ material_category_name from  base_material_category m join Buz_Evaluation_Plan_Scope s on s.MATERIAL_CATEGORY_ID = m.MATERIAL_CATEGORY_ID where s.evaluation_plan_id = o1.evaluation_plan_id for xml path('') ),1,1,'')) as material_category_name 
			from buz_evaluation_plan o1 
            left join base_user o2 on o1.create_by = o2.user_id
            left join base_employee o3 on o1.create_by = o3.employee_id
            left join Buz_Evaluation_Plan_Scope  o4 on o1.evaluation_plan_id = o4.evaluation_plan_id
            left join base_organization o5 on o4.organization_id = o5.organization_id
            left join base_material_category o6 on o4.material_category_id = o6.material_category_id
            left join buz_performance_eva_rate_set o7 on o1.performance_eva_rate_set_id = o7.performance_eva_rate_set_id
            left join base_employee o8 on o1.evaluation_by = o8.employee_id 
            where o1.evaluation_plan_id=@EvaluationPlanId 
			group by o2.oa_user_name,o3.employee_name,o1.adjust_name,o1.adjust_code,o1.EVALUATION_TYPE,o1.SCORE_SUM_TYPE,o1.IS_SOME_SCORE,o7.set_name,o8.employee_name,
            o1.EVALUATION_CYCLE,o1.CYCLE_BEGIN_MONTH,o1.IS_EXPERT_SIGN,o1.ADJUST_DESC,o1.evaluation_plan_id ",
               SQLServerHelper.EPSConnString,
             new SqlParameter("@EvaluationPlanId", evaluationPlanId));
            // Only the first row is read, and the header fields are left unset when no row comes
            // back.
            if (dt_Audit.Rows.Count > 0)
            {
                var row = dt_Audit.Rows[0];
                obj.CreateBy = row.GetString("create_by");
                obj.AdjustName = row.GetString("adjust_name");
                obj.AdjustCode = row.GetString("adjust_code");
                obj.EvaluationType = row.GetString("EVALUATION_TYPE");
                obj.ScoreSumType = row.GetString("SCORE_SUM_TYPE");
                obj.IsSomeScore = row.GetString("IsSomeScore");
                obj.SetName = row.GetString("set_name");
                obj.EvaluationBy = row.GetString("EvaluationBy");
                obj.EvaluationCycle = row.GetString("EVALUATION_CYCLE");
                obj.CycleBeginMonth = row.GetString("CYCLE_BEGIN_MONTH");
                obj.IsExpertSign = row.GetString("IsExpertSign");
                obj.AdjustDesc = row.GetString("ADJUST_DESC");
                obj.OrganizationName = row.GetString("organization_name");
                obj.MaterialCategoryName = row.GetString("material_category_name");
                // The OA user name goes out through the ref parameter rather than onto the object.
                oaUserName = row.GetString("oa_user_name");
            }
            DataTable dt_EvaluationSup = SQLServerHelper.ExecuteDataTable(@"
            select o2.supplier_code,o2.supplier_name,o2.primary_contacter,o2.contacter_mobile from buz_evaluation_plan_object o1 
            left join base_supplier o2 on o1.supplier_id = o2.supplier_id
            where o1.evaluation_plan_id=@EvaluationPlanId  ",
               SQLServerHelper.EPSConnString,
             new SqlParameter("@EvaluationPlanId", evaluationPlanId));
            // The Select is deferred, so the DataTable is kept by the closure and each row is
            // projected only when the list is enumerated.
            var evaluationSupList = dt_EvaluationSup.AsEnumerable().Select(o1 => new
            {
                SupplierCode = o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                PrimaryContacter = o1.GetString("primary_contacter"),
                ContacterMobile = o1.GetString("contacter_mobile")
            });
            obj.EvaluationSupList = evaluationSupList;
            // EXPERT_ADD_TYPE has labels only for 0, 1 and 2; any other value yields NULL because
            // the CASE has no ELSE.
            DataTable dt_EvaluationExpert = SQLServerHelper.ExecuteDataTable(@"
             select expert_name, expert_mobile,case when EXPERT_ADD_TYPE=0 then '手工添加' when EXPERT_ADD_TYPE=1 then '选择添加' when EXPERT_ADD_TYPE=2 then '随机抽取'  end EXPERT_ADD_TYPE  ,score_coefficient from Buz_Evaluation_Plan_Expert
             where evaluation_plan_id=@EvaluationPlanId ",
               SQLServerHelper.EPSConnString,
             new SqlParameter("@EvaluationPlanId", evaluationPlanId));
            // The coefficient is read as a string like the other fields, so its numeric type does
            // not carry through to the object.
            var evaluationExpertList = dt_EvaluationExpert.AsEnumerable().Select(o1 => new
            {
                ExpertName = o1.GetString("expert_name"),
                ExpertMobile = o1.GetString("expert_mobile"),
                ExpertAddType = o1.GetString("EXPERT_ADD_TYPE"),
                ScoreCoefficient = o1.GetString("score_coefficient")
            });
            obj.EvaluationExpertList = evaluationExpertList;
            // EvaluationSupList and EvaluationExpertList are always set, even if empty, so a
            // caller can enumerate them without checking whether the plan was found.
            return obj;
        }
    }
}
