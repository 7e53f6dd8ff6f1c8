/*
 * Sends push messages through the IGtPush client to one client id, to a list of client ids, or to
 * every user of the configured app, and can also query one client's status. Each public send
 * method builds a template with one of the four *Demo helpers and wraps it in a SingleMessage,
 * ListMessage or AppMessage. It then attaches targets or app filters and returns the client's
 * result string unchanged. The only shared state is the credential fields read from application
 * settings. Every call builds its own IGtPush, so the public methods can be called in any order.
 * List sends need two client calls in sequence: getContentId first, then pushMessageToList with
 * the id it returned.
 */
using com.igetui.api.openservice;
using com.igetui.api.openservice.igetui;
using com.igetui.api.openservice.igetui.template;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.Services;

namespace Eps.WebService.Dao.SqlDao
{
    /// <summary>
    /// Stateless apart from configuration: no method here changes a field, so one instance can
    /// serve any number of sends, and each call does its network work through a fresh IGtPush.
    /// </summary>
    public class PushMessage : IPushMessage
    {
        /// <summary>
        /// Static, so it is read from AppSettings once, when the type is first used, and later
        /// changes to the config are not picked up. A missing key gives null. Only the list, app
        /// and status methods pass this host to IGtPush.
        /// </summary>
        public static string HOST = System.Configuration.ConfigurationManager.AppSettings["HOST"];
        /// <summary>
        /// Read per instance at construction. A missing key leaves null. This value is stamped onto
        /// every template as AppId, onto every Target, and into the AppIdList of every app-wide
        /// message, so all sends from one instance address the same app.
        /// </summary>
        public string APPID = System.Configuration.ConfigurationManager.AppSettings["GTAPPID"];
        /// <summary>
        /// Passed to every IGtPush constructor and copied into every template's AppKey, so the
        /// client and the payload always carry the same key.
        /// </summary>
        public string APPKEY = System.Configuration.ConfigurationManager.AppSettings["APPKEY"];
        /// <summary>
        /// Used only as the third IGtPush constructor argument. It never goes into a template or
        /// target.
        /// </summary>
        public string MASTERSECRET = System.Configuration.ConfigurationManager.AppSettings["MASTERSECRET"];
        public static string DeviceToken = "";
        /// <summary>
        /// Each construction sets the variable again for the whole process, not just for this
        /// instance. Creating a second PushMessage changes nothing beyond what the first one set.
        /// </summary>
        public PushMessage()
        {
            System.Environment.SetEnvironmentVariable("needDetails", "true");
        }

        /// <summary>
        /// Sends a transmission template to one client. The optional display and push-info
        /// arguments are passed straight to TransmissionTemplateDemo, and the call returns what
        /// pushMessageToSingle returns.
        /// </summary>
        public string PushMessageToSingleByTransmissionTemplate(string CLIENTID, string transContent, string beginTM, string endTM, string actionLocKey, int badge, string messageTip, string sound, string payload, string locKey, string locArgs, string launchImage)
        {
            // The single-target sends pass an empty string as the first IGtPush argument, while
            // the list, app and status methods pass HOST.
            IGtPush push = new IGtPush("", APPKEY, MASTERSECRET);
            com.igetui.api.openservice.igetui.template.TransmissionTemplate template = TransmissionTemplateDemo(transContent, beginTM, endTM, actionLocKey, badge, messageTip, sound, payload, locKey, locArgs, launchImage);
            com.igetui.api.openservice.igetui.SingleMessage message = new com.igetui.api.openservice.igetui.SingleMessage();
            message.IsOffline = false;
            // 1000 * 3600 * 12 = 43,200,000, which is twelve hours counted in milliseconds. The
            // same product appears in most methods here. It is set even though IsOffline is false
            // on the line above.
            message.OfflineExpireTime = 1000 * 3600 * 12;
            message.Data = template;

            // A single Target pairs the configured APPID with the caller's client id. A null or
            // empty CLIENTID is passed through as given, because nothing here validates it.
            com.igetui.api.openservice.igetui.Target target = new com.igetui.api.openservice.igetui.Target();
            target.appId = APPID;
            target.clientId = CLIENTID;

            // The raw result string from the client is returned without parsing. Any failure
            // reaches the caller either as that string's content or as an exception from the
            // client.
            String pushResult = push.pushMessageToSingle(message, target);
            return pushResult;
        }

