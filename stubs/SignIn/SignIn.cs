// Stand-in for the EPS sign-in (the framework's login of the EPS web site, not in this tree): a plain form that signs in
// an employee with forms authentication, the employee id travelling in the ticket (read by SecurityUtils.GetEmployeeId).
// It checks no password: it only lets the project's pages that require a signed-in user (WonderUIPage) run here.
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
