using WonderFramework.Domain.DTO;

namespace Eps.WebService.OaService
{
    /// <summary>
    /// OA审批接口
    /// </summary>
    public interface IOAService
    {
        /// <summary>
        /// 把审核对象按审核码对应的OA模板提交OA，发起审批流程
        /// </summary>
        /// <param name="auditCode">EPS审核码</param>
        /// <param name="auditObj">审核业务数据对象</param>
        /// <param name="oaUserName">发起人OA登录名</param>
        /// <param name="auditTitle">流程标题</param>
        /// <returns>result为OA流程ID</returns>
        WebServiceResult<int> SendWorkflowToOaAudit(string auditCode, object auditObj, string oaUserName, string auditTitle);
    }
}