        /// <summary>
        /// Same flow as the transmission variant, but the payload is a LinkTemplate built from the
        /// title, text, logo and url. The offline flag and expiry are also the same: false and
        /// twelve hours.
        /// </summary>
        public string PushMessageToSingleByLinkTemplate(string CLIENTID, string title, string text, string logo, string logoUrl, string url)
        {
            IGtPush push = new IGtPush("", APPKEY, MASTERSECRET);

            com.igetui.api.openservice.igetui.template.LinkTemplate template = LinkTemplateDemo(title, text, logo, logoUrl, url);
            com.igetui.api.openservice.igetui.SingleMessage message = new com.igetui.api.openservice.igetui.SingleMessage();
            message.IsOffline = false;
            message.OfflineExpireTime = 1000 * 3600 * 12;
            message.Data = template;

            com.igetui.api.openservice.igetui.Target target = new com.igetui.api.openservice.igetui.Target();
            target.appId = APPID;
            target.clientId = CLIENTID;

            String pushResult = push.pushMessageToSingle(message, target);
            return pushResult;
        }

        /// <summary>
        /// Unlike the other single sends, this one sets IsOffline to true and uses a much shorter
        /// expiry.
        /// </summary>
        public string PushMessageToSingleByNotificationTemplate(string CLIENTID, string title, string text, string logo, string logoUrl, string transContent, string beginTM, string endTM)
        {
            IGtPush push = new IGtPush("", APPKEY, MASTERSECRET);
            com.igetui.api.openservice.igetui.template.NotificationTemplate template = NotificationTemplateDemo(title, text, logo, logoUrl, transContent, beginTM, endTM);
            com.igetui.api.openservice.igetui.SingleMessage message = new com.igetui.api.openservice.igetui.SingleMessage();
            message.IsOffline = true;
            // 1000 * 600 = 600,000, which is ten minutes in milliseconds, against the twelve hours
            // used elsewhere in this class.
            message.OfflineExpireTime = 1000 * 600;
            message.Data = template;

            com.igetui.api.openservice.igetui.Target target = new com.igetui.api.openservice.igetui.Target();
            target.appId = APPID;
            target.clientId = CLIENTID;

            String pushResult = push.pushMessageToSingle(message, target); 
            return pushResult;
        }
        /// <summary>
        /// Single-target send of the NotyPopLoad template. The twelve arguments after CLIENTID go
        /// unchanged, in order, to NotyPopLoadTemplateDemo.
        /// </summary>
        public string PushMessageToSingleByNotyPopLoadTemplate(string CLIENTID, string notyTitle, string notyContent, string notyIcon, string logoUrl, string popTitle, string popContent, string popImage, string popButton1, string popButton2, string loadTitle, string loadIcon, string loadUrl)
        {
            IGtPush push = new IGtPush("", APPKEY, MASTERSECRET);

            com.igetui.api.openservice.igetui.template.NotyPopLoadTemplate template = NotyPopLoadTemplateDemo(notyTitle, notyContent, notyIcon, logoUrl, popTitle, popContent, popImage, popButton1, popButton2, loadTitle, loadIcon, loadUrl);
            com.igetui.api.openservice.igetui.SingleMessage message = new com.igetui.api.openservice.igetui.SingleMessage();
            message.IsOffline = false;
            message.OfflineExpireTime = 1000 * 3600 * 12;
            message.Data = template;

            com.igetui.api.openservice.igetui.Target target = new com.igetui.api.openservice.igetui.Target();
            target.appId = APPID;
            target.clientId = CLIENTID;
            string pushResult = push.pushMessageToSingle(message, target);
            return pushResult;
        }
        /// <summary>
        /// Sends one transmission template to many client ids. Here IsOffline is true with a
        /// twelve-hour expiry, while the single-target transmission send uses false.
        /// </summary>
        public string PushMessageToListByTransmissionTemplate(List<string> CLIENTIDs, string transContent, string beginTM, string endTM, string actionLocKey, int badge, string messageTip, string sound, string payload, string locKey, string locArgs, string launchImage)
        {
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);

