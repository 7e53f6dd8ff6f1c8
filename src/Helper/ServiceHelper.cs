/*
 * Checks SOAP header credentials against values in configuration and routes log messages to text
 * files.
 */
using System.Configuration;
using System.IO;
using System.Web.Services.Protocols;

namespace Eps.WebService
{
    /// <summary>
    /// 服务身份验证SOAP头
    /// </summary>
    public class MySoapHeader : SoapHeader
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public static class ServiceHelper
    {
        /// <summary>
        /// 验证SOAP头的用户名和密码（appSettings的PushServiceUser/PushServicePassword），通过返回空字符串，否则返回错误信息
        /// </summary>
        public static string VerifySoapHeader(string userName, string password)
        {
            string user = ConfigurationManager.AppSettings["PushServiceUser"];
            string pwd = ConfigurationManager.AppSettings["PushServicePassword"];
            // Missing or empty configured credentials always fail, so blank input can never pass.
            // The comparison is ordinal and case-sensitive.
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd) || userName != user || password != pwd)
            {
                return "身份验证失败";
            }
            // An empty string means success, so callers must test for emptiness rather than null.
            return "";
        }
    }

    /// <summary>
    /// 日志帮助类（写入LogPath下的文本文件）
    /// </summary>
    public static class LogHelper
    {
        public static void WriteLog(string message)
        {
            TxtHelper.WriteTxt("", message);
        }

        public static void WriteLog(string fileName, string message)
        {
            // Strips any directory and extension before writing. For example, "logs/order.txt"
            // becomes "order".
            TxtHelper.WriteTxt(Path.GetFileNameWithoutExtension(fileName), message);
        }
    }
}
