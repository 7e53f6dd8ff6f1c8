// 替身：个推推送 SDK 的消息、目标和模板类（com.igetui.api.openservice.igetui[.template]；这里没有），
// 按调用方 PushMessage.cs 和 IPushMessage.cs 编写：纯数据，由 IGtPush 记录
using System.Collections.Generic;
using com.igetui.api.openservice.igetui.template;

namespace com.igetui.api.openservice.igetui
{
    public class Message
    {
        public bool IsOffline { get; set; }
        public long OfflineExpireTime { get; set; }
        public BaseTemplate Data { get; set; }
    }

    public class SingleMessage : Message
    {
    }

    public class ListMessage : Message
    {
    }

    public class AppMessage : Message
    {
        public int Speed { get; set; }
        public List<string> AppIdList { get; set; }
        public List<string> PhoneTypeList { get; set; }
        public List<string> ProvinceList { get; set; }
        public List<string> TagList { get; set; }
    }

    public class Target
    {
        public string appId { get; set; }
        public string clientId { get; set; }
    }
}

namespace com.igetui.api.openservice.igetui.template
{
    public abstract class BaseTemplate
    {
        public string AppId { get; set; }
        public string AppKey { get; set; }
        public string DurationBegin { get; private set; }
        public string DurationEnd { get; private set; }

        public void setDuration(string begin, string end)
        {
            DurationBegin = begin;
            DurationEnd = end;
        }
    }

    public class TransmissionTemplate : BaseTemplate
    {
        public string TransmissionType { get; set; }
        public string TransmissionContent { get; set; }
        public object PushInfo { get; private set; }

        public void setPushInfo(string actionLocKey, int badge, string message, string sound, string payload, string locKey, string locArgs, string launchImage)
        {
            // Here setPushInfo only keeps its eight arguments in an anonymous object and checks
            // none of them, whereas the SDK builds the push payload from them.
            PushInfo = new { actionLocKey, badge, message, sound, payload, locKey, locArgs, launchImage };
        }
    }

    /// <summary>
    /// 链接模板和通知模板共有的通知栏成员
    /// </summary>
    public abstract class NotifyTemplate : BaseTemplate
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Logo { get; set; }
        public string LogoURL { get; set; }
        public bool IsRing { get; set; }
        public bool IsVibrate { get; set; }
        public bool IsClearable { get; set; }
    }

    public class LinkTemplate : NotifyTemplate
    {
        public string Url { get; set; }
    }

    public class NotificationTemplate : NotifyTemplate
    {
        public string TransmissionType { get; set; }
        public string TransmissionContent { get; set; }
    }

    public class NotyPopLoadTemplate : BaseTemplate
    {
        public string NotyTitle { get; set; }
        public string NotyContent { get; set; }
        public string NotyIcon { get; set; }
        public string LogoURL { get; set; }
        public string PopTitle { get; set; }
        public string PopContent { get; set; }
        public string PopImage { get; set; }
        public string PopButton1 { get; set; }
        public string PopButton2 { get; set; }
        public string LoadTitle { get; set; }
        public string LoadIcon { get; set; }
        public string LoadUrl { get; set; }
        public bool IsActived { get; set; }
        public bool IsAutoInstall { get; set; }
        public bool IsBelled { get; set; }
        public bool IsVibrationed { get; set; }
        public bool IsCleared { get; set; }
    }
}
