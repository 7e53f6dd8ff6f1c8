// 替身：EPS 网站的 /Office/EpsSpringInvoke（EpsWebUrl + "/Office/EpsSpringInvoke"），执行 Spring bean 的
// 一个方法：表单（guid, springId, methodName, sourceId[, resultType, args2]）由
// EpsWebService.WirteEpsWorkflowForOA（resultType=string → WebServiceResult<string> JSON）和
// SchemaTaskRunning.InvokeTask（定时任务 → 纯文本 "success" 或错误信息）提交
using System.Configuration;
using System.Web;
using Newtonsoft.Json;

namespace Stubs.Office
{
    public class EpsSpringInvoke : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            var form = context.Request.Form;
            string springId = form["springId"], methodName = form["methodName"], args2 = form["args2"];
            string call = springId + "." + methodName + "(" + form["sourceId"] + ")";
            string error = null;
            if (form["guid"] != ConfigurationManager.AppSettings["EpsInvokeGuid"])
            {
                error = "guid校验失败";
            }
            else if (string.IsNullOrEmpty(springId) || string.IsNullOrEmpty(methodName) || !int.TryParse(form["sourceId"], out int sourceId))
            {
                error = "springId、methodName或sourceId无效：" + call;
            }
            else if (args2 != null && StandIn.Text(StandIn.Parse(args2), "OaWorkflowId") != sourceId.ToString())
            {
                error = "args2的OaWorkflowId与sourceId不一致";
            }
            // No Spring bean method runs here: on success the result is just the echoed
            // springId.methodName(sourceId) text, where the real page runs that method.
            if (form["resultType"] == "string")
            {
                context.Response.ContentType = "application/json";
                context.Response.Write(JsonConvert.SerializeObject(new { code = error == null ? "200" : "500", message = error ?? "执行成功", result = error == null ? call : null }));
            }
            else
            {
                context.Response.ContentType = "text/plain";
                context.Response.Write(error ?? "success");
            }
        }
    }
}
