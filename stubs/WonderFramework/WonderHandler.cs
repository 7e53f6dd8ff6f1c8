// Stand-in for WonderHandler, the maker's IHttpHandler base class (WonderFramework, not served here), written from its
// caller TestWebService.ashx.cs. Namespace System.Web, like the project's sibling System.Web.UI.WonderUIPage.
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
