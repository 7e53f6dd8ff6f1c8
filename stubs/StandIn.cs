// Helpers shared by the outside-system stand-ins of the /stubs application (JSON reading, ids derived from the request,
// MD5 tokens); not a stand-in itself.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public static class StandIn
    {
        /// <summary>JSON object from text, or null when it is not one.</summary>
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

        /// <summary>Property by name, case-insensitive.</summary>
        public static JToken Get(JObject o, string name)
        {
            return o == null ? null : o.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        public static string Text(JObject o, string name)
        {
            JToken t = Get(o, name);
            return t == null || t.Type == JTokenType.Null ? "" : t.ToString().Trim();
        }

        /// <summary>Ids given as an array or as a comma-separated text.</summary>
        public static string[] Ids(JToken t)
        {
            var values = t is JArray ? t.Select(x => x.ToString()) : (t == null ? "" : t.ToString()).Split(',');
            return values.Select(x => x.Trim(' ', '\'')).Where(x => x != "").ToArray();
        }

        /// <summary>Stable 8-digit id derived from the given text.</summary>
        public static int Id(string s)
        {
            return (BitConverter.ToInt32(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)), 0) & 0x7FFFFFFF) % 90000000 + 10000000;
        }

        /// <summary>Upper-case hex MD5 of the UTF-8 text.</summary>
        public static string Md5(string s)
        {
            return string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("X2")));
        }
    }
}
