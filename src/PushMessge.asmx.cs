/*
 * Exposes two SOAP methods that send push notifications to a list of client ids through a shared
 * IPushMessage DAO. Each method first checks the SOAP header credentials and returns the check's
 * message if it is not empty. It then calls the DAO, logs the raw JSON reply, and reduces that
 * reply's "result" field to "ok" or "error". The transmission method first builds two JSON strings
 * with GetTransContent and GetPayload. Any exception is returned as its message text rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Eps.WebService.Dao;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Eps.WebService
{
    /// <summary>
    /// PushMessge 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class PushMessge : System.Web.Services.WebService
    {
        /// <summary>
        /// ASP.NET fills this from the incoming SOAP header because the [SoapHeader("myHeader")]
        /// attributes name it, so it must stay a public field with this exact name.
        /// </summary>
        public MySoapHeader myHeader = new MySoapHeader();
        /// <summary>
        /// Static, so one DAO instance is created when the class is first used and is shared by
        /// every request.
        /// </summary>
        private static IPushMessage pgtPushMessage = Helper.DaoFactory.GetDao<IPushMessage>("PushMessage");
        [SoapHeader("myHeader")]
        [WebMethod(Description = "通知链接")]
        public string PushMessageByLink(List<string> clientids, string title, string content, string url)
        {
            try
            {
                // VerifySoapHeader returns an empty or null string when the credentials pass, and
                // otherwise returns text that is sent back to the caller as the result.
                var verifyMessage = ServiceHelper.VerifySoapHeader(myHeader.UserName, myHeader.Password);
                if (!string.IsNullOrEmpty(verifyMessage)) return verifyMessage;
                // The two empty strings fill the arguments between content and url.
                var result = pgtPushMessage.PushMessageToListByLinkTemplate(clientids, title, content, "", "", url);

                LogHelper.WriteLog(result);

                // The cast throws if the reply is not a JSON object; the catch below turns that
                // into a returned message.
                var jobj = (JObject)JsonConvert.DeserializeObject(result);

                // A missing "result" key gives an empty string and so "error". ToLower makes the
                // check case-insensitive, so "OK" also maps to "ok".
                var pushResult = jobj["result"]?.ToString() ?? "";
                if (pushResult.ToLower() == "ok")
                    return "ok";
                else
                    return "error";
            }
            catch (Exception ex)
            {
                // Callers therefore get "ok", "error", a header-check message, or raw exception
                // text, all as a string.
                return ex.Message;
            }
        }

        [SoapHeader("myHeader")]
        [WebMethod(Description = "透传模板")]
        public string PushMessageByTransmissionTemplate(List<string> clientids, string OpenType, string title, string content, string url,int badge,string pushId)
        {
            try
            {
                var verifyMessage=ServiceHelper.VerifySoapHeader(myHeader.UserName, myHeader.Password);
                if (!string.IsNullOrEmpty(verifyMessage)) return verifyMessage;
                // pushContent carries title, content and a nested payload object, while payload
                // repeats only the nested object for the separate DAO argument.
                string pushContent = GetTransContent(OpenType, url, pushId, title, content);

                string payload = GetPayload(OpenType, url, pushId);


                // The current time and the time six minutes later are passed as culture-formatted
                // strings, and badge is passed through unchanged.
                var result = pgtPushMessage.PushMessageToListByTransmissionTemplate(clientids, pushContent, DateTime.Now.ToString(), DateTime.Now.AddMinutes(6).ToString(), "", badge, "", "", payload, "", "", "");

                LogHelper.WriteLog(result);

                var jobj = (JObject)JsonConvert.DeserializeObject(result);

                var pushResult = jobj["result"]?.ToString() ?? "";
                if (pushResult.ToLower() == "ok")
                    return "ok";
                else
                    return "error";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Builds JSON by hand and escapes every value with JavaScriptStringEncode so quotes cannot
        /// break the string; a title of He said "hi" becomes "title":"He said \"hi\"".
        /// </summary>
        private string GetTransContent(string pushType, string pushUrl, string pushId, string title, string content)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"title\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(title));
            sb.Append("\",");

            sb.Append("\"content\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(content));
            sb.Append("\",");

            sb.Append("\"payload\":{");
            sb.Append("\"pushtype\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(pushType));
            sb.Append("\",");
            sb.Append("\"pushurl\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(pushUrl));
            sb.Append("\",");
            sb.Append("\"pushid\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(pushId));
            sb.Append("\"");
            // The first brace closes the nested payload object and the second closes the outer
            // object.
            sb.Append("}}");
            return sb.ToString();
        }
        /// <summary>
        /// Produces the same three keys as the nested payload in GetTransContent, so key names must
        /// be changed in both methods together.
        /// </summary>
        private string GetPayload(string pushType, string pushUrl, string pushId)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"pushtype\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(pushType));
            sb.Append("\",");
            sb.Append("\"pushurl\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(pushUrl));
            sb.Append("\",");
            sb.Append("\"pushid\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(pushId));
            sb.Append("\"");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
