// 替身：全视通（QuanShi）会议服务 GetMeetingMovie（BASE_SYSCONFIG QCTBindMeetingUrl + "/GetMeetingMovie"），
// 由 MeetingDao.UpdateQuanShiMeetingStatus（OraDao 和 SqlDao）以 JSON {token, customerId, email, dateTime} 提交：
// 校验 token = MD5("GetMeetingMovie" + PurchaseCustomerId + PurchaseInterfaceKey + ShopInterfaceToken + yyyyMMdd)，
// 按 ASMX JSON 方法的格式返回 {"d": MeetingResult{success, resultMessage: 该会议室当天会议的录像}}
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.QuanShi
{
    public class GetMeetingMovie : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            var config = ConfigurationManager.AppSettings;
            JObject req = StandIn.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
            string email = StandIn.Text(req, "email"), date = StandIn.Text(req, "dateTime");
            string token = StandIn.Md5("GetMeetingMovie" + config["PurchaseCustomerId"] + config["PurchaseInterfaceKey"] + config["ShopInterfaceToken"] + DateTime.Now.ToString("yyyyMMdd"));
            object result;
            if (StandIn.Text(req, "token") != token || StandIn.Text(req, "customerId") != config["PurchaseCustomerId"])
            {
                result = new { success = false, resultMessage = "token校验失败" };
            }
            else if (email == "" || !DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
            {
                result = new { success = false, resultMessage = "email或dateTime无效" };
            }
            else
            {
                int conferenceId = StandIn.Id(email + "/" + date);
                string record = context.Request.Url.GetLeftPart(UriPartial.Authority) + context.Request.ApplicationPath + "/QuanShi/Record/" + conferenceId + ".mp4";
                // The real meeting service reports actual recordings; this stub always returns one
                // 09:00 to 10:00 recording, with an id derived from the email and date and a URL
                // inside this application.
                var movies = new[] { new { UserId = StandIn.Id(email), TempConferenceId = conferenceId * 10L + 1, realStartTime = date + " 09:00:00", RealEndTime = date + " 10:00:00", RecordUrl = record, RecordDownUrl = record + "?download=1", ConferenceId = conferenceId } };
                result = new { success = true, resultMessage = JsonConvert.SerializeObject(movies) };
            }
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.Write(JsonConvert.SerializeObject(new { d = JsonConvert.SerializeObject(result) }));
        }
    }
}
