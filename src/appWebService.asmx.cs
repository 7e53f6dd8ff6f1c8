/*
 * Exposes ASMX web methods that return hand-built XML strings describing users, workflow item
 * lists and pending counts. Every web method first calls AutherUser to check a time-stamped MD5
 * signature, then queries the shared static appDao, and wraps the data in a <root> envelope whose
 * <result> is 1 on success. Failures never surface as SOAP faults: a bad signature, a missing user
 * or any exception caught in the method becomes an ErrorAuth envelope carrying a zero or negative
 * code and a message.
 */
using Eps.WebService.Dao;
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Security;
using System.Text;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.Services;

namespace Eps.WebService
{
    /// <summary>
    /// APPWebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class APPWebService : System.Web.Services.WebService
    {
        /// <summary>
        /// Created once per application domain through DaoFactory under the key APPDao, so all
        /// concurrent requests go through this one instance.
        /// </summary>
        private static IAPPDao appDao = DaoFactory.GetDao<IAPPDao>("APPDao");

        /// <summary>
        /// Codes written into &lt;result&gt; by ErrorAuth; success envelopes write 1 instead, so
        /// callers can tell success from each failure kind by that element alone.
        /// </summary>
        private enum ErrorEnum
        {
            SYSError = 0,
            AutherError = -1,
            LoginError = -2,
        }

        [WebMethod]
        public String AuthenticationOfUser(string servicecode, string time, string username, string password, string sign)
        {
            try
            {
                // The signature is checked before any database access, so a request that fails it
                // never reaches appDao.
                bool authorized = AutherUser(servicecode, time, sign);
                if (!authorized)
                {
                    return this.ErrorAuth((int)ErrorEnum.AutherError);
                }

                // A null from the DAO means no matching user and produces code -2 rather than an
                // exception.
                var user = appDao.GetUser(username, password);
                if (user == null)
                {
                    return this.ErrorAuth((int)ErrorEnum.LoginError, "用户名或密码错误");
                }
                return GetUserXml(user);

            }
            catch (Exception ex)
            {
                // Exceptions from the DAO or from building the XML become code 0, with the
                // exception message escaped into <errmsg>.
                return this.ErrorAuth((int)ErrorEnum.SYSError, ex.Message);
            }
        }
        [WebMethod]
        public String GetUserInfoByUserId(string servicecode, string time, int userId, string sign)
        {
            try
            {
                bool authorized = AutherUser(servicecode, time, sign);
                if (!authorized)
                {
                    return this.ErrorAuth((int)ErrorEnum.AutherError);
                }

                var user = appDao.GetUser(userId);
                if (user == null)
                {
                    return this.ErrorAuth((int)ErrorEnum.LoginError, "用户信息不存在");
                }
                return GetUserXml(user);
            }
            catch (Exception ex)
            {
                return this.ErrorAuth((int)ErrorEnum.SYSError, ex.Message);
            }
        }

        /// <summary>
        /// Builds the single-user success envelope with &lt;total&gt; fixed at 1; numeric ids are
        /// appended as they are, while every string field goes through SecurityElement.Escape so
        /// characters such as &lt; and &amp; cannot break the XML.
        /// </summary>
        private String GetUserXml(APPUser userObj)
        {
            StringBuilder result = new StringBuilder();
            result.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            result.Append("<root>");
            result.Append("<result>1</result>");
            result.Append("<errmsg></errmsg>");
            result.Append("<total>1</total>");
            result.Append("<item>");
            result.Append("<emplid>"); 
            result.Append(userObj.EmployeeId);
            result.Append("</emplid>");
            result.Append("<userid>");
            result.Append(userObj.UserId);
            result.Append("</userid>");
            result.Append("<username>");
            result.Append(SecurityElement.Escape(userObj.UserName));
            result.Append("</username>");
            result.Append("<truename>");
            result.Append(SecurityElement.Escape(userObj.EmployeeName));
            result.Append("</truename>");
            result.Append("<emplemail>");
            result.Append(SecurityElement.Escape(userObj.EmployeeEmail));
            result.Append("</emplemail>");
            result.Append("<emplsex>");
            result.Append(SecurityElement.Escape(userObj.EmployeeGender));
            result.Append("</emplsex>");
            result.Append("<bors>");
            result.Append(SecurityElement.Escape(userObj.EmployeeType));
            result.Append("</bors>");
            result.Append("<companyname>");
            result.Append(SecurityElement.Escape(userObj.CompanyName));
            result.Append("</companyname>");
            result.Append("<companyid>");
            result.Append(userObj.CompanyId);
            result.Append("</companyid>");
            result.Append("<companycode>");
            result.Append(SecurityElement.Escape(userObj.CompanyCode));
            result.Append("</companycode>");
            result.Append("</item>");
            result.Append("</root>");
            return result.ToString();
        }
        [WebMethod]
        public String GetProjectListByUser(string servicecode, string time, int emplid, string protime, int rows, string loadtype, string protype, string sign, string title)
        {
            try
            {
                bool authorized = AutherUser(servicecode, time, sign);
                if (!authorized)
                {
                    return this.ErrorAuth((int)ErrorEnum.AutherError);
                }

                // Only this list query receives protime, rows and loadtype; the two counts below
                // are filtered by employee and title alone.
                var list = appDao.GetWorkFlow(emplid, protime, rows, loadtype, protype, title);

                // Both counts are fetched on every call, for type 0 and type 1, so the response
                // reports both totals whatever protype asks for.
                var dstotal = appDao.GetWorkFlowCount(emplid, "0",title);
                var ystotal = appDao.GetWorkFlowCount(emplid, "1", title);

                StringBuilder sb = new StringBuilder();
                sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                sb.Append("<root>");
                sb.Append("<result>1</result>");
                sb.Append("<errmsg></errmsg>");
                // Picks the count matching the requested list type: protype "0" uses dstotal, and
                // any other value, including null, uses ystotal.
                sb.Append("<total>" +( protype == "0" ? dstotal : ystotal ).ToString() + "</total>");
                sb.Append("<dsumnum>" + dstotal.ToString() + "</dsumnum>");
                sb.Append("<ysumnum>" + ystotal.ToString() + "</ysumnum>");
                sb.Append("<items>");
                // A null table still yields an empty <items></items> element, so the envelope
                // keeps the same shape.
                if (list != null)
                {
                    foreach (DataRow row in list.Rows)
                    {
                        sb.Append("<item>");
                        // Each column becomes an element named after the lowercased column name;
                        // for example a column EmplName holding A&B emits
                        // <emplname>A&amp;B</emplname>. Only values are escaped, so element names
                        // come straight from the query's column names.
                        foreach (DataColumn column in row.Table.Columns)
                        {
                            var columnName = column.ColumnName;
                            var columnValue = row[columnName];
                            sb.Append("<" + columnName.ToLower() + ">");
                            sb.Append(SecurityElement.Escape(columnValue.ToString()));
                            sb.Append("</" + columnName.ToLower() + ">");
                        }
                        sb.Append("</item>");
                    }
                }
                sb.Append("</items>");
                sb.Append("</root>");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                return this.ErrorAuth((int)ErrorEnum.SYSError, ex.Message);
            }
        }

        [WebMethod]
        public String GetProjectsListNum(string servicecode, string time, int userid, int empid, string sign)
        {
            try
            {
                bool authorized = AutherUser(servicecode, time, sign);
                if (!authorized)
                {
                    return this.ErrorAuth((int)ErrorEnum.AutherError);
                }

                StringBuilder sb = new StringBuilder();
                sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                sb.Append("<root>");
                sb.Append("<result>1</result>");
                sb.Append("<errmsg></errmsg>");
                // <total> stays empty here; the count is carried in <dsprodnum>, computed for type
                // 0 with an empty title filter, and <myprodnum> is written as 0 on every call.
                sb.Append("<total></total>");
                sb.Append("<dsprodnum>" + appDao.GetWorkFlowCount(empid, "0","").ToString() + "</dsprodnum>");
                sb.Append("<myprodnum>0</myprodnum>");
                sb.Append("</root>");

                return sb.ToString();


            }
            catch (Exception ex)
            {
                return this.ErrorAuth((int)ErrorEnum.SYSError, ex.Message);
            }
        }


        [WebMethod]
        public String GetBJProjectsListNum(string servicecode, string time, int userid, int supplierid, string sign)
        {
            try
            {
                bool authorized = AutherUser(servicecode, time, sign);
                if (!authorized)
                {
                    return this.ErrorAuth((int)ErrorEnum.AutherError);
                }

                StringBuilder sb = new StringBuilder();
                sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                sb.Append("<root>");
                sb.Append("<result>1</result>");
                sb.Append("<errmsg></errmsg>");
                sb.Append("<total></total>");
                // The supplier tip count from the DAO is the only data value in this envelope.
                sb.Append("<dingjnum>" + appDao.GetSupplierBJTip(supplierid).ToString() + "</dingjnum>");
                sb.Append("</root>");

                return sb.ToString();


            }
            catch (Exception ex)
            {
                return this.ErrorAuth((int)ErrorEnum.SYSError, ex.Message);
            }
        }

        /// <summary>
        /// Accepts a request only if time lies within 15 minutes of the server clock and sign
        /// equals the lowercase MD5 of servicecode + the configured AppServicesPwd + time; any
        /// exception inside yields false.
        /// </summary>
        private bool AutherUser(string servicecode, string time, string sign)
        {
            string password = ConfigurationManager.AppSettings.Get("AppServicesPwd");

            /*
             验证servicecode和service的password，是否匹配
             */
            bool flag = false;

            try
            {
                DateTime date = DateTime.MinValue;
                // Expects time as a 14-digit yyyyMMddHHmmss string, sliced at widths 4,2,2,2,2,2
                // into yyyy-MM-dd HH:mm:ss; a shorter or null string throws, and the catch below
                // leaves flag false.
                string temTime = time.Substring(0, 4) + "-" + time.Substring(4, 2) + "-" + time.Substring(6, 2) + " " + time.Substring(8, 2) + ":" + time.Substring(10, 2) + ":" + time.Substring(12, 2);
                // If parsing fails, date stays DateTime.MinValue, the difference from now is
                // enormous, and the window check rejects the request.
                DateTime.TryParse(temTime, out date);
                DateTime nowTime = DateTime.Now;
                // The window is symmetric and measured against server local time: a stamp 16
                // minutes old gives 16 > 15 and is rejected, while one 14 minutes ahead gives -14
                // and passes.
                if ((nowTime - date).TotalMinutes > 15 || (nowTime - date).TotalMinutes < -15)
                {
                    return flag;
                }

                // The raw time string, not the parsed value, is hashed, so the client must sign
                // exactly the digits it sends.
                string tem = servicecode + password + time;
                string signStr = ToMd5Lower(tem);
                // String equality is ordinal and case-sensitive, so a sign sent as uppercase hex
                // fails.
                if (signStr == sign)
                {
                    flag = true;
                }
            }
            catch (Exception)
            {

            }

            return flag;
        }

        /// <summary>
        /// Builds the failure envelope; an empty tip falls back to the fixed default message, while
        /// a supplied tip is escaped because it may carry exception text.
        /// </summary>
        private String ErrorAuth(int code, string tip = "")
        {
            StringBuilder result = new StringBuilder();
            result.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            result.Append("<root>");
            result.Append("<result>" + code.ToString() + "</result>");
            result.Append("<errmsg>");
            if (tip != "")
            {
                result.Append(SecurityElement.Escape(tip));
            }
            else
            {
                result.Append("认证失败");
            }
            result.Append("</errmsg>");
            result.Append("</root>");

            return result.ToString();
        }


        /// <summary>
        /// Returns the MD5 digest as 32 lowercase hex characters, since
        /// HashPasswordForStoringInConfigFile yields uppercase hex; empty or null input returns an
        /// empty string without hashing.
        /// </summary>
        private static string ToMd5Lower(string str)
        {
            if (str == "" || str == null)
            {
                return "";
            }
            string cl = str;
            string pwd = "";
            pwd = FormsAuthentication.HashPasswordForStoringInConfigFile(cl, "MD5");
            pwd = pwd.ToLower();
            return pwd;
        }
    }
}
