/*
 * Renders the workflow mapping XML under Config in the application root as HTML tables for the
 * page markup. Each template element gets a header row with its name, description and OA template
 * code, then one row per field mapping. GetFieldStr recurses into nested mappings so that child
 * rows follow their parent. The finished HTML is left in tableStr.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Web.UI;
using System.Text;

namespace Eps.WebService.WebHandler
{
    public class OaAuditList : System.Web.UI.Page
    {
        protected string tableStr;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Load throws if the file is missing or malformed, and the page request then fails.
            var xmlPath = Path.Combine(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath, @"Config/SeeyonOaConfig.xml");
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.Load(xmlPath);

            StringBuilder sb = new StringBuilder();

            // The absolute XPath matches only template elements under the root's workflowMapping
            // element.
            var templateNodeList = xml.SelectNodes("/SeeyonOaConfig/workflowMapping/template");
            for (int i = 0; i < templateNodeList.Count; i++)
            {
                var templateNode = templateNodeList[i];

                // Each template needs name and desc attributes and an oaTemplateCode child; if one
                // is missing, the lookup returns null and the request fails.
                var templateName = templateNode.Attributes["name"].InnerText;

                var templateDesc = templateNode.Attributes["desc"].InnerText;

                var templateOaCode = templateNode.SelectSingleNode("oaTemplateCode").InnerText;

                sb.Append("<table style='margin-top:50px;width:100%;text-align:left'>");
                // The values go into the cells exactly as read from the XML.
                sb.Append($@"<tr>
                <td style='text-align:right;width:10%'>EPS审核码：</td>
                <td style='text-align:left;width:25%'>{templateName}</td>
                <td style='text-align:right;width:5%'>备注：</td>
                <td style='text-align:left;width:30%'>{templateDesc}</td>
                <td style='text-align:right;width:10%'>OA审核码：</td>
                <td style='text-align:left;width:20%'>{templateOaCode}</td>
                </tr>");

                // Relative to the template, this selects mapping elements inside its field
                // children.
                var fieldNodeList = templateNode.SelectNodes("field/mapping");

                sb.Append(@" <tr style='background-color:gray'>
                <th colspan='2'>EPS字段编码</th>
                <th colspan='2'>字段描述</th>
                <th colspan='2'>OA字段编码</th></tr>");

                for (int j = 0; j < fieldNodeList.Count; j++)
                {
                    var fieldNode = fieldNodeList[j];
                    sb.Append(GetFieldStr(fieldNode));
                }
                sb.Append("</table>");
            }
           

            tableStr = sb.ToString();
        }
        /// <summary>
        /// Writes one row for the node, then rows for each nested mapping depth-first with the same
        /// column layout; a node "items" with two child mappings shows as "items[]" followed by the
        /// two child rows.
        /// </summary>
        private string GetFieldStr(System.Xml.XmlNode fieldNode,bool child=false)
        {
            StringBuilder sb = new StringBuilder();

            // The "[]" suffix marks a field that has nested mappings.
            var name = fieldNode.Attributes["name"].InnerText + (fieldNode.SelectNodes("mapping").Count > 0 ? "[]":"");

            var desc = fieldNode.Attributes["desc"].InnerText;

            var oaCode = fieldNode.Attributes["oaCode"].InnerText;

            sb.Append($@"  <tr>
                <td colspan='2'>{name}</td>
                <td colspan='2'>{desc}</td>
                <td colspan='2'>{oaCode}</td>
            </tr>");

            // Leaf mappings have no mapping children, which ends the recursion.
            if (fieldNode.SelectNodes("mapping").Count > 0)
            {
                var childNodeList = fieldNode.SelectNodes("mapping");
                for (int i = 0; i < childNodeList.Count; i++)
                {
                    sb.Append(GetFieldStr(childNodeList[i]));
                }
            }
            return sb.ToString();
        }
    }
}
