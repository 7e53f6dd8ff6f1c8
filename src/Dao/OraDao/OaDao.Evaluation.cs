/*
 * Builds one dynamic approval view of an evaluation for the OA side by running three Oracle
 * queries, each bound to the same evaluation id: a header query, a supplier query and an expert
 * query. Header fields and the caller's OA user name are filled only when the header query returns
 * a row. The supplier and expert lists are attached whether or not the header exists. Code columns
 * are turned into Chinese display labels inside SQL by decode, so the C# side only copies strings.
 */
using System.Data.OracleClient;
using Eps.WebService.Helper;
using Eps.WebService.Model;
using WonderFramework.Common;
using System.Linq;
using System.Data;
using System.Text;

namespace Eps.WebService.Dao.OraDao
{
    #region OA Dao
    /// <summary>
    /// OA DAO实现类
    /// </summary>
    public partial class OaDao : IOaDao
    {
        #region 获取评价审批对象列表
        /// <summary>
        /// 获取评价审批对象列表
        /// </summary>
        /// <param name="evaluationId">评价Id</param>
        /// <param name="oaUserName">用户名</param>
        /// <returns></returns>
        protected override dynamic GetEvaluationAuditObj(int evaluationId, ref string oaUserName)
        {
            #region 对象赋值
            dynamic evaluationAuditObj = new DynamicModel();
            // The left joins through the plan scope can give several rows per evaluation; grouping
            // on the header columns collapses them, and wm_concat joins every matching
            // organization and material category name into one comma-separated string. A decode
            // code outside the listed values yields null.
            var dt = OraHelper.ExecuteDataTable(
             @"
           select o2.oa_user_name,o3.employee_name as create_by,o1.adjust_name,o1.adjust_code,o1.EVALUATION_MONTH,o1.EVALUATION_END_MONTH,decode(o1.EVALUATION_TYPE,0,'打分式',1,'投票式')as EVALUATION_TYPE , 
            decode(o1.SCORE_SUM_TYPE,0,'加权平均',1,'去掉最高分最低分后加权平均')as SCORE_SUM_TYPE, decode(o1.IS_SOME_SCORE,0,'否',1,'是') as IsSomeScore,
            decode(o1.IS_EXPERT_SIGN,0,'否',1,'是') as IsExpertSign,o1.ADJUST_DESC,wmsys.wm_concat(to_char(o5.organization_name)) as organization_name,
            wmsys.wm_concat(to_char(o6.material_category_name)) as material_category_name from buz_evaluation o1 
            left join base_user o2 on o1.create_by = o2.user_id
            left join base_employee o3 on o1.create_by = o3.employee_id
            left join Buz_Evaluation_Plan_Scope  o4 on o1.evaluation_plan_id = o4.evaluation_plan_id
            left join base_organization o5 on o4.organization_id = o5.organization_id
            left join base_material_category o6 on o4.material_category_id = o6.material_category_id
            where o1.evaluation_id=:EvaluationId group by o2.oa_user_name,o3.employee_name,o1.adjust_name,o1.adjust_code,o1.EVALUATION_MONTH,o1.EVALUATION_END_MONTH,o1.EVALUATION_TYPE,o1.SCORE_SUM_TYPE,o1.IS_SOME_SCORE, 
             o1.IS_EXPERT_SIGN,o1.ADJUST_DESC  "
            , OraHelper.EPSConnString, new OracleParameter(":EvaluationId", evaluationId));
            // With no matching evaluation, none of the header members are set and oaUserName keeps
            // whatever value the caller passed in.
            if (dt.Rows.Count > 0)
            {
                // Only the first row is read; if the grouping still yields more than one row, for
                // example from several user rows for the creator, the others are ignored.
                var dr = dt.Rows[0];
                evaluationAuditObj.CreateBy = dr.GetString("create_by");
                evaluationAuditObj.AdjustName = dr.GetString("adjust_name");
                evaluationAuditObj.AdjustCode = dr.GetString("adjust_code");
                // The start and end months are joined with "至" between them, so a start of M1 and
                // an end of M2 give "M1至M2".
                evaluationAuditObj.EvaluationMoth = dr.GetString("EVALUATION_MONTH") + "至" + dr.GetString("EVALUATION_END_MONTH");
                evaluationAuditObj.EvaluationType = dr.GetString("EVALUATION_TYPE");
                evaluationAuditObj.ScoreSumType = dr.GetString("SCORE_SUM_TYPE");
                evaluationAuditObj.IsSomeScore = dr.GetString("IsSomeScore");
                evaluationAuditObj.IsExpertSign = dr.GetString("IsExpertSign");
                evaluationAuditObj.AdjustDesc = dr.GetString("ADJUST_DESC");
                evaluationAuditObj.OrganizationName = dr.GetString("organization_name");
                evaluationAuditObj.MaterialCategoryName = dr.GetString("material_category_name");
                // Handed back through the ref parameter so the caller learns which OA account
                // created the evaluation.
                oaUserName = dr.GetString("oa_user_name");
            }
            var supTable = OraHelper.ExecuteDataTable(
                @"
           select o2.supplier_code,o2.supplier_name,o2.primary_contacter,o2.contacter_mobile from Buz_Evaluation_Object o1 
            left join base_supplier o2 on o1.supplier_id = o2.supplier_id
            where o1.evaluation_id=:EvaluationId  "
                , OraHelper.EPSConnString, new OracleParameter(":EvaluationId", evaluationId));

            // A deferred LINQ projection over the already loaded table; it is re-run each time the
            // list is enumerated, and an evaluation with no suppliers gives an empty sequence.
            var evaluationSupList = from o1 in supTable.AsEnumerable()
                          select new
                          {
                              SupplierCode = o1.GetString("supplier_code"),
                              SupplierName = o1.GetString("supplier_name"),
                              PrimaryContacter = o1.GetString("primary_contacter"),
                              ContacterMobile = o1.GetString("contacter_mobile")
                          };
            // Assigned even when the header row is missing, so callers always find this member.
            evaluationAuditObj.EvaluationSupList = evaluationSupList;
            var expertTable = OraHelper.ExecuteDataTable(
                 @"
              select expert_name, expert_mobile, decode(EXPERT_ADD_TYPE,0,'手工添加',1,'选择添加',2,'随机抽取')as EXPERT_ADD_TYPE ,score_coefficient from Buz_Evaluation_Expert
             where evaluation_id=:EvaluationId"
                 , OraHelper.EPSConnString, new OracleParameter(":EvaluationId", evaluationId));

            // Same deferred projection as the supplier list; the add-type code has already been
            // decoded to a label in SQL.
            var evaluationExpertList = from o1 in expertTable.AsEnumerable()
                           select new
                           {
                               ExpertName = o1.GetString("expert_name"),
                               ExpertMobile = o1.GetString("expert_mobile"),
                               ExpertAddType = o1.GetString("EXPERT_ADD_TYPE"),
                               ScoreCoefficient = o1.GetString("score_coefficient"),
                           };
            evaluationAuditObj.EvaluationExpertList = evaluationExpertList;

            #endregion

            // Returned even when no header row was found, holding only the two lists in that case.
            return evaluationAuditObj;
        }
        #endregion
    }
    #endregion
}
