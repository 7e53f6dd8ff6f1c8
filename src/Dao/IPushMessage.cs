using com.igetui.api.openservice.igetui.template;
using System.Collections.Generic;

namespace Eps.WebService.Dao
{
    public interface IPushMessage
    {
        #region 向单个客户端推送消息
        /// <summary>
        /// 推送消息到单个客户端(个推透传模板)
        /// </summary>
        /// <param name="CLIENTID"></param>
        /// <param name="transContent"></param>
        /// <param name="beginTM"></param>
        /// <param name="endTM"></param>
        /// <param name="actionLocKey">查看按钮显示的语言或本地化按钮显示的语言(多语言的情况下填写key)</param>
        /// <param name="badge">显示在应用icon上推送数，取值范围为0～9999</param>
        /// <param name="messageTip">消息框提示语</param>
        /// <param name="sound"></param>
        /// <param name="payload">推送消息自定义参数</param>
        /// <param name="locKey"></param>
        /// <param name="locArgs"></param>
        /// <param name="launchImage"></param>
        /// <returns></returns>
        string PushMessageToSingleByTransmissionTemplate(string CLIENTID, string transContent, string beginTM, string endTM, string actionLocKey, int badge, string messageTip, string sound, string payload, string locKey, string locArgs, string launchImage);

        /// <summary>
        /// 推送消息到单个客户端(个推链接模板)
        /// </summary>
        /// <param name="CLIENTID"></param>
        /// <param name="title">通知栏标题</param>
        /// <param name="text">通知栏内容</param>
        /// <param name="logo">通知的图标名称，包含后缀名（需要在客户端开发时嵌入）</param>
        /// <param name="logoUrl">通知图标URL地址</param>
        /// <param name="url">点击通知后打开的网页地址</param>
        /// <returns></returns>
        string PushMessageToSingleByLinkTemplate(string CLIENTID, string title, string text, string logo, string logoUrl, string url);

        /// <summary>
        /// 推送消息到单个客户端(个推通知模板)
        /// </summary>
        /// <param name="CLIENTID"></param>
        /// <param name="title">通知栏标题</param>
        /// <param name="text">通知栏内容</param>
        /// <param name="logo">通知的图标名称，包含后缀名（需要在客户端开发时嵌入）</param>
        /// <param name="logoUrl">通知图标URL地址</param>
        /// <param name="transContent"></param>
        /// <param name="beginTM"></param>
        /// <param name="endTM"></param>
        /// <returns></returns>
        string PushMessageToSingleByNotificationTemplate(string CLIENTID, string title, string text, string logo, string logoUrl, string transContent, string beginTM, string endTM);

        /// <summary>
        /// 推送消息到单个客户端(个推通知富媒体模板)
        /// </summary>
        /// <param name="CLIENTID"></param>
        /// <param name="notyTitle">通知标题（1~40个字符）</param>
        /// <param name="notyContent">通知简要描述（1~150个字符）</param>
        /// <param name="notyIcon">自定义通知的图标，包含后缀名</param>
        /// <param name="logoUrl">自定义通知的图标URL地址</param>
        /// <param name="popTitle">通知弹窗标题（默认为通知标题，1~15个字符）</param>
        /// <param name="popContent">通知弹窗内容（1~20个字符）</param>
        /// <param name="popImage">通知弹窗图片
        /// 支持图片类型为JPG/JPEG或PNG
        /// 通知弹窗图片高度限制：96dp
        /// 图片较小，可能会被拉伸变形
        /// 示例：http://XXX/popImage.jpg</param>
        /// <param name="popButton1">左侧按钮文本（1~10个字符）</param>
        /// <param name="popButton2">右侧按钮文本（1~10个字符）</param>
        /// <param name="loadTitle">加载页面显示标题（1~40个字符）</param>
        /// <param name="loadIcon">加载页面显示图标，包含后缀名（Push_1.SDK后支持）</param>
        /// <param name="loadUrl">点击通知后打开的网页地址</param>
        /// <returns></returns>
        string PushMessageToSingleByNotyPopLoadTemplate(string CLIENTID, string notyTitle, string notyContent, string notyIcon, string logoUrl, string popTitle, string popContent, string popImage, string popButton1, string popButton2, string loadTitle, string loadIcon, string loadUrl);
        #endregion

