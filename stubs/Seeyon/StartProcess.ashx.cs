// Stand-in for the Seeyon (致远) OA server's "start process" (发起流程) service at appSettings SeeyonOaUrl, posted to by
// OASeeyonService.SendWorkflowToOaAudit with JSON {templateCode, senderLoginName, subject, data: {oaCode: value,
// formson_n: [{oaCode: value}]}}. The OA templates it knows are the oaTemplateCode entries of the EPS site's
// Config/SeeyonOaConfig.xml (src/, the EPS-side copy of the OA form definitions). It checks that the template exists, that
// sender and subject are given and that every form field of the template is present (sub-table rows with every column),
// and answers {success, message, processId} with a process id derived from the request.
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
            int processId = error == null ? StandIn.Id(body) : 0;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.Write(JsonConvert.SerializeObject(new { success = error == null, message = error ?? "流程已发起", processId }));
        }

        /// <summary>The reason the OA would refuse the request, or null.</summary>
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

        /// <summary>First mapped form field absent from the form data (sub-tables: from any row), or null.</summary>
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
