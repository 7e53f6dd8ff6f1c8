/*
 * Starts a Seeyon OA approval flow for an audit object. It finds the template for the audit code
 * in SeeyonOaConfig.xml and serializes the object to JSON. MapFields renames the object's fields
 * to the template's OA codes. The request is then posted to the SeeyonOaUrl setting, and the JSON
 * reply becomes a WebServiceResult whose result is the OA process ID.
 */
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Xml;
using Eps.WebService.Helper;
using Newtonsoft.Json.Linq;
using WonderFramework.Common.Utility;
using WonderFramework.Domain.DTO;

namespace Eps.WebService.OaService.Service
{
    /// <summary>
    /// 致远OA：按Config/SeeyonOaConfig.xml把审核对象的字段映射成OA模板的表单字段，POST到SeeyonOaUrl发起流程
    /// </summary>
    public class OASeeyonService : IOAService
    {
        public WebServiceResult<int> SendWorkflowToOaAudit(string auditCode, object auditObj, string oaUserName, string auditTitle)
        {
            WebServiceResult<int> result = new WebServiceResult<int>();
            XmlDocument xml = new XmlDocument();
            xml.Load(Path.Combine(HostingEnvironment.ApplicationPhysicalPath, @"Config/SeeyonOaConfig.xml"));
            // The name attribute holds comma-separated audit codes that must match exactly, spaces
            // included. If several templates list the code, the first one in document order is
            // used.
            XmlNode template = xml.SelectNodes("/SeeyonOaConfig/workflowMapping/template").Cast<XmlNode>()
                .FirstOrDefault(t => t.Attributes["name"].InnerText.Split(',').Contains(auditCode));
            if (template == null)
            {
                result.code = "500";
                result.message = string.Format("审核码【{0}】在SeeyonOaConfig.xml里没有对应的OA模板！", auditCode);
                return result;
            }
            JObject request = new JObject
            {
                { "templateCode", template.SelectSingleNode("oaTemplateCode").InnerText },
                { "senderLoginName", oaUserName },
                { "subject", auditTitle },
                { "data", MapFields(template.SelectSingleNode("field"), JObject.Parse(Formatter.ObjectToJson(auditObj))) }
            };
            // A reply that is not JSON makes JObject.Parse throw, and this method does not catch
            // it.
            JObject response = JObject.Parse(HttpWebRequestHelper.GetRequestByPost(ConfigurationManager.AppSettings["SeeyonOaUrl"], request.ToString(), false));
            bool success = (bool)response["success"];
            result.code = success ? "200" : "500";
            result.message = (string)response["message"];
            // processId is read only on success; a failed flow returns 0 with code 500.
            result.result = success ? (int)response["processId"] : 0;
            return result;
        }

        /// <summary>
        /// 按mapping取字段（字段名不区分大小写、忽略下划线），带子mapping的是明细列表（OA从表）；对象里没有的字段不发
        /// </summary>
        private static JObject MapFields(XmlNode node, JObject source)
        {
            JObject target = new JObject();
            foreach (XmlNode mapping in node.SelectNodes("mapping"))
            {
                // Both names pass through Key before comparing, so the mapping name "order_no" and
                // the property "OrderNo" both become "orderno" and match. The first matching
                // property is used.
                JProperty field = source.Properties().FirstOrDefault(p => Key(p.Name) == Key(mapping.Attributes["name"].InnerText));
                if (field == null)
                {
                    continue;
                }
                // A mapping with child mappings and an array value becomes a detail table. Each
                // object row is mapped recursively by those child mappings, and non-object rows
                // are dropped. Any other value is copied unchanged.
                target[mapping.Attributes["oaCode"].InnerText] = mapping.SelectNodes("mapping").Count > 0 && field.Value is JArray rows
                    ? new JArray(rows.OfType<JObject>().Select(row => MapFields(mapping, row))) : field.Value;
            }
            return target;
        }

        private static string Key(string name)
        {
            return name.Replace("_", "").ToLower();
        }
    }
}