        #region 向多个客户端推送消息
       /// <summary>
       /// 推送消息到客户端(个推透传模板)
       /// </summary>
       /// <param name="CLIENTIDs">个推clientID数组</param>
       /// <param name="transContent"></param>
       /// <param name="beginTM"></param>
       /// <param name="endTM"></param>
       /// <param name="actionLocKey">查看按钮显示的语言或本地化按钮显示的语言(多语言的情况下填写key)</param>
       /// <param name="badge">显示在应用icon上推送数，取值范围为0～9999</param>
       /// <param name="messageTip">消息框提示语</param>
       /// <param name="sound"></param>
       /// <param name="payload">推送消息自定义参数</param>
       /// <param name="locKey"></param>
       /// <param name="locArgs"></param>
       /// <param name="launchImage"></param>
       /// <returns></returns>
        string PushMessageToListByTransmissionTemplate(List<string> CLIENTIDs, string transContent, string beginTM, string endTM, string actionLocKey, int badge, string messageTip, string sound, string payload, string locKey, string locArgs, string launchImage);

       /// <summary>
       /// 推送消息到客户端(个推链接模板)
       /// </summary>
       /// <param name="CLIENTIDs">个推clientID数组</param>
       /// <param name="title">通知栏标题</param>
       /// <param name="text">通知栏内容</param>
       /// <param name="logo">通知的图标名称，包含后缀名（需要在客户端开发时嵌入）</param>
       /// <param name="logoUrl">通知图标URL地址</param>
       /// <param name="url">点击通知后打开的网页地址</param>
       /// <returns></returns>
        string PushMessageToListByLinkTemplate(List<string> CLIENTIDs, string title, string text, string logo, string logoUrl, string url);

       /// <summary>
       /// 推送消息到单个客户端(个推通知模板)
       /// </summary>
       /// <param name="CLIENTIDs"></param>
       /// <param name="title">通知栏标题</param>
       /// <param name="text">通知栏内容</param>
       /// <param name="logo">通知的图标名称，包含后缀名（需要在客户端开发时嵌入）</param>
       /// <param name="logoUrl">通知图标URL地址</param>
       /// <param name="transContent"></param>
       /// <param name="beginTM"></param>
       /// <param name="endTM"></param>
       /// <returns></returns>
        string PushMessageToListByNotificationTemplate(List<string> CLIENTIDs, string title, string text, string logo, string logoUrl, string transContent, string beginTM, string endTM);

       /// <summary>
       /// 推送消息到单个客户端(个推通知富媒体模板)
       /// </summary>
       /// <param name="CLIENTIDs"></param>
       /// <param name="notyTitle">通知标题（1~40个字符）</param>
       /// <param name="notyContent">通知简要描述（1~150个字符）</param>
       /// <param name="notyIcon">自定义通知的图标，包含后缀名</param>
       /// <param name="logoUrl">自定义通知的图标URL地址</param>
       /// <param name="popTitle">通知弹窗标题（默认为通知标题，1~15个字符）</param>
       /// <param name="popContent">通知弹窗内容（1~20个字符）</param>
       /// <param name="popImage">通知弹窗图片
       /// 支持图片类型为JPG/JPEG或PNG
       /// 通知弹窗图片高度限制：96dp
       /// 图片较小，可能会被拉伸变形
       /// 示例：http://XXX/popImage.jpg</param>
       /// <param name="popButton1">左侧按钮文本（1~10个字符）</param>
       /// <param name="popButton2">右侧按钮文本（1~10个字符）</param>
       /// <param name="loadTitle">加载页面显示标题（1~40个字符）</param>
       /// <param name="loadIcon">加载页面显示图标，包含后缀名（Push_1.SDK后支持）</param>
       /// <param name="loadUrl">点击通知后打开的网页地址</param>
       /// <returns></returns>
        string PushMessageToListByNotyPopLoadTemplate(List<string> CLIENTIDs, string notyTitle, string notyContent, string notyIcon, string logoUrl, string popTitle, string popContent, string popImage, string popButton1, string popButton2, string loadTitle, string loadIcon, string loadUrl);

