// /stubs 应用中各外部系统替身共用的辅助方法（读取 JSON、由请求派生 id、MD5 令牌）；本身不是替身
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public static class StandIn
    {
        /// <summary>由文本得到的 JSON 对象，不是时为 null</summary>
        public static JObject Parse(string json)
        {
            try
            {
                return JObject.Parse(json ?? "");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>按名取属性，不分大小写</summary>
        public static JToken Get(JObject o, string name)
        {
            return o == null ? null : o.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        public static string Text(JObject o, string name)
        {
            JToken t = Get(o, name);
            return t == null || t.Type == JTokenType.Null ? "" : t.ToString().Trim();
        }

        /// <summary>以数组或逗号分隔文本给出的 id</summary>
        public static string[] Ids(JToken t)
        {
            var values = t is JArray ? t.Select(x => x.ToString()) : (t == null ? "" : t.ToString()).Split(',');
            return values.Select(x => x.Trim(' ', '\'')).Where(x => x != "").ToArray();
        }

        /// <summary>由给定文本派生的固定 8 位 id</summary>
        public static int Id(string s)
        {
            return (BitConverter.ToInt32(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)), 0) & 0x7FFFFFFF) % 90000000 + 10000000;
        }

        /// <summary>UTF-8 文本的大写十六进制 MD5</summary>
        public static string Md5(string s)
        {
            return string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("X2")));
        }
    }
}
