// 替身：致远（Seeyon）OA 服务器的"发起流程"服务，地址为 appSettings SeeyonOaUrl，由
// OASeeyonService.SendWorkflowToOaAudit 以 JSON {templateCode, senderLoginName, subject, data: {oaCode: value,
// formson_n: [{oaCode: value}]}} 提交。已知的 OA 模板即 EPS 站点 Config/SeeyonOaConfig.xml（src/ 下，EPS 端的
// OA 表单定义副本）中的 oaTemplateCode。检查模板存在、发起人和标题不为空、模板的每个表单字段都有（从表每行含所有列），
// 返回 {success, message, processId}，流程 id 由请求派生
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Seeyon
{
    public class StartProcess : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string error = Check(body, Path.Combine(HttpRuntime.AppDomainAppPath, "../src/Config/SeeyonOaConfig.xml"));
            // No OA workflow is started here: a request that passes only gets an id derived from
            // its body, so an identical body always yields the same processId.
            int processId = error == null ? StandIn.Id(body) : 0;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.Write(JsonConvert.SerializeObject(new { success = error == null, message = error ?? "流程已发起", processId }));
        }

        /// <summary>OA 拒绝该请求的原因，无则为 null</summary>
        private static string Check(string body, string configPath)
        {
            JObject request;
            try
            {
                request = JObject.Parse(body);
            }
            catch (JsonException)
            {
                return "请求不是JSON";
            }
            string code = (string)request["templateCode"];
            XmlDocument xml = new XmlDocument();
            xml.Load(configPath);
            XmlNode template = xml.SelectNodes("/SeeyonOaConfig/workflowMapping/template").Cast<XmlNode>()
                .FirstOrDefault(t => t.SelectSingleNode("oaTemplateCode").InnerText == code);
            if (template == null)
            {
                return "模板不存在：" + code;
            }
            if (string.IsNullOrEmpty((string)request["senderLoginName"]) || string.IsNullOrEmpty((string)request["subject"]))
            {
                return "发起人或标题为空";
            }
            return Missing(template.SelectSingleNode("field"), request["data"] as JObject);
        }

        /// <summary>表单数据中首个缺失的映射字段（含从表任一行），无则为 null</summary>
        private static string Missing(XmlNode node, JObject data)
        {
            foreach (XmlNode mapping in node.SelectNodes("mapping"))
            {
                string oaCode = mapping.Attributes["oaCode"].InnerText;
                JToken value = data == null ? null : data[oaCode];
                if (value == null)
                {
                    return "缺少字段：" + oaCode;
                }
                string missing = mapping.SelectNodes("mapping").Count == 0 ? null
                    : value is JArray rows ? rows.Select(row => Missing(mapping, row as JObject)).FirstOrDefault(m => m != null) : "从表不是数组：" + oaCode;
                if (missing != null)
                {
                    return missing;
                }
            }
            return null;
        }
    }
}
