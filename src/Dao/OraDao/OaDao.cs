/*
 * Looks up a workflow's title and the business document it belongs to.
 */
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns a single entry mapping business_invoice_type, as text, to business_invoice_id.
        /// The title comes back through auditTitle.
        /// </summary>
        protected override Dictionary<string, int> GetWorkflowInfo(int workflowId, ref string auditTitle)
        {
            var sqlText = "select business_invoice_id,business_invoice_type,workflow_title from base_workflow where workflow_id=:WorkflowId";
            var dt = OraHelper.ExecuteDataTable(sqlText, OraHelper.EPSConnString, new OracleParameter(":WorkflowId", workflowId));
            if (dt != null && dt.Rows.Count > 0)
            {
                auditTitle = dt.Rows[0].GetString("workflow_title");
                return new Dictionary<string, int>() { { dt.Rows[0]["business_invoice_type"].ToString(), Convert.ToInt32(dt.Rows[0]["business_invoice_id"]) } };
            }

            // Returns null when the workflow is missing, and auditTitle is left unchanged.
            return null;
        }
    }
}
