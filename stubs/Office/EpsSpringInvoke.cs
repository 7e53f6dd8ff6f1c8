// Stand-in for the EPS web application's /Office/EpsSpringInvoke (EpsWebUrl + "/Office/EpsSpringInvoke"), which runs
// a method of a Spring bean: posted (form guid, springId, methodName, sourceId[, resultType, args2]) by
// EpsWebService.WirteEpsWorkflowForOA (resultType=string → WebServiceResult<string> JSON) and by
// SchemaTaskRunning.InvokeTask (scheduled tasks → plain "success" or the error text).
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
