/*
 * Exposes an ASMX web method that takes a workflow ID, loads the matching approval business object
 * through the static OA data-access object, and sends it to the OA service for audit. The caller
 * gets a text message back, either a not-found notice or the OA service's reply message.
 */
using Eps.WebService.Dao;
using Eps.WebService.Helper;
using System;
using System.Web.Services;


namespace Eps.WebService.OaService
{
    /// <summary>
    /// EpsOaService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class EpsOaService : System.Web.Services.WebService
    {
        /// <summary>
        /// OA接入口
        /// </summary>
        /// <param name="workflowId">审批流ID</param>
        /// <returns>执行结果信息</returns>
        [WebMethod]
        public string HelloWorld(int workflowId)
        {
            // These start empty and are filled through the ref arguments of
            // GetOaWorkflowBusinessObj, then passed on to SendWorkflowToOaAudit.
            string auditCode = "";
            string oaUserName = "";
            string auditTitle = "";

            //获取工作流信息
            Object auditObj = oaDao.GetOaWorkflowBusinessObj(workflowId, ref auditCode, ref oaUserName, ref auditTitle);
            if (auditObj == null)
            {
                return string.Format("审核流ID【{0}】在EPS库里找不到匹配的审核流！", workflowId);
            }

            WonderFramework.Domain.DTO.WebServiceResult<int> result = oaService.SendWorkflowToOaAudit(auditCode, auditObj, oaUserName, auditTitle);
            // Only the message text is returned to the web caller; the result's code and payload
            // are not passed on.
            return result.message;
        }

        IOAService oaService = new Service.OASeeyonService();
        private static IOaDao oaDao = DaoFactory.GetDao<IOaDao>("OaDao");
    }
}
