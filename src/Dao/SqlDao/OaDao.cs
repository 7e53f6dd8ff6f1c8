/*
 * Looks up one workflow by id and returns its business invoice type mapped to its invoice id,
 * while the workflow title comes back through the ref parameter.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.SqlDao
{
    /// <summary>
    /// OA相关Dao
    /// </summary>
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// 根据工作流ID获取工作流信息
        /// </summary>
        /// <param name="workflowId">工作流id</param>
        /// <param name="auditTitle">审批标题</param>
        protected override Dictionary<string, int> GetWorkflowInfo(int workflowId,ref string auditTitle)
        {
            // The id is passed as a SQL parameter, not concatenated into the query text.
            DataTable dtWf = SQLServerHelper.ExecuteDataTable(
                    @"select business_invoice_id,business_invoice_type,workflow_title from base_workflow where workflow_id=@WorkflowId",
                    SQLServerHelper.EPSConnString,
                new SqlParameter("@WorkflowId", workflowId)
                );
            // If no row is found, auditTitle keeps its incoming value.
            if (dtWf != null && dtWf.Rows.Count > 0)
            {
                // Only the first row is read.
                auditTitle = dtWf.Rows[0].GetString("workflow_title");
                // For example, invoice type 3 with id 1205 yields the single entry {"3": 1205}.
                return new Dictionary<string, int>()
                {
                    {dtWf.Rows[0]["business_invoice_type"].ToString(),System.Convert.ToInt32(dtWf.Rows[0]["business_invoice_id"])},
                };
            }
            // Callers must handle a null result when the workflow id is unknown.
            return null;
        }
    }
}
