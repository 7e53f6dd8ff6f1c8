/*
 * Builds the audit payload for one evaluation from two SQL queries on the EPS connection. The
 * first query fills scalar display fields on a DynamicModel and passes the creator's OA user name
 * back through the ref parameter. The second query yields one row per scored supplier, which is
 * attached to the model as EvaluationResultList.
 */
using System.Data;
using System.Data.SqlClient;
using Eps.WebService.Helper;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        protected override object GetEvaluationResultAuditObj(int evaluationId, ref string oaUserName)
        {
            dynamic result = new DynamicModel();
            // Grouping by the evaluation columns collapses the many scope rows from the left joins
            // into one. Organization and category names come from correlated subqueries: FOR XML
            // PATH('') concatenates ",A,B" and STUFF removes the first character, giving "A,B".
            // Each CASE maps 0 to its first label and any other value, including NULL, to the
            // second.
            var evaluationSql = @"
           select o2.oa_user_name,o3.employee_name as create_by,o1.adjust_name,o1.adjust_code,o1.EVALUATION_MONTH,o1.EVALUATION_END_MONTH,o1.ADJUST_DESC,
            case when o1.EVALUATION_TYPE=0 then '打分式' else '投票式' end  EVALUATION_TYPE  , 
            case when o1.SCORE_SUM_TYPE=0 then '加权平均' else '去掉最高分最低分后加权平均' end SCORE_SUM_TYPE ,
			case when o1.IS_SOME_SCORE=0 then '否' else '是' end IsSomeScore ,
            case when o1.IS_EXPERT_SIGN=0 then '否' else '是' end IsExpertSign ,
			(STUFF((select ','+ organization_name from  base_organization o join Buz_Evaluation_Plan_Scope s on s.ORGANIZATION_ID = o.ORGANIZATION_ID where s.evaluation_plan_id = o1.evaluation_plan_id for xml path('') ),1,1,'')) as organization_name,  
			(STUFF((select ','+ material_category_name from  base_material_category m join Buz_Evaluation_Plan_Scope s on s.MATERIAL_CATEGORY_ID = m.MATERIAL_CATEGORY_ID where s.evaluation_plan_id = o1.evaluation_plan_id for xml path('') ),1,1,'')) as material_category_name ,
			(select count(*) from Buz_Evaluation_Object where evaluation_id=@EvaluationId ) as  EvaluationObjectCount,
            (select count(*) from Buz_Evaluation_Expert where evaluation_id=@EvaluationId ) as  EvaluationExpertCount,
            (select count(*) from Buz_Eva_Again_Score_Adjust where evaluation_id=@EvaluationId ) as  EvaAgainScoreAdjust,
			 o1.RESPOND_END_TIME,o1.EVA_START_TIME,o1.EVA_END_TIME
			from buz_evaluation o1 
            left join base_user o2 on o1.create_by = o2.user_id
            left join base_employee o3 on o1.create_by = o3.employee_id
            left join Buz_Evaluation_Plan_Scope  o4 on o1.evaluation_plan_id = o4.evaluation_plan_id
            left join base_organization o5 on o4.organization_id = o5.organization_id
            left join base_material_category o6 on o4.material_category_id = o6.material_category_id
            where o1.evaluation_id=@EvaluationId
			group by o2.oa_user_name,o3.employee_name,o1.adjust_name,o1.adjust_code,o1.EVALUATION_TYPE,o1.SCORE_SUM_TYPE,o1.IS_SOME_SCORE,
            o1.IS_EXPERT_SIGN,o1.ADJUST_DESC,o1.evaluation_plan_id,o1.EVALUATION_MONTH,o1.EVALUATION_END_MONTH,o1.RESPOND_END_TIME,o1.EVA_START_TIME,o1.EVA_END_TIME

               ";
            // The evaluation id is sent as a SqlParameter, both here and in the list query.
            var evaluationTable = SQLServerHelper.ExecuteDataTable(evaluationSql, SQLServerHelper.EPSConnString, new SqlParameter("@EvaluationId", evaluationId));
            // When no evaluation matches, none of the header properties is set and oaUserName
            // keeps the value the caller passed in. The list query still runs.
            if (evaluationTable.Rows.Count > 0)
            {
                // Only the first row is read, even if the user and employee joins produce more
                // than one grouped row.
                DataRow dataRow = evaluationTable.Rows[0];
                result.CreateBy = dataRow.GetString("create_by");
                result.AdjustName = dataRow.GetString("adjust_name");
                result.AdjustCode = dataRow.GetString("adjust_code");
                result.EvaluationType = dataRow.GetString("EVALUATION_TYPE");
                result.ScoreSumType = dataRow.GetString("SCORE_SUM_TYPE");
                result.IsSomeScore = dataRow.GetString("IsSomeScore");
                result.IsExpertSign = dataRow.GetString("IsExpertSign");
                result.AdjustDesc = dataRow.GetString("ADJUST_DESC");
                result.OrganizationName = dataRow.GetString("organization_name");
                result.MaterialCategoryName = dataRow.GetString("material_category_name");
                // Counts come back as text with a unit suffix appended. For example, 3 objects
                // becomes "3" followed by the item suffix.
                result.EvaluationObjectCount = dataRow.GetString("EvaluationObjectCount") + "项";
                result.EvaluationExpertCount = dataRow.GetString("EvaluationExpertCount") + "人";
                result.EvaAgainScoreAdjust = dataRow.GetString("EvaAgainScoreAdjust") + "次";
                result.RespondEndTime = dataRow.GetString("RESPOND_END_TIME");
                result.EvaStartTime = dataRow.GetString("EVA_START_TIME");
                result.EvaEndTime = dataRow.GetString("EVA_END_TIME");
                // This is the only assignment to the ref parameter.
                oaUserName = dataRow.GetString("oa_user_name");
            }

            // The WHERE test on o5 and o4 discards rows where the left joins found nothing, so an
            // object with no score or no matching rate level is left out. A dispose_type outside
            // -1 to 4 yields NULL.
            var listSql = @"
       select o2.supplier_name,o3.score,o5.rate_name,
       case when o3.dispose_type=-1 then '不处理' 
       when o3.dispose_type=0 then '供应商淘汰'
	   when o3.dispose_type=1 then '供应商冻结'
	   when o3.dispose_type=2 then '供应关系冻结' 
	   when o3.dispose_type=3 then '供应关系关闭' 
	   when o3.dispose_type=4 then '供应关系降级' end dispose_type,
      o3.FREEZE_END_DATE from Buz_Evaluation o1 
           left join Buz_Evaluation_Object o2 on o1.evaluation_id = o2.evaluation_id
           left join Buz_Eva_Object_Score o3 on o2.evaluation_object_id = o3.evaluation_object_id
           left join Buz_Eva_Result_Set o4 on o1.evaluation_id = o4.evaluation_id
           left join Buz_Eva_Result_Score_Set o5 on o3.eva_level = o5.rate_id
           where o1.evaluation_id=@EvaluationId  and o5.eva_result_set_id = o4.eva_result_set_id ";
            var resultTable = SQLServerHelper.ExecuteDataTable(listSql, SQLServerHelper.EPSConnString, new SqlParameter("@EvaluationId", evaluationId));
            // Select is deferred, so the rows are projected only when the consumer enumerates the
            // list. RateName2 holds the same rate_name value as RateName.
            var evaluationResultList = resultTable.AsEnumerable().Select(o1 => new
            {
                SupplierName = o1.GetString("supplier_name"),
                Score = o1.GetString("score"),
                RateName = o1.GetString("rate_name"),
                RateName2 = o1.GetString("rate_name"),
                DisposeType = o1.GetString("dispose_type"),
                FreezeEndDate = o1.GetString("FREEZE_END_DATE")
            });
            // The list is attached whether or not the header row was found.
            result.EvaluationResultList = evaluationResultList;

            // The caller receives the DynamicModel typed as object.
            return result;
        }
    }
}