            // 注：该接口适用于100人以下用户个推，如果人数过多，建议调用pushMessageToApp接口
            com.igetui.api.openservice.igetui.ListMessage message = new com.igetui.api.openservice.igetui.ListMessage();
            com.igetui.api.openservice.igetui.template.TransmissionTemplate template = TransmissionTemplateDemo(transContent, beginTM, endTM, actionLocKey, badge, messageTip, sound, payload, locKey, locArgs, launchImage);
            message.IsOffline = true;
            message.OfflineExpireTime = 1000 * 3600 * 12;
            message.Data = template;

            List<com.igetui.api.openservice.igetui.Target> targets = new List<com.igetui.api.openservice.igetui.Target>();
            // One Target is built per entry, in list order. Duplicate ids are not removed, so each
            // copy becomes its own Target. An empty list reaches the client with no targets, and a
            // null list throws NullReferenceException here.
            foreach (string cids in CLIENTIDs)
            {
                com.igetui.api.openservice.igetui.Target target = new com.igetui.api.openservice.igetui.Target();
                target.appId = APPID;
                target.clientId = cids;
                targets.Add(target);
            }
            // The order matters: getContentId turns the message into an id first, and
            // pushMessageToList then sends by that id, not by the message object. The second
            // argument is a fixed label shared by all list sends in this class.
            string contentId = push.getContentId(message, "任务组名");
            string pushResult = push.pushMessageToList(contentId, targets);
            return pushResult;
        }
        /// <summary>
        /// Same list flow as the transmission variant, with a LinkTemplate payload. A null
        /// CLIENTIDs fails in the foreach before anything is sent.
        /// </summary>
        public string PushMessageToListByLinkTemplate(List<string> CLIENTIDs, string title, string text, string logo, string logoUrl, string url)
        {
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);

            // 注：该接口适用于100人以下用户个推，如果人数过多，建议调用pushMessageToApp接口
            com.igetui.api.openservice.igetui.ListMessage message = new com.igetui.api.openservice.igetui.ListMessage();
            com.igetui.api.openservice.igetui.template.LinkTemplate template = LinkTemplateDemo(title, text, logo, logoUrl, url);
            message.IsOffline = true;
            message.OfflineExpireTime = 1000 * 3600 * 12;
            message.Data = template;

            List<com.igetui.api.openservice.igetui.Target> targets = new List<com.igetui.api.openservice.igetui.Target>();
            // Each client id gets a separate Target carrying the same APPID. Input order and
            // duplicates are kept.
            foreach (string cids in CLIENTIDs)
            {
                com.igetui.api.openservice.igetui.Target target = new com.igetui.api.openservice.igetui.Target();
                target.appId = APPID;
                target.clientId = cids;
                targets.Add(target);
            }

