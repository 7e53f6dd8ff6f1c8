/*
 * Test page for EpsWebService. On every load it uses reflection to list each public method marked
 * [WebMethod] with its description and serializes that list to JSON for the page markup. On
 * postback it reads the chosen method name and one parameter from the form. It then invokes that
 * method on a new EpsWebService carrying a generated token header and stores the result text in
 * invokeResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WonderFramework.Common.Utility;
using System.Reflection;
using WonderFramework.Domain.DTO;

namespace Eps.WebService
{
    public class TestWebService : System.Web.UI.WonderUIPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// The protected fields are read by the page markup after Page_Load fills them.
        /// </summary>
        protected List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
        protected string json = "";
        protected string methodName = "";
        protected string invokeParam = "";
        protected string invokeResult = "";

        protected void Page_Load(object sender, EventArgs e)
        {

            // GetMethods returns public methods, inherited ones included, and the attribute filter
            // then keeps only web methods.
            MethodInfo[] methods = typeof(EpsWebService).GetMethods();
            var soapMethods = methods.Where(x => x.CustomAttributes.Any(oo => oo.AttributeType == typeof(System.Web.Services.WebMethodAttribute)));
            foreach (var m in soapMethods)
            {
                var mName = m.Name;
                var att = m.CustomAttributes.FirstOrDefault(x => x.AttributeType == typeof(System.Web.Services.WebMethodAttribute));
                // A method whose WebMethod attribute has no named arguments is left out of the
                // list entirely.
                if (att.NamedArguments.Count > 0)
                {
                    var desc = att.NamedArguments.FirstOrDefault(x => x.MemberName == "Description");
                    if (!string.IsNullOrEmpty(desc.TypedValue.Value.ToString()))
                    {
                        Dictionary<string, string> item = new Dictionary<string, string>();
                        item.Add("code", mName);
                        item.Add("text", desc.TypedValue.Value.ToString());
                        this.list.Add(item);
                    }
                    else
                    {
                        // An empty description still lists the method, using placeholder text.
                        Dictionary<string, string> item = new Dictionary<string, string>();
                        item.Add("code", mName);
                        item.Add("text", "无描述");
                        this.list.Add(item);
                    }

                }
            }
            // Runs before the postback branch, so the method list is rebuilt on every request.
            json = Formatter.ObjectToJson(this.list);


            if (this.IsPostBack)
            {
                // The form fields must be posted under the keys "Method" and "InvokeParam".
                methodName = Request.Form["Method"];
                invokeParam = Request.Form["InvokeParam"];
                invokeResult = InvokeWebMethod(methodName, invokeParam);

            }


        }
        /// <summary>
        /// Only web methods with no parameters, or with one int or string parameter, are invoked;
        /// for any other shape, actionResult stays a plain object whose ToString gives
        /// "System.Object".
        /// </summary>
        private string InvokeWebMethod(string MethodName, string MethodParam)
        {
            if (string.IsNullOrEmpty(MethodParam))
            {
                // An empty parameter becomes "1", so an int method then receives 1.
                MethodParam = "1";
            }
            MethodInfo[] methods = typeof(EpsWebService).GetMethods();
            // Matches on the methodName field, which Page_Load sets to the same value before
            // calling.
            MethodInfo method = methods.Where(x => x.CustomAttributes.Any(oo => oo.AttributeType == typeof(System.Web.Services.WebMethodAttribute))).FirstOrDefault(x => x.Name == methodName);

            // The token combines a fixed system code, the method name and the current time, and is
            // placed on MyHeader of each fresh service instance.
            var token = WonderFramework.Common.Utility.SecurityUtils.GeEpsTokenHeader("EPS", MethodName, DateTime.Now.ToString());

            object actionResult = new object();
            try
            {
                if (method.GetParameters().Length == 1)
                {
                    if (method.GetParameters().First().ParameterType == typeof(int))
                    {
                        int param = 0;
                        // A failed parse leaves 0, so "abc" is passed as 0.
                        int.TryParse(MethodParam, out param);
                        actionResult = method.Invoke(new EpsWebService() { MyHeader = token }, new object[] { param });
                    }
                    else if (method.GetParameters().First().ParameterType == typeof(string))
                    {
                        actionResult = method.Invoke(new EpsWebService() { MyHeader = token }, new object[] { MethodParam });
                    }
                }
                else if (method.GetParameters().Length == 0)
                {
                    actionResult = method.Invoke(new EpsWebService() { MyHeader = token }, new object[] { });
                }
                return actionResult.ToString();
            }
            catch (Exception ex)
            {
                // Failures, including a method name that matched nothing, come back as JSON with
                // code "500" and the message and stack trace joined by an HTML line break.
                var returnObj = new WebServiceResult<string> { code = "500", message = "执行失败" };
                returnObj.result = ex.Message + "</br>" + ex.StackTrace;
                return Formatter.ObjectToJson(returnObj);
            }
        }

    }
}
