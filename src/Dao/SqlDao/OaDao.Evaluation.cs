/*
 * Gathers, for one evaluation id, the data for an audit submission into a dynamic model and
 * returns it as an object. Three queries run in turn against the EPS connection, all keyed by the
 * same id: one header row, then supplier rows, then expert rows. The creator's OA user name is
 * handed back through the ref parameter.
 */
namespace Eps.WebService.Dao.SqlDao
{
    using Eps.WebService.Helper;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    using WonderFramework.Common;

    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// If no header row is found, oaUserName keeps the caller's value and the header properties
        /// stay unset, but the supplier and expert lists are still attached, possibly empty.
        /// </summary>
        protected override object GetEvaluationAuditObj(int evaluationId, ref string oaUserName)
        {
            dynamic model = new DynamicModel();


            // The scope joins repeat a header row once per scope entry, and the GROUP BY folds
            // those copies back together. STUFF with FOR XML PATH joins the scope names with
            // commas and drops the leading comma: organizations A and B give ",A,B" and then
            // "A,B". In each CASE, any code other than 0 maps to the second label.
            var dataTable = SQLServerHelper.ExecuteDataTable(@"
            select o2.oa_user_name,o3.employee_name as create_by,o1.adjust_name,o1.adjust_code,o1.EVALUATION_MONTH,o1.EVALUATION_END_MONTH,o1.ADJUST_DESC,
            case when o1.EVALUATION_TYPE=0 then '打分式' else '投票式' end  EVALUATION_TYPE  , 
            case when o1.SCORE_SUM_TYPE=0 then '加权平均' else '去掉最高分最低分后加权平均' end SCORE_SUM_TYPE ,
			case when o1.IS_SOME_SCORE=0 then '否' else '是' end IsSomeScore ,
            case when o1.IS_EXPERT_SIGN=0 then '否' else '是' end IsExpertSign ,
			(STUFF((select ','+ organization_name from  base_organization o join Buz_Evaluation_Plan_Scope s on s.ORGANIZATION_ID = o.ORGANIZATION_ID where s.evaluation_plan_id = o1.evaluation_plan_id for xml path('') ),1,1,'')) as organization_name,  
			(STUFF((select ','+ material_category_name from  base_material_category m join Buz_Evaluation_Plan_Scope s on s.MATERIAL_CATEGORY_ID = m.MATERIAL_CATEGORY_ID where s.evaluation_plan_id = o1.evaluation_plan_id for xml path('') ),1,1,'')) as material_category_name 
			from buz_evaluation o1 
            left join base_user o2 on o1.create_by = o2.user_id
            left join base_employee o3 on o1.create_by = o3.employee_id
            left join Buz_Evaluation_Plan_Scope  o4 on o1.evaluation_plan_id = o4.evaluation_plan_id
            left join base_organization o5 on o4.organization_id = o5.organization_id
            left join base_material_category o6 on o4.material_category_id = o6.material_category_id
            where o1.evaluation_id=@EvaluationId 
			group by o2.oa_user_name,o3.employee_name,o1.adjust_name,o1.adjust_code,o1.EVALUATION_TYPE,o1.SCORE_SUM_TYPE,o1.IS_SOME_SCORE,
            o1.IS_EXPERT_SIGN,o1.ADJUST_DESC,o1.evaluation_plan_id,o1.EVALUATION_MONTH,o1.EVALUATION_END_MONTH   ", SQLServerHelper.EPSConnString, new SqlParameter("@EvaluationId", evaluationId));
            // Only the first row is read.
            if (dataTable.Rows.Count > 0)
            {
                var dataRow = dataTable.Rows[0];
                model.CreateBy = dataRow.GetString("create_by");
                model.AdjustName = dataRow.GetString("adjust_name");
                model.AdjustCode = dataRow.GetString("adjust_code");
                // The start and end months are joined with "至" as the separator, so M1 and M2 give
                // "M1至M2".
                model.EvaluationMoth = dataRow.GetString("EVALUATION_MONTH")+"至"+ dataRow.GetString("EVALUATION_END_MONTH");
                model.EvaluationType = dataRow.GetString("EVALUATION_TYPE");
                model.ScoreSumType = dataRow.GetString("SCORE_SUM_TYPE");
                model.IsSomeScore = dataRow.GetString("IsSomeScore");
                model.IsExpertSign = dataRow.GetString("IsExpertSign");
                model.AdjustDesc = dataRow.GetString("ADJUST_DESC");
                model.OrganizationName = dataRow.GetString("organization_name");
                model.MaterialCategoryName = dataRow.GetString("material_category_name");

                // This value goes back to the caller through the ref parameter.
                oaUserName = dataRow.GetString("oa_user_name");
            }

            var supTable = SQLServerHelper.ExecuteDataTable(@"
            select o2.supplier_code,o2.supplier_name,o2.primary_contacter,o2.contacter_mobile from buz_evaluation_object o1 
            left join base_supplier o2 on o1.supplier_id = o2.supplier_id
            where o1.evaluation_id=@EvaluationId  ", SQLServerHelper.EPSConnString, new SqlParameter("@EvaluationId", evaluationId));
            // Select is deferred, so rows are projected only when the list is enumerated, and the
            // DataTable stays referenced until then.
            var supList = supTable.AsEnumerable().Select(o1 => new
            {
                SupplierCode = o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                PrimaryContacter = o1.GetString("primary_contacter"),
                ContacterMobile = o1.GetString("contacter_mobile")
            });


            model.EvaluationSupList = supList;

            // An EXPERT_ADD_TYPE other than 0, 1 or 2 matches no CASE branch and comes back NULL.
            var expertTable = SQLServerHelper.ExecuteDataTable(@"

              select expert_name, expert_mobile,case when EXPERT_ADD_TYPE=0 then '手工添加' when EXPERT_ADD_TYPE=1 then '选择添加' when EXPERT_ADD_TYPE=2 then '随机抽取'  end EXPERT_ADD_TYPE  ,score_coefficient from Buz_Evaluation_Expert
             where evaluation_id=@EvaluationId", SQLServerHelper.EPSConnString, new SqlParameter("@EvaluationId", evaluationId));
            // The score coefficient is read as a string, so no numeric conversion happens here.
            var expertList = expertTable.AsEnumerable().Select(o1 => new
            {
                ExpertName = o1.GetString("expert_name"),
                ExpertMobile = o1.GetString("expert_mobile"),
                ExpertAddType  = o1.GetString("EXPERT_ADD_TYPE"),
                ScoreCoefficient = o1.GetString("score_coefficient")
            });
            model.EvaluationExpertList = expertList;



            return model;
        }
    }
}
