/*
 * Collects unrelated helpers for the web service. They cover reflection-based filling of objects
 * from DataRows and other objects, UTF-8 XML serialization, SAP price scaling, MD5 hex digests,
 * SMTP mail from configuration, local IP lookup, WebMethod invocation by name, Redis key cleanup
 * and a login check. The Redis cleanup reuses RedisHelper's shared connection. CheckLogin depends
 * on GetEmployeeId and the current HttpContext.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Configuration;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Xml;
using WonderFramework.Common.Utility;

namespace Eps.WebService.Helper
{
    /// <summary>
    /// 公共方法帮助类
    /// </summary>
    public static class UtilityHelper
    {
        /// <summary>
        /// 按列名给实体属性赋值（忽略大小写和下划线，如create_date→CreateDate），空值跳过
        /// </summary>
        public static void GetEntityObjectByDataRow(object entity, DataRow row)
        {
            // Only public writable properties are filled. A property with no matching column or a
            // DBNull value keeps its current value.
            foreach (PropertyInfo property in entity.GetType().GetProperties().Where(p => p.CanWrite))
            {
                // Underscores are removed from the column name only. If two columns collapse to
                // the same name, such as "a_b" and "ab", the first one wins.
                DataColumn column = row.Table.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName.Replace("_", ""), property.Name, StringComparison.OrdinalIgnoreCase));
                if (column != null && row[column] != DBNull.Value)
                {
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // Nullable properties are converted to their underlying type. Convert rounds
                    // to even, so a decimal 12.5 set into an int? property becomes 12. A value
                    // that cannot be converted throws.
                    property.SetValue(entity, Convert.ChangeType(row[column], type));
                }
            }
        }

        /// <summary>
        /// 把source中同名同类型的属性值复制到target
        /// </summary>
        public static void GetObjectValueByObject(object target, object source)
        {
            foreach (PropertyInfo property in target.GetType().GetProperties().Where(p => p.CanWrite))
            {
                PropertyInfo sourceProperty = source.GetType().GetProperty(property.Name);
                // The target type must accept the source type: an int copies into an int?, but an
                // int? into an int is skipped.
                if (sourceProperty != null && sourceProperty.CanRead && property.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    property.SetValue(target, sourceProperty.GetValue(source));
                }
            }
        }

        /// <summary>
        /// 序列化为UTF-8的XML（中文不乱码）
        /// </summary>
        public static string XmlSerializer<T>(T obj)
        {
            using (MemoryStream stream = new MemoryStream())
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(writer, obj);
                // The writer buffers its output, so it must be flushed before ToArray.
                writer.Flush();
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// SAP价格转换：价格超过两位小数时换算成每priceUnit个单位的价格
        /// </summary>
        public static void PriceTransfer(decimal price, out decimal sapPrice, out int priceUnit)
        {
            priceUnit = 1;
            // Multiplies by ten until the price has at most two decimals, up to a cap of 10000.
            // For example, 0.125 gives unit 10 and 1.25, and 1.2345 gives unit 100 and 123.45.
            while (decimal.Round(price * priceUnit, 2) != price * priceUnit && priceUnit < 10000)
            {
                priceUnit *= 10;
            }
            // At the cap the value is rounded: 1/3 ends with unit 10000 and 3333.33.
            sapPrice = decimal.Round(price * priceUnit, 2);
        }

        public static string ToMd5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Gives 32 lowercase hex characters from the UTF-8 bytes. A null string throws.
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(str)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// 发送邮件，SMTP设置取自Web.config的system.net/mailSettings（投递方式和目录也从配置读取，Mono不自动读取）
        /// </summary>
        public static void SendEmail(string to, string subject, string body, string cc)
        {
            SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            // A missing From setting makes the MailMessage constructor throw. The to argument may
            // hold several comma-separated addresses.
            using (MailMessage message = new MailMessage(smtp.From, to, subject, body))
            using (SmtpClient client = new SmtpClient())
            {
                client.DeliveryMethod = smtp.DeliveryMethod;
                client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                message.BodyEncoding = Encoding.UTF8;
                message.SubjectEncoding = Encoding.UTF8;
                if (!string.IsNullOrEmpty(cc))
                {
                    message.CC.Add(cc);
                }
                client.Send(message);
            }
        }

        public static string GetLocalIp()
        {
            return Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip))?.ToString()
                ?? IPAddress.Loopback.ToString();
        }

        /// <summary>
        /// 按名称执行本站点WebService（springId为类名，如EPSStatService）的WebMethod
        /// </summary>
        public static object InvokeWebService(string springId, string methodName, object[] args)
        {
            // Matches service classes by simple or full name. When two classes share a simple
            // name, the first one found is used.
            Type type = Assembly.GetExecutingAssembly().GetTypes().FirstOrDefault(t => typeof(System.Web.Services.WebService).IsAssignableFrom(t) && (t.Name == springId || t.FullName == springId));
            MethodInfo method = type?.GetMethod(methodName);
            // Only methods marked WebMethod may be called. An overloaded name makes GetMethod
            // throw AmbiguousMatchException.
            if (method == null || !method.IsDefined(typeof(WebMethodAttribute)))
            {
                throw new MissingMethodException(springId, methodName);
            }
            try
            {
                return method.Invoke(Activator.CreateInstance(type), args);
            }
            catch (TargetInvocationException ex)
            {
                // Unwraps the reflection wrapper so callers catch the method's own exception.
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// 清除EPS会话缓存中该用途的全部键（Redis中的"usage.*"）
        /// </summary>
        public static void RemoveEpsSessionCacheUsage(string usage)
        {
            var redis = RedisHelper.Connection;
            foreach (EndPoint endPoint in redis.GetEndPoints())
            {
                // Keys are listed per server so that every endpoint is searched. For example,
                // usage "menu" deletes "menu.1" but not "menu" itself.
                redis.GetDatabase().KeyDelete(redis.GetServer(endPoint).Keys(pattern: usage + ".*").ToArray());
            }
        }

        /// <summary>
        /// 登录验证：当前请求的用户不是EPS用户时返回401
        /// </summary>
        public static void CheckLogin()
        {
            if (GetEmployeeId() == 0)
            {
                HttpContext.Current.Response.StatusCode = 401;
                // In classic ASP.NET, Response.End aborts the thread, so the caller's remaining
                // code does not run.
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 当前登录人的员工ID，未登录返回0
        /// </summary>
        public static int GetEmployeeId()
        {
            return SecurityUtils.GetEmployeeId();
        }
    }
}
