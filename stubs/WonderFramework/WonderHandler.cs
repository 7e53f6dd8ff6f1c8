// 替身：WonderHandler，开发商的 IHttpHandler 基类（WonderFramework，这里没有），按调用方 TestWebService.ashx.cs
// 编写。命名空间 System.Web，与本项目的同类 System.Web.UI.WonderUIPage 一致
namespace System.Web
{
    public abstract class WonderHandler : IHttpHandler
    {
        protected HttpRequest Request { get; private set; }
        protected HttpResponse Response { get; private set; }

        public virtual bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            Request = context.Request;
            Response = context.Response;
            OnLoad(context);
        }

        public abstract void OnLoad(HttpContext context);
    }
}
