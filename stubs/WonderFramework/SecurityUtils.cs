// 替身：WonderFramework.Common.Utility.SecurityUtils（开发商框架，这里没有）。
// 按调用方编写：EpsWebService.asmx.cs（MySoapHeader, CheckTokenHeader, EncryptString）, TestWebService.aspx.cs
// （GeEpsTokenHeader）, SapDebugService.cs（GetEmployeeId）, APP/Tendering DAO（WonderMD5）, MeetingDao.cs（GetGUID）
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Services.Protocols;

namespace WonderFramework.Common.Utility
{
    public static class SecurityUtils
    {
        /// <summary>
        /// EpsWebService 的SOAP头：调用系统、方法、时间戳和三者的签名
        /// </summary>
        public class MySoapHeader : SoapHeader
        {
            public string SystemCode { get; set; }
            public string MethodName { get; set; }
            public string TimeStamp { get; set; }
            public string Token { get; set; }
        }

        /// <summary>
        /// 时间戳允许的偏差（分钟），同 APPWebService 的签名校验
        /// </summary>
        private const int TokenMinutes = 15;

        public static MySoapHeader GeEpsTokenHeader(string systemCode, string methodName, string timestamp)
        {
            return new MySoapHeader { SystemCode = systemCode, MethodName = methodName, TimeStamp = timestamp, Token = Sign(systemCode, methodName, timestamp) };
        }

        /// <summary>
        /// 只接受用 appSettings["EpsTokenSecret"] 签出、时间戳在 ±15 分钟内的头；没有密钥时一律拒绝
        /// </summary>
        public static bool CheckTokenHeader(MySoapHeader header)
        {
            DateTime time;
            if (header == null || string.IsNullOrEmpty(header.Token) || !DateTime.TryParse(header.TimeStamp, out time)
                || Math.Abs((DateTime.Now - time).TotalMinutes) > TokenMinutes)
            {
                return false;
            }
            return header.Token == Sign(header.SystemCode, header.MethodName, header.TimeStamp);
        }

        private static string Sign(string systemCode, string methodName, string timestamp)
        {
            string secret = ConfigurationManager.AppSettings["EpsTokenSecret"];
            if (string.IsNullOrEmpty(secret))
            {
                return null;
            }
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                return Hex(hmac.ComputeHash(Encoding.UTF8.GetBytes(systemCode + "\n" + methodName + "\n" + timestamp)));
            }
        }

        /// <summary>
        /// 当前登录人的员工ID（登录票据 UserData），未登录为 0
        /// </summary>
        public static int GetEmployeeId()
        {
            var identity = HttpContext.Current?.User?.Identity as System.Web.Security.FormsIdentity;
            int id;
            return identity != null && int.TryParse(identity.Ticket.UserData, out id) ? id : 0;
        }

        /// <summary>
        /// 密码加盐（用户创建时间）后的 MD5，调用方不区分大小写比较
        /// </summary>
        public static string WonderMD5(string password, DateTime createDate)
        {
            using (var md5 = MD5.Create())
            {
                return Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(password + createDate.ToString("yyyyMMddHHmmss"))));
            }
        }

        public static string GetGUID
        {
            get { return Guid.NewGuid().ToString("N"); }
        }

        /// <summary>
        /// AES 加密（密钥取 MD5(key)），结果为十六进制，可直接放进 URL
        /// </summary>
        public static string EncryptString(string plain, string key)
        {
            using (var md5 = MD5.Create())
            using (var aes = Aes.Create())
            {
                aes.Key = aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                byte[] data = Encoding.UTF8.GetBytes(plain);
                return Hex(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static string Hex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