            // The content id must come from this message before pushMessageToList can use it.
            // Calling pushMessageToList alone would have nothing to refer to.
            string contentId = push.getContentId(message, "任务组名");
            string pushResult = push.pushMessageToList(contentId, targets);
            return pushResult;
        }

        /// <summary>
        /// List send of a NotificationTemplate. The offline settings match the other list sends:
        /// true and twelve hours, not the ten minutes used by the single notification send.
        /// </summary>
        public string PushMessageToListByNotificationTemplate(List<string> CLIENTIDs, string title, string text, string logo, string logoUrl, string transContent, string beginTM, string endTM)
        {
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);
            // 注：该接口适用于100人以下用户个推，如果人数过多，建议调用pushMessageToApp接口
            com.igetui.api.openservice.igetui.ListMessage message = new com.igetui.api.openservice.igetui.ListMessage();
            com.igetui.api.openservice.igetui.template.NotificationTemplate template = NotificationTemplateDemo(title, text, logo, logoUrl, transContent, beginTM, endTM);
            message.IsOffline = true;
            message.OfflineExpireTime = 1000 * 3600 * 12;
            message.Data = template;

            // The target building here is the same as in the other list methods. It is repeated in
            // each method rather than shared.
            List<com.igetui.api.openservice.igetui.Target> targets = new List<com.igetui.api.openservice.igetui.Target>();
            foreach (string cids in CLIENTIDs)
            {
                com.igetui.api.openservice.igetui.Target target = new com.igetui.api.openservice.igetui.Target();
                target.appId = APPID;
                target.clientId = cids;
                targets.Add(target);
            }

            string contentId = push.getContentId(message, "任务组名");
            String pushResult = push.pushMessageToList(contentId, targets);
            return pushResult;
        }

        /// <summary>
        /// List send of the NotyPopLoad template. Message construction, target building and the
        /// two-step send match the other list methods.
        /// </summary>
        public string PushMessageToListByNotyPopLoadTemplate(List<string> CLIENTIDs, string notyTitle, string notyContent, string notyIcon, string logoUrl, string popTitle, string popContent, string popImage, string popButton1, string popButton2, string loadTitle, string loadIcon, string loadUrl)
        {
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);
            // 注：该接口适用于100人以下用户个推，如果人数过多，建议调用pushMessageToApp接口
            com.igetui.api.openservice.igetui.ListMessage message = new com.igetui.api.openservice.igetui.ListMessage();
            com.igetui.api.openservice.igetui.template.NotyPopLoadTemplate template = NotyPopLoadTemplateDemo(notyTitle, notyContent, notyIcon, logoUrl, popTitle, popContent, popImage, popButton1, popButton2, loadTitle, loadIcon, loadUrl);
            message.IsOffline = true;
            message.OfflineExpireTime = 1000 * 3600 * 12;
            message.Data = template;

            List<com.igetui.api.openservice.igetui.Target> targets = new List<com.igetui.api.openservice.igetui.Target>();
            foreach (string cids in CLIENTIDs)
            {
                com.igetui.api.openservice.igetui.Target target = new com.igetui.api.openservice.igetui.Target();
                target.appId = APPID;
                target.clientId = cids;
                targets.Add(target);
            }

            // The fixed label here is the same string used by the other list methods, so every
            // list send from this class shares it.
            string contentId = push.getContentId(message, "任务组名");
            String pushResult = push.pushMessageToList(contentId, targets);
            return pushResult;
        }
        /// <summary>
        /// Sends to all users of the configured app rather than to chosen client ids, so no client
        /// id argument exists. The template comes from TransmissionTemplateDemo, as in the single
        /// and list variants.
        /// </summary>
        public string PushMessageToAppByTransmissionTemplate(string transContent, string beginTM, string endTM, string actionLocKey, int badge, string messageTip, string sound, string payload, string locKey, string locArgs, string launchImage)
        {
            //推送主类
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);
            //创建消息体
            com.igetui.api.openservice.igetui.AppMessage am = new com.igetui.api.openservice.igetui.AppMessage();
            com.igetui.api.openservice.igetui.template.TransmissionTemplate template = TransmissionTemplateDemo(transContent, beginTM, endTM, actionLocKey, badge, messageTip, sound, payload, locKey, locArgs, launchImage);
            am.IsOffline = false;
            am.OfflineExpireTime = 1000 * 3600 * 12;
            am.Data = template;
            // Speed is fixed at 1 for every app-wide send in this class. No caller can change it.
            am.Speed = 1;
            //设置applist过滤用户
            List<string> appIdList = new List<string>();
            // The app filter holds exactly one entry, the configured APPID, so the broadcast is
            // limited to that app.
            appIdList.Add(APPID);

            am.AppIdList = appIdList;
            // The phone-type, province and tag lists are all left empty and assigned as they are.
            // No caller argument can narrow the audience beyond the app id.
            List<string> phoneTypeIn = new List<string>();
            List<string> provinceTypeIn = new List<string>();
            List<string> tagNameList = new List<string>();
            am.PhoneTypeList = phoneTypeIn;
            am.ProvinceList = provinceTypeIn;
            am.TagList = tagNameList;
            // The second argument is a fixed task alias shared by all four app-wide methods. The
            // client's result string is returned unchanged.
            string pushResult = push.pushMessageToApp(am, "toAPP任务别名");
            return pushResult;

        }

        /// <summary>
        /// App-wide send with a LinkTemplate payload. The filters are the same as the transmission
        /// variant: only APPID, with empty phone, province and tag lists.
        /// </summary>
        public string PushMessageToAppByLinkTemplate(string title, string text, string logo, string logoUrl, string url)
        {
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);

            // 注：该接口仅支持全网推，建议使用agent方式，不特殊需要时最大限度的减少全网推接口的调用
            com.igetui.api.openservice.igetui.AppMessage am = new com.igetui.api.openservice.igetui.AppMessage();
            com.igetui.api.openservice.igetui.template.LinkTemplate template = LinkTemplateDemo(title, text, logo, logoUrl, url);
            // App-wide sends all use IsOffline false with a twelve-hour expiry, matching the
            // single-target link and transmission sends.
            am.IsOffline = false;
            am.OfflineExpireTime = 1000 * 3600 * 12;
            am.Data = template;
            am.Speed = 1;
            //设置applist过滤用户
            List<string> appIdList = new List<string>();
            appIdList.Add(APPID);
            List<string> phoneTypeIn = new List<string>();
            List<string> provinceTypeIn = new List<string>();
            List<string> tagNameList = new List<string>();
            am.AppIdList = appIdList;
            am.PhoneTypeList = phoneTypeIn;
            am.ProvinceList = provinceTypeIn;
            am.TagList = tagNameList;

            string pushResult = push.pushMessageToApp(am, "toAPP任务别名");

            return pushResult;
        }

        /// <summary>
        /// App-wide send of a NotificationTemplate. The filter lists are built and assigned the
        /// same way as in the other app-wide methods.
        /// </summary>
        public string PushMessageToAppByNotificationTemplate(string title, string text, string logo, string logoUrl, string transContent, string beginTM, string endTM)
        {
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);

            // 注：该接口仅支持全网推，建议使用agent方式，不特殊需要时最大限度的减少全网推接口的调用
            com.igetui.api.openservice.igetui.AppMessage am = new com.igetui.api.openservice.igetui.AppMessage();
            com.igetui.api.openservice.igetui.template.NotificationTemplate template = NotificationTemplateDemo(title, text, logo, logoUrl, transContent, beginTM, endTM);
            am.IsOffline = false;
            am.OfflineExpireTime = 1000 * 3600 * 12;
            am.Data = template;
            am.Speed = 1;
            //设置applist过滤用户
            List<string> appIdList = new List<string>();
            appIdList.Add(APPID);

            List<string> phoneTypeIn = new List<string>();
            List<string> provinceTypeIn = new List<string>();
            List<string> tagNameList = new List<string>();
            am.AppIdList = appIdList;
            am.PhoneTypeList = phoneTypeIn;
            am.ProvinceList = provinceTypeIn;
            am.TagList = tagNameList;
            string pushResult = push.pushMessageToApp(am, "toAPP任务别名");
            return pushResult;
        }

        /// <summary>
        /// App-wide send of the NotyPopLoad template. The caller's twelve arguments go only into
        /// the template, and the audience is fixed by APPID alone.
        /// </summary>
        public string PushMessageToAppByNotyPopLoadTemplate(string notyTitle, string notyContent, string notyIcon, string logoUrl, string popTitle, string popContent, string popImage, string popButton1, string popButton2, string loadTitle, string loadIcon, string loadUrl)
        {
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);
            // 注：该接口仅支持全网推，建议使用agent方式，不特殊需要时最大限度的减少全网推接口的调用
            com.igetui.api.openservice.igetui.AppMessage am = new com.igetui.api.openservice.igetui.AppMessage();
            com.igetui.api.openservice.igetui.template.NotyPopLoadTemplate template = NotyPopLoadTemplateDemo(notyTitle, notyContent, notyIcon, logoUrl, popTitle, popContent, popImage, popButton1, popButton2, loadTitle, loadIcon, loadUrl);
            am.IsOffline = false;
            am.OfflineExpireTime = 1000 * 3600 * 12;
            am.Data = template;
            am.Speed = 1;
            //设置applist过滤用户
            List<string> appIdList = new List<string>();
            appIdList.Add(APPID);

            List<string> phoneTypeIn = new List<string>();
            List<string> provinceTypeIn = new List<string>();
            List<string> tagNameList = new List<string>();
            am.AppIdList = appIdList;
            am.PhoneTypeList = phoneTypeIn;
            am.ProvinceList = provinceTypeIn;
            am.TagList = tagNameList;
            string pushResult = push.pushMessageToApp(am, "toAPP任务别名");
            return pushResult;
        }

        /// <summary>
        /// Copies each argument onto the template without checking it, so nulls and empty strings
        /// pass through to the client. AppId and AppKey come from configuration, and the five
        /// behaviour flags below are true for every call.
        /// </summary>
        public NotyPopLoadTemplate NotyPopLoadTemplateDemo(string notyTitle, string notyContent, string notyIcon, string logoUrl, string popTitle, string popContent, string popImage, string popButton1, string popButton2, string loadTitle, string loadIcon, string loadUrl)
        {
            com.igetui.api.openservice.igetui.template.NotyPopLoadTemplate template = new com.igetui.api.openservice.igetui.template.NotyPopLoadTemplate();
            template.AppId = APPID;
            template.AppKey = APPKEY;
            template.NotyTitle = notyTitle;
            template.NotyContent = notyContent;
            template.NotyIcon = notyIcon;
            template.LogoURL = logoUrl;
            template.PopTitle = popTitle;
            template.PopContent = popContent;
            template.PopImage = popImage;
            template.PopButton1 = popButton1;
            template.PopButton2 = popButton2;
            template.LoadTitle = loadTitle;
            template.LoadIcon = loadIcon;
            template.LoadUrl = loadUrl;
            template.IsActived = true; //设置通知激活
            template.IsAutoInstall = true; //设置安装完自动启动
            template.IsBelled = true; //设置响铃
            template.IsVibrationed = true; //设置振动
            template.IsCleared = true; //设置可清除
            return template;
        }

        /// <summary>
        /// Builds the LinkTemplate used by all three link sends. The ring, vibrate and clearable
        /// flags are always true, so callers cannot turn them off.
        /// </summary>
        public LinkTemplate LinkTemplateDemo(string title, string text, string logo, string logoUrl, string url)
        {
            com.igetui.api.openservice.igetui.template.LinkTemplate template = new com.igetui.api.openservice.igetui.template.LinkTemplate();
            template.AppId = APPID;
            template.AppKey = APPKEY;
            template.Title = title;
            template.Text = text;
            template.Logo = logo;
            template.LogoURL = logoUrl;
            template.Url = url;
            template.IsRing = true;
            template.IsVibrate = true;
            template.IsClearable = true;
            return template;
        }

        /// <summary>
        /// Builds the NotificationTemplate used by the single, list and app notification sends. It
        /// also carries transContent, so this template holds display text and a pass-through
        /// payload together.
        /// </summary>
        public com.igetui.api.openservice.igetui.template.NotificationTemplate NotificationTemplateDemo(string title, string text, string logo, string logoUrl, string transContent, string beginTM, string endTM)
        {
            com.igetui.api.openservice.igetui.template.NotificationTemplate template = new com.igetui.api.openservice.igetui.template.NotificationTemplate();
            template.AppId = APPID;
            template.AppKey = APPKEY;
            template.Title = title;
            template.Text = text;
            template.Logo = logo;
            template.LogoURL = logoUrl;
            // The notification template always uses type "1", while TransmissionTemplateDemo
            // always uses "2". Callers cannot pick the type.
            template.TransmissionType = "1";//透传消息类型
            template.TransmissionContent = transContent;

            // beginTM and endTM are passed to setDuration as raw strings. Nothing here parses or
            // checks them, so their format is left to the client library.
            template.setDuration(beginTM, endTM);
            template.IsRing = true;
            template.IsVibrate = true;
            template.IsClearable = true;
            return template;
        } 
        /// <summary>
        /// 透传模板动作内容
        /// </summary>
        public TransmissionTemplate TransmissionTemplateDemo(string transContent, string beginTM, string endTM, string actionLocKey, int badge, string message, string sound, string payload, string locKey, string locArgs, string launchImage)
        {
            // Forwards every push-info argument to setPushInfo in the same order it was received.
            // badge is the only numeric one. The time window is then set the same way as in
            // NotificationTemplateDemo.
            com.igetui.api.openservice.igetui.template.TransmissionTemplate template = new com.igetui.api.openservice.igetui.template.TransmissionTemplate();
            template.AppId = APPID;
            template.AppKey = APPKEY;
            template.TransmissionType = "2";
            template.TransmissionContent = transContent;
            template.setPushInfo(actionLocKey, badge, message, sound, payload, locKey, locArgs, launchImage);
            template.setDuration(beginTM, endTM);
            return template;
        }

        /// <summary>
        /// Queries one client id under the configured APPID through a client built with HOST, and
        /// returns the status string exactly as the client gives it.
        /// </summary>
        public string getUserStatus(string CLIENTID)
        {
            IGtPush push = new IGtPush(HOST, APPKEY, MASTERSECRET);
            string pushResult = push.getClientIdStatus(APPID, CLIENTID);
            return pushResult;

        }
    }
}
