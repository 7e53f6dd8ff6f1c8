// 替身：WonderFramework（开发商的框架，这里没有）的 Formatter、WebServiceResult<T>、DynamicModel
// 和 BaseEntity，按调用方编写；JSON 由 Newtonsoft.Json 处理
using System.Collections.Generic;
using System.Dynamic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace WonderFramework.Common.Utility
{
    public static class Formatter
    {
        public static string ObjectToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// T 为 dynamic 时得到 JObject，可按名取值：JsonToObject&lt;dynamic&gt;(s)["d"]
        /// </summary>
        public static T JsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

namespace WonderFramework.Domain.DTO
{
    public class WebServiceResult<T>
    {
        public string code { get; set; }
        public string message { get; set; }
        public T result { get; set; }
    }
}

namespace WonderFramework.Common
{
    /// <summary>
    /// 可任意赋值成员的动态对象，按成员序列化为 JSON
    /// </summary>
    public class DynamicModel : DynamicObject
    {
        private readonly Dictionary<string, object> members = new Dictionary<string, object>();

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            members[binder.Name] = value;
            return true;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return members.TryGetValue(binder.Name, out result);
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return members.Keys;
        }
    }
}

namespace WonderFramework.BaseSchema
{
    /// <summary>
    /// 实体基类（SapDictionary 继承它）
    /// </summary>
    [DataContract(IsReference = true)]
    [System.Serializable]
    public class BaseEntity
    {
    }
}
