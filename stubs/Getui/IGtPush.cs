// 替身：个推推送 SDK（com.igetui.api.openservice，GetuiServerApiSDK；这里没有）的 IGtPush，按其调用方
// PushMessage.cs 编写。不联网：按输入作答，并把每次推送请求作为一行 JSON 记入
// appSettings["LogPath"]/getui/push-yyyyMMdd.txt
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using com.igetui.api.openservice.igetui;
using Newtonsoft.Json;

namespace com.igetui.api.openservice
{
    public class IGtPush
    {
        private static readonly object lockObj = new object();
        private readonly string host, appKey, masterSecret;
        private readonly Dictionary<string, ListMessage> contents = new Dictionary<string, ListMessage>();

        public IGtPush(string host, string appKey, string masterSecret)
        {
            this.host = host;
            this.appKey = appKey;
            this.masterSecret = masterSecret;
        }

        public string pushMessageToSingle(SingleMessage message, Target target)
        {
            return Push("pushMessageToSingle", message, new List<Target> { target }, null, null);
        }

        public string getContentId(ListMessage message, string taskGroupName)
        {
            string contentId = Stubs.StandIn.Md5(JsonConvert.SerializeObject(message) + taskGroupName);
            contents[contentId] = message;
            return contentId;
        }

        public string pushMessageToList(string contentId, List<Target> targets)
        {
            ListMessage message;
            // Content ids exist only in this instance's dictionary, unlike the service, which
            // keeps them server-side. An id from another instance or an unknown id leaves message
            // null, which Push reports as NullMsg.
            contents.TryGetValue(contentId ?? "", out message);
            return Push("pushMessageToList", message, targets ?? new List<Target>(), contentId, null);
        }

        public string pushMessageToApp(AppMessage message, string taskGroupName)
        {
            return Push("pushMessageToApp", message, null, null, taskGroupName);
        }

        /// <summary>
        /// 没有终端连到这个替身，所以终端一律离线
        /// </summary>
        public string getClientIdStatus(string appId, string clientId)
        {
            return JsonConvert.SerializeObject(new { result = "ok", cid = clientId, status = "Offline" });
        }

        /// <summary>
        /// 结果：缺 appKey/masterSecret 为 sign_error，消息为空（含未知 contentId）为 NullMsg，目标为空或缺 appId/clientId 为 TargetError，否则 ok
        /// </summary>
        private string Push(string action, Message message, List<Target> targets, string contentId, string group)
        {
            string body = JsonConvert.SerializeObject(new { message, targets, contentId, group });
            string result = string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(masterSecret) ? "sign_error"
                : message == null || message.Data == null ? "NullMsg"
                : targets != null && (targets.Count == 0 || targets.Any(t => t == null || string.IsNullOrEmpty(t.appId) || string.IsNullOrEmpty(t.clientId))) ? "TargetError"
                : "ok";
            string taskId = Stubs.StandIn.Md5(action + body);
            string dir = Path.Combine(ConfigurationManager.AppSettings["LogPath"] ?? AppDomain.CurrentDomain.BaseDirectory, "getui");
            lock (lockObj)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "push-" + DateTime.Now.ToString("yyyyMMdd") + ".txt"),
                    JsonConvert.SerializeObject(new { time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), action, host, result, taskId, contentId, group, message, targets }) + Environment.NewLine);
            }
            return JsonConvert.SerializeObject(new { result, taskId });
        }
    }
}