        #endregion

        #region 向应用下全体客户端推送消息
        /// <summary>
        /// 推送消息到应用下的全体客户端(个推透传模板)
        /// </summary>
        /// <param name="transContent"></param>
        /// <param name="beginTM"></param>
        /// <param name="endTM"></param>
        /// <param name="actionLocKey">查看按钮显示的语言或本地化按钮显示的语言(多语言的情况下填写key)</param>
        /// <param name="badge">显示在应用icon上推送数，取值范围为0～9999</param>
        /// <param name="messageTip">消息框提示语</param>
        /// <param name="sound"></param>
        /// <param name="payload">推送消息自定义参数</param>
        /// <param name="locKey"></param>
        /// <param name="locArgs"></param>
        /// <param name="launchImage"></param>
        /// <returns></returns>
        string PushMessageToAppByTransmissionTemplate(string transContent, string beginTM, string endTM, string actionLocKey, int badge, string messageTip, string sound, string payload, string locKey, string locArgs, string launchImage);
       
        /// <summary>
        /// 推送消息到应用下的全体客户端(个推链接模板)
        /// </summary>
        /// <param name="title">通知栏标题</param>
        /// <param name="text">通知栏内容</param>
        /// <param name="logo">通知的图标名称，包含后缀名（需要在客户端开发时嵌入）</param>
        /// <param name="logoUrl">通知图标URL地址</param>
        /// <param name="url">点击通知后打开的网页地址</param>
        /// <returns></returns>
        string PushMessageToAppByLinkTemplate(string title, string text, string logo, string logoUrl, string url);

        /// <summary>
        /// 推送消息到应用下的全体客户端(个推通知模板)
        /// </summary>
        /// <param name="title">通知栏标题</param>
        /// <param name="text">通知栏内容</param>
        /// <param name="logo">通知的图标名称，包含后缀名（需要在客户端开发时嵌入）</param>
        /// <param name="logoUrl">通知图标URL地址</param>
        /// <param name="transContent"></param>
        /// <param name="beginTM"></param>
        /// <param name="endTM"></param>
        /// <returns></returns>
        string PushMessageToAppByNotificationTemplate(string title, string text, string logo, string logoUrl, string transContent, string beginTM, string endTM);

        /// <summary>
        /// 推送消息到应用下的全体客户端(个推通知富媒体模板)
        /// </summary>
        /// <param name="notyTitle">通知标题（1~40个字符）</param>
        /// <param name="notyContent">通知简要描述（1~150个字符）</param>
        /// <param name="notyIcon">自定义通知的图标，包含后缀名</param>
        /// <param name="logoUrl">自定义通知的图标URL地址</param>
        /// <param name="popTitle">通知弹窗标题（默认为通知标题，1~15个字符）</param>
        /// <param name="popContent">通知弹窗内容（1~20个字符）</param>
        /// <param name="popImage">通知弹窗图片
        /// 支持图片类型为JPG/JPEG或PNG
        /// 通知弹窗图片高度限制：96dp
        /// 图片较小，可能会被拉伸变形
        /// 示例：http://XXX/popImage.jpg</param>
        /// <param name="popButton1">左侧按钮文本（1~10个字符）</param>
        /// <param name="popButton2">右侧按钮文本（1~10个字符）</param>
        /// <param name="loadTitle">加载页面显示标题（1~40个字符）</param>
        /// <param name="loadIcon">加载页面显示图标，包含后缀名（Push_1.SDK后支持）</param>
        /// <param name="loadUrl">点击通知后打开的网页地址</param>
        /// <returns></returns>
        string PushMessageToAppByNotyPopLoadTemplate(string notyTitle, string notyContent, string notyIcon, string logoUrl, string popTitle, string popContent, string popImage, string popButton1, string popButton2, string loadTitle, string loadIcon, string loadUrl);
        #endregion

