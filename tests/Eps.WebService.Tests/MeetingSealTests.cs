using System;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>
    /// J26 QuanShi meeting status, J27 AZT seal sync. Ids 4000xx, keys T4. The recordings insert of "end" and the seal
    /// write both start with Oracle's "DELETE t a WHERE", which the stand-in cannot run; the paths before it are tested.
    /// </summary>
    public class MeetingSealTests : TestBase
    {
        static JObject Status(string action, string conferenceId)
        {
            return JObject.Parse(new EpsWebService().QuanShiMeetingStatus(action, conferenceId, "T4temp", 400001));
        }

        static object MeetingStatus()
        {
            return Scalar("select meeting_status from buz_meeting where meeting_id=400001");
        }

        static void Meeting()
        {
            Exec("delete from buz_meeting where meeting_id between 400000 and 400099");
            Exec("delete from base_metting_room where metting_room_id between 400000 and 400099");
            Exec("delete from buz_meeting_video_list where meeting_room_id between 400000 and 400099");
            Exec("insert into buz_meeting (meeting_id, conference_id, meeting_status, metting_room_id, start_time) values (400001, 'T4conf1', 0, 400001, sysdate)");
            Exec("insert into base_metting_room (metting_room_id, user_email) values (400001, '')");
        }

        [Fact]
        public void J26_StartMarksTheMeetingStarted()
        {
            Meeting();
            JObject r = Status("start", "T4conf1");
            Assert.Equal(0, (int)r["code"]);
            Assert.Equal("ok", (string)r["msg"]);
            Assert.Equal(1, Convert.ToInt32(MeetingStatus()));
        }

        [Fact]
        public void J26_OtherActionsUnknownMeetingsAndRefusedRecordingsWriteNothing()
        {
            Meeting();
            Assert.Equal(0, (int)Status("join", "T4conf1")["code"]);
            // "end" asks QuanShi for the room's recordings; it refuses a room without mail, so nothing is stored
            Assert.Equal(0, (int)Status("end", "T4conf1")["code"]);
            Assert.Equal(0, Convert.ToInt32(MeetingStatus()));
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from buz_meeting_video_list where meeting_room_id=400001")));
            JObject unknown = Status("start", "T4none");
            Assert.Equal(1, (int)unknown["code"]);
            Assert.Equal(" 未找到相关会议", (string)unknown["msg"]);
            Assert.Equal(1, (int)Status("", "T4conf1")["code"]);
        }

        [Fact]
        public void J27_SealSyncStepsTheSyncTimeByWholeDaysUpToNow()
        {
            DateTime last = DateTime.Parse(DateTime.Now.AddDays(-2).AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"));
            DateTime start = DateTime.Now.AddSeconds(-1);
            Exec("delete from buz_sync_time where table_name='BUZ_SEAL'");
            Exec("insert into buz_sync_time (sync_time_id, table_name, last_sync_time) values (400001, 'BUZ_SEAL', '" + last.ToString("yyyy-MM-dd HH:mm:ss") + "')");

            Assert.Equal("200", (string)JObject.Parse(new EpsWebService().SyncAZTSealCode())["code"]);
            Assert.Equal(last.AddDays(2), Convert.ToDateTime(Scalar("select last_sync_time from buz_sync_time where table_name='BUZ_SEAL'")));
            Assert.True(Convert.ToInt32(Scalar("select count(*) from buz_service_sync_record_" + start.Year + " where method_name='SyncAZTSealCode' and create_date>='"
                + start.ToString("yyyy-MM-dd HH:mm:ss") + "'", OraHelper.StatConnString)) > 0);
        }
    }
}
