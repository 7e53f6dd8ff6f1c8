// 替身：节假日接口 http://timor.tech/api/holiday/info/{yyyy-MM-dd}（appSetting HolidayApiUrl），
// 由 EPSStatService.AddWorkDay（WriteWorkDayData）对全年每天各调用一次：按路径中的日期返回
// {code, type:{type, name, week}, holiday}，type 0 工作日、1 周末、2 法定节假日（即下面日期固定的法定假日；
// 农历节日每年不同，不在此列）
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
