/*
 * Holds a single integer workflow id and nothing else.
 */
namespace Eps.Interface.Domain.OaDTO
{
    /// <summary>
    /// OA审批结束回写EPS
    /// </summary>
    public class OaWorkflowSendBack
    {
        public int OaWorkflowId { get; set; }
    }
}
