// Stand-in for the holiday calendar API http://timor.tech/api/holiday/info/{yyyy-MM-dd} (appSetting HolidayApiUrl), called
// by EPSStatService.AddWorkDay (WriteWorkDayData) for every day of the year: answers {code, type:{type, name, week}, holiday}
// for the date in the path, type 0 workday, 1 weekend, 2 public holiday (the fixed-date statutory holidays below; the
// lunar-calendar ones change every year and are not in this list).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using Newtonsoft.Json;

namespace Stubs.Api
{
    public class HolidayInfo : IHttpHandler
    {
        private static readonly Dictionary<string, string> Holidays = new Dictionary<string, string>
        {
            { "01-01", "元旦" }, { "05-01", "劳动节" }, { "05-02", "劳动节" }, { "10-01", "国庆节" }, { "10-02", "国庆节" }, { "10-03", "国庆节" }
        };

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string date = context.Request.Path.Substring(context.Request.Path.LastIndexOf('/') + 1);
            object answer;
            if (!DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day))
            {
                answer = new { code = -1, msg = "日期格式应为yyyy-MM-dd：" + date };
            }
            else
            {
                bool holiday = Holidays.TryGetValue(day.ToString("MM-dd"), out string name);
                int week = day.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)day.DayOfWeek;
                answer = new
                {
                    code = 0,
                    type = new { type = holiday ? 2 : week > 5 ? 1 : 0, name = holiday ? name : "周" + "日一二三四五六"[(int)day.DayOfWeek], week },
                    holiday = holiday ? new { holiday = true, name, date } : null
                };
            }
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.Write(JsonConvert.SerializeObject(answer));
        }
    }
}
