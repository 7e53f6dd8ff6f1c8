/*
 * Builds one dynamic audit object for an evaluation plan from three Oracle queries against the EPS
 * connection: a plan header with joined names and decoded labels, the plan's suppliers, and its
 * experts. The header query also returns the creator's OA user name through the ref parameter.
 * Supplier and expert rows are attached as LINQ projections over the already filled DataTables.
 */
using Eps.WebService.Helper;
using WonderFramework.Common;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao:IOaDao
    {
        protected override dynamic GetEvaluationPlanAuditObj(int evaluationPlanId,ref string oaUserName)
        {
            dynamic oaObject = new DynamicModel();
            // Grouping by every non-aggregated column collapses the one-to-many scope join into a
            // single row per group, while wm_concat joins the organization and material category
            // names from all scope rows into comma-separated strings. Each decode maps a numeric
            // code to a Chinese display label, and a code outside the listed values yields null.
            DataTable oaTable = OraHelper.ExecuteDataTable(@"
            select o2.oa_user_name,o3.employee_name as create_by,o1.adjust_name,o1.adjust_code,decode(o1.EVALUATION_TYPE,0,'打分式',1,'投票式')as EVALUATION_TYPE , 
            decode(o1.SCORE_SUM_TYPE,0,'加权平均',1,'去掉最高分最低分后加权平均')as SCORE_SUM_TYPE, decode(o1.IS_SOME_SCORE,0,'否',1,'是') as IsSomeScore,o7.set_name,o8.employee_name as EvaluationBy,
            o1.EVALUATION_CYCLE,o1.CYCLE_BEGIN_MONTH,decode(o1.IS_EXPERT_SIGN,0,'否',1,'是') as IsExpertSign,o1.ADJUST_DESC,wmsys.wm_concat(to_char(o5.organization_name)) as organization_name,
            wmsys.wm_concat(to_char(o6.material_category_name)) as material_category_name from buz_evaluation_plan o1 
            left join base_user o2 on o1.create_by = o2.user_id
            left join base_employee o3 on o1.create_by = o3.employee_id
            left join Buz_Evaluation_Plan_Scope  o4 on o1.evaluation_plan_id = o4.evaluation_plan_id
            left join base_organization o5 on o4.organization_id = o5.organization_id
            left join base_material_category o6 on o4.material_category_id = o6.material_category_id
            left join buz_performance_eva_rate_set o7 on o1.performance_eva_rate_set_id = o7.performance_eva_rate_set_id
            left join base_employee o8 on o1.evaluation_by = o8.employee_id 
            where o1.evaluation_plan_id=:EvaluationPlanId group by o2.oa_user_name,o3.employee_name,o1.adjust_name,o1.adjust_code,o1.EVALUATION_TYPE,o1.SCORE_SUM_TYPE,o1.IS_SOME_SCORE,o7.set_name,o8.employee_name,
            o1.EVALUATION_CYCLE,o1.CYCLE_BEGIN_MONTH,o1.IS_EXPERT_SIGN,o1.ADJUST_DESC ", OraHelper.EPSConnString,
               new OracleParameter(":EvaluationPlanId", evaluationPlanId));

            // When no plan matches, the header fields stay unset and oaUserName keeps the caller's
            // value. The supplier and expert queries below still run and attach their lists.
            if (oaTable.Rows.Count > 0)
            {
                // Only the first row is read, so any further rows the grouping produces are
                // ignored.
                DataRow DrOa = oaTable.Rows[0];
                oaObject.CreateBy=DrOa.GetString("create_by");
                oaObject.AdjustName=DrOa.GetString("adjust_name");
                oaObject.AdjustCode = DrOa.GetString("adjust_code");
                oaObject.EvaluationType = DrOa.GetString("EVALUATION_TYPE");
                oaObject.ScoreSumType = DrOa.GetString("SCORE_SUM_TYPE");
                oaObject.IsSomeScore = DrOa.GetString("IsSomeScore");
                oaObject.SetName = DrOa.GetString("set_name");
                oaObject.EvaluationBy = DrOa.GetString("EvaluationBy");
                oaObject.EvaluationCycle = DrOa.GetString("EVALUATION_CYCLE");
                oaObject.CycleBeginMonth = DrOa.GetString("CYCLE_BEGIN_MONTH");
                oaObject.IsExpertSign = DrOa.GetString("IsExpertSign");
                oaObject.AdjustDesc = DrOa.GetString("ADJUST_DESC");
                oaObject.OrganizationName = DrOa.GetString("organization_name");
                oaObject.MaterialCategoryName = DrOa.GetString("material_category_name");
                // This is the only place the ref parameter is assigned.
                oaUserName= DrOa.GetString("oa_user_name");
            }
            // The left join keeps every plan object row, so an object whose supplier_id has no
            // base_supplier match still appears, with null supplier columns.
            DataTable supplierTable = OraHelper.ExecuteDataTable(@"
            select o2.supplier_code,o2.supplier_name,o2.primary_contacter,o2.contacter_mobile from buz_evaluation_plan_object o1 
            left join base_supplier o2 on o1.supplier_id = o2.supplier_id
            where o1.evaluation_plan_id=:EvaluationPlanId  ", OraHelper.EPSConnString,
               new OracleParameter(":EvaluationPlanId", evaluationPlanId));
            // The projection is deferred and re-reads supplierTable each time EvaluationSupList is
            // enumerated. That works because the table is already fully loaded in memory and needs
            // no open connection.
            var dataSup = from o1 in supplierTable.AsEnumerable()
                          select new
                  {
                      supplierCode = o1.GetString("supplier_code"),
                      supplierName = o1.GetString("supplier_name"),
                      primaryContacter = o1.GetString("primary_contacter"),
                      contacterMobile = o1.GetString("contacter_mobile"),
                  };
            oaObject.EvaluationSupList = dataSup;

            // Experts are read directly from the plan's expert table with no joins. The add type
            // is decoded to a display label: for example, 2 becomes the random-draw label, and an
            // unlisted code becomes null.
            DataTable expertTable = OraHelper.ExecuteDataTable(@"
             select expert_name, expert_mobile, decode(EXPERT_ADD_TYPE,0,'手工添加',1,'选择添加',2,'随机抽取')as EXPERT_ADD_TYPE ,score_coefficient from Buz_Evaluation_Plan_Expert
             where evaluation_plan_id=:EvaluationPlanId ", OraHelper.EPSConnString,
               new OracleParameter(":EvaluationPlanId", evaluationPlanId));
            // score_coefficient is read through GetString, so the coefficient reaches the caller
            // as text rather than as a number.
            var dataExpert = from o1 in expertTable.AsEnumerable()
                             select new
                          {
                              expertName = o1.GetString("expert_name"),
                              expertMobile = o1.GetString("expert_mobile"),
                              expertAddType = o1.GetString("EXPERT_ADD_TYPE"),
                              scoreCoefficient = o1.GetString("score_coefficient"),
                          };
            oaObject.EvaluationExpertList = dataExpert;

            // The returned object carries the header fields only when a plan row was found, but it
            // always carries both lists, which may be empty.
            return oaObject;
        }
    }
}
