// 替身：EPS 登录（EPS 网站框架的登录，不在本库中）：一个简单表单，用 Forms 身份验证登录员工，
// 员工ID 放在票据中（由 SecurityUtils.GetEmployeeId 读取）。
// 不校验密码：只为让本项目中需要登录的页面（WonderUIPage）能在这里运行
using System;
using System.Web;
using System.Web.Security;

namespace Stubs.SignIn
{
    public class SignInHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string user = context.Request.Form["user"], id = context.Request.Form["employeeId"];
            int employeeId;
            // Any non-empty name with a positive employee id signs in here; no password or
            // employee record is checked, unlike the EPS login.
            if (!string.IsNullOrEmpty(user) && int.TryParse(id, out employeeId) && employeeId > 0)
            {
                var ticket = new FormsAuthenticationTicket(1, user, DateTime.Now, DateTime.Now.AddHours(8), false, employeeId.ToString());
                context.Response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true });
                context.Response.Redirect(context.Request.QueryString["ReturnUrl"] ?? FormsAuthentication.DefaultUrl);
                return;
            }
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.Write("<html><body><form method=\"post\">用户名 <input name=\"user\"/> 员工ID <input name=\"employeeId\"/> <input type=\"submit\" value=\"登录\"/></form></body></html>");
        }
    }
}