        #region 获取终端状态
        /// <summary>
        /// 获取终端状态
        /// </summary>
        /// <param name="CLIENTID"></param>
        /// <returns></returns>
        string getUserStatus(string CLIENTID);
        #endregion

        #region
        /// <summary>
        /// 推送模板·通知弹框下载模板demo
        /// </summary>
        /// <param name="notyTitle">通知标题（1~40个字符）</param>
        /// <param name="notyContent">通知简要描述（1~150个字符）</param>
        /// <param name="notyIcon">自定义通知的图标，包含后缀名</param>
        /// <param name="logoUrl">自定义通知的图标URL地址</param>
        /// <param name="popTitle">通知弹窗标题（默认为通知标题，1~15个字符）</param>
        /// <param name="popContent">通知弹窗内容（1~20个字符）</param>
        /// <param name="popImage">通知弹窗图片
        /// 支持图片类型为JPG/JPEG或PNG
        /// 通知弹窗图片高度限制：96dp
        /// 图片较小，可能会被拉伸变形
        /// 示例：http://XXX/popImage.jpg</param>
        /// <param name="popButton1">左侧按钮文本（1~10个字符）</param>
        /// <param name="popButton2">右侧按钮文本（1~10个字符）</param>
        /// <param name="loadTitle">加载页面显示标题（1~40个字符）</param>
        /// <param name="loadIcon">加载页面显示图标，包含后缀名（Push_1.SDK后支持）</param>
        /// <param name="loadUrl">点击通知后打开的网页地址</param>
        /// <returns></returns>
        NotyPopLoadTemplate NotyPopLoadTemplateDemo(string notyTitle, string notyContent, string notyIcon, string logoUrl, string popTitle, string popContent, string popImage, string popButton1, string popButton2, string loadTitle, string loadIcon, string loadUrl);
        /// <summary>
        /// 推送模板·通知栏打开网页模板demo
        /// </summary>
        /// <param name="title">通知栏标题</param>
        /// <param name="text">通知栏内容</param>
        /// <param name="logo">通知的图标名称，包含后缀名（需要在客户端开发时嵌入）</param>
        /// <param name="logoUrl">通知图标URL地址</param>
        /// <param name="url">点击通知后打开的网页地址</param>
        /// <returns></returns>
        LinkTemplate LinkTemplateDemo(string title, string text, string logo, string logoUrl, string url);
        /// <summary>
        /// 推送模板·通知推送透传信息模板demo
        /// </summary>
        /// <param name="title">通知栏标题</param>
        /// <param name="text">通知栏内容</param>
        /// <param name="logo">通知的图标名称，包含后缀名（需要在客户端开发时嵌入）</param>
        /// <param name="logoUrl">通知图标URL地址</param>
        /// <param name="transContent"></param>
        /// <param name="beginTM"></param>
        /// <param name="endTM"></param>
        /// <returns></returns>
        NotificationTemplate NotificationTemplateDemo(string title, string text, string logo, string logoUrl, string transContent, string beginTM, string endTM);
        /// <summary>
        /// 推送模板·通知推送默认透传信息模板demo
        /// </summary>
        /// <param name="transContent"></param>
        /// <param name="beginTM"></param>
        /// <param name="endTM"></param>
        /// <param name="actionLocKey">查看按钮显示的语言或本地化按钮显示的语言(多语言的情况下填写key)</param>
        /// <param name="badge">显示在应用icon上推送数，取值范围为0～9999</param>
        /// <param name="messageTip">消息框提示语</param>
        /// <param name="sound"></param>
        /// <param name="payload">推送消息自定义参数</param>
        /// <param name="locKey"></param>
        /// <param name="locArgs"></param>
        /// <param name="launchImage"></param>
        /// <returns></returns>
        TransmissionTemplate TransmissionTemplateDemo(string transContent, string beginTM, string endTM, string actionLocKey, int badge, string message, string sound, string payload, string locKey, string locArgs, string launchImage);
        #endregion
    }
}
