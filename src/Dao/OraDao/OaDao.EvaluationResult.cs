/*
 * Builds the data for an evaluation-result approval form from two Oracle queries. The first reads
 * the evaluation's header fields, its creator and creator's OA user name, its scope names, and
 * counts of objects, experts and re-score adjustments. The second lists each evaluated supplier
 * with score, rating and disposal. Header values are copied onto a dynamic object, the OA user
 * name is returned through the ref parameter, and the supplier rows are attached as a list.
 */
using System.Data;
using System.Data.OracleClient;
using System.Text;
using WonderFramework.Common;
using System.Linq;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.OraDao
{
    /// <summary>
    /// OA相关
    /// </summary>

    public partial class OaDao : IOaDao
    {
        #region 发起审批相关
        /// <summary>
        /// 获取评价结果审批单审计信息
        /// </summary>
        protected override dynamic GetEvaluationResultAuditObj(int evaluationId, ref string oaUserName)
        {
            // Dynamic model, so each property assigned below becomes a field of the returned
            // object; when no evaluation row matches, only EvaluationResultList gets set.
            dynamic evaluationResultObj = new DynamicModel();
            // Grouping by every non-aggregate column lets wm_concat join the organization and
            // material category names of all plan scope rows into one string each, so the scope
            // join does not multiply header rows. Each decode turns a stored code into a display
            // label (EVALUATION_TYPE 0 gives 打分式); codes not listed yield null. Each scalar
            // subquery counts rows tied to the same evaluation id.
            var dt = OraHelper.ExecuteDataTable(@"
           select o2.oa_user_name,o3.employee_name as create_by,o1.adjust_name,o1.adjust_code,o1.EVALUATION_MONTH,o1.EVALUATION_END_MONTH,decode(o1.EVALUATION_TYPE,0,'打分式',1,'投票式')as EVALUATION_TYPE , 
            decode(o1.SCORE_SUM_TYPE,0,'加权平均',1,'去掉最高分最低分后加权平均')as SCORE_SUM_TYPE, decode(o1.IS_SOME_SCORE,0,'否',1,'是') as IsSomeScore,
            decode(o1.IS_EXPERT_SIGN,0,'否',1,'是') as IsExpertSign,o1.ADJUST_DESC,wmsys.wm_concat(to_char(o5.organization_name)) as organization_name,
            wmsys.wm_concat(to_char(o6.material_category_name)) as material_category_name,
            (select count(*) from Buz_Evaluation_Object where evaluation_id=:EvaluationId ) as  EvaluationObjectCount,
            (select count(*) from Buz_Evaluation_Expert where evaluation_id=:EvaluationId ) as  EvaluationExpertCount,
            (select count(*) from Buz_Eva_Again_Score_Adjust where evaluation_id=:EvaluationId ) as  EvaAgainScoreAdjust,
            o1.RESPOND_END_TIME,o1.EVA_START_TIME,o1.EVA_END_TIME
             from buz_evaluation o1 
            left join base_user o2 on o1.create_by = o2.user_id
            left join base_employee o3 on o1.create_by = o3.employee_id
            left join Buz_Evaluation_Plan_Scope  o4 on o1.evaluation_plan_id = o4.evaluation_plan_id
            left join base_organization o5 on o4.organization_id = o5.organization_id
            left join base_material_category o6 on o4.material_category_id = o6.material_category_id
            where o1.evaluation_id=:EvaluationId group by o2.oa_user_name,o3.employee_name,o1.adjust_name,o1.adjust_code,o1.EVALUATION_MONTH,o1.EVALUATION_END_MONTH,o1.EVALUATION_TYPE,o1.SCORE_SUM_TYPE,o1.IS_SOME_SCORE, 
             o1.IS_EXPERT_SIGN,o1.ADJUST_DESC,o1.RESPOND_END_TIME,o1.EVA_START_TIME,o1.EVA_END_TIME
               "
            , OraHelper.EPSConnString, new[] { new OracleParameter(":EvaluationId", evaluationId) });

            // Only the first row is read; with no match, the fields stay unset and oaUserName
            // keeps the caller's value.
            if (dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];
                evaluationResultObj.CreateBy = row.GetString("create_by");
                evaluationResultObj.AdjustName = row.GetString("adjust_name");
                evaluationResultObj.AdjustCode = row.GetString("adjust_code");
                evaluationResultObj.EvaluationType = row.GetString("EVALUATION_TYPE");
                evaluationResultObj.ScoreSumType = row.GetString("SCORE_SUM_TYPE");
                evaluationResultObj.IsSomeScore = row.GetString("IsSomeScore");
                evaluationResultObj.IsExpertSign = row.GetString("IsExpertSign");
                evaluationResultObj.AdjustDesc = row.GetString("ADJUST_DESC");
                evaluationResultObj.OrganizationName = row.GetString("organization_name");
                evaluationResultObj.MaterialCategoryName = row.GetString("material_category_name");
                // Counts get display unit suffixes, so 3 objects becomes "3项"; experts get 人 and
                // adjustments 次.
                evaluationResultObj.EvaluationObjectCount = row.GetString("EvaluationObjectCount") + "项";
                evaluationResultObj.EvaluationExpertCount = row.GetString("EvaluationExpertCount") + "人";
                evaluationResultObj.EvaAgainScoreAdjust = row.GetString("EvaAgainScoreAdjust") + "次";
                evaluationResultObj.RespondEndTime = row.GetString("RESPOND_END_TIME");
                evaluationResultObj.EvaStartTime = row.GetString("EVA_START_TIME");
                evaluationResultObj.EvaEndTime = row.GetString("EVA_END_TIME");
                // The only place the ref parameter is written.
                oaUserName = row.GetString("oa_user_name");
            }


            // Although the joins are left joins, the WHERE condition on o5.eva_result_set_id drops
            // any score whose rating does not belong to this evaluation's result set, so suppliers
            // without such a rating are not listed. dispose_type codes -1 to 4 are mapped to
            // labels, with other codes giving null.
            var resultTable= OraHelper.ExecuteDataTable(@"
           select o2.supplier_name,o3.score,o5.rate_name,decode(o3.dispose_type,-1,'不处理',0,'供应商淘汰',1,'供应商冻结',2,'供应关系冻结',3,'供应关系关闭',4,'供应关系降级') as dispose_type,o3.FREEZE_END_DATE from Buz_Evaluation o1 
           left join Buz_Evaluation_Object o2 on o1.evaluation_id = o2.evaluation_id
           left join Buz_Eva_Object_Score o3 on o2.evaluation_object_id = o3.evaluation_object_id
           left join Buz_Eva_Result_Set o4 on o1.evaluation_id = o4.evaluation_id
           left join Buz_Eva_Result_Score_Set o5 on o3.eva_level = o5.rate_id
           where o1.evaluation_id=:EvaluationId  and o5.eva_result_set_id = o4.eva_result_set_id "
                   , OraHelper.EPSConnString, new[] { new OracleParameter(":EvaluationId", evaluationId) });

            // The Select is deferred: rows are projected when the list is enumerated, reading the
            // already filled DataTable rather than querying again. RateName1 carries the same
            // column as RateName.
            var list = resultTable.AsEnumerable().Select(o1 => new
            {

                SupplierName = o1.GetString("supplier_name"),
                Score = o1.GetString("score"),
                RateName = o1.GetString("rate_name"),
                RateName1 = o1.GetString("rate_name"),
                DisposeType = o1.GetString("dispose_type"),
                FreezeEndDate = o1.GetString("FREEZE_END_DATE")
            });

            // Set whether or not the header query found a row, so callers always get a list,
            // possibly empty.
            evaluationResultObj.EvaluationResultList = list;

            return evaluationResultObj;
        }
        #endregion


    }
}
