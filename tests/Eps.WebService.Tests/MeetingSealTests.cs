/*
 * Exercises the QuanShi meeting status callback and the AZT seal sync of EpsWebService against
 * seeded rows in the 4000xx id range. Meeting resets one meeting, its room and the room's
 * recordings at the start of each meeting test; Status calls the callback and MeetingStatus reads
 * back the resulting meeting_status. InsertsFail wraps an action in a temporary trigger that makes
 * matching inserts raise an error, so the tests can check that a failed write leaves the earlier
 * data in place. The seal tests seed a sync-time row, source seals through the AZTConnstr
 * connection and local seals, then check the written rows and how last_sync_time moves.
 */
using System;
using System.Configuration;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Eps.WebService.Tests
{
    /// <summary>
    /// J26 QuanShi meeting status, J27 AZT seal sync. Ids 4000xx, keys T4. The recordings of "end" and the seals are
    /// written after Oracle's "DELETE t a WHERE" of the same key, so a second write replaces the first.
    /// </summary>
    public class MeetingSealTests : TestBase
    {
        static JObject Status(string action, string conferenceId)
        {
            // Always reports against meeting 400001 with the same third argument; only the action
            // and the conference id vary, and an unknown conference id answers code 1.
            return JObject.Parse(new EpsWebService().QuanShiMeetingStatus(action, conferenceId, "T4temp", 400001));
        }

        static object MeetingStatus()
        {
            return Scalar("select meeting_status from buz_meeting where meeting_id=400001");
        }

        static void Meeting()
        {
            // The whole test id range is deleted in all three tables first, so every meeting test
            // starts from one meeting with status 0, bound to room 400001, with no recordings.
            Exec("delete from buz_meeting where meeting_id between 400000 and 400099");
            Exec("delete from base_metting_room where metting_room_id between 400000 and 400099");
            Exec("delete from buz_meeting_video_list where meeting_room_id between 400000 and 400099");
            Exec("insert into buz_meeting (meeting_id, conference_id, meeting_status, metting_room_id, start_time) values (400001, 'T4conf1', 0, 400001, sysdate)");
            Exec("insert into base_metting_room (metting_room_id, user_email) values (400001, 'T4room@eps.local')");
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
        public void J26_EndStoresTheRoomsRecordingsOnce_OtherActionsAndUnknownMeetingsWriteNothing()
        {
            Meeting();
            // join answers code 0 but leaves meeting_status at 0.
            Assert.Equal(0, (int)Status("join", "T4conf1")["code"]);
            Assert.Equal(0, Convert.ToInt32(MeetingStatus()));
            // "end" and "recordComplete" store QuanShi's recordings of the room's mail, each replacing the stored ones
            Assert.Equal(0, (int)Status("end", "T4conf1")["code"]);
            Assert.Equal(0, (int)Status("recordComplete", "T4conf1")["code"]);
            // After end the status is 2, and a count of 1 shows that the second store replaced the
            // first instead of adding to it.
            Assert.Equal(2, Convert.ToInt32(MeetingStatus()));
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from buz_meeting_video_list where meeting_room_id=400001 and record_url like '%/QuanShi/Record/%.mp4'")));
            JObject unknown = Status("start", "T4none");
            // An unknown conference id answers code 1 with the message below; an empty action on a
            // known meeting also answers 1.
            Assert.Equal(1, (int)unknown["code"]);
            Assert.Equal(" 未找到相关会议", (string)unknown["msg"]);
            Assert.Equal(1, (int)Status("", "T4conf1")["code"]);
        }

        /// <summary>Runs act while inserts into table fail where cond holds, as a database error fails them.</summary>
        static void InsertsFail(string table, string cond, Action act)
        {
            // The trigger raises SQLSTATE 45000 for each row whose new values meet cond, so only
            // the targeted inserts fail and all others still go through.
            Exec("create or replace trigger t4_insert_fails before insert on " + table + " for each row begin if " + cond + " then signal sqlstate '45000'; end if; end");
            // The trigger is dropped even when act throws or an assertion inside it fails, since a
            // leftover trigger would keep failing later inserts into the table.
            try { act(); } finally { Exec("drop trigger t4_insert_fails"); }
        }

        [Fact]
        public void J26_EndWhoseRecordingsCannotBeStoredKeepsTheStoredOnes()
        {
            Meeting();
            // The first end stores recordings, so the second end has stored ones to keep.
            Status("end", "T4conf1");
            // The second end cannot insert and answers code 1; the count of 1 afterwards shows the
            // earlier recordings survived the failed replacement.
            InsertsFail("buz_meeting_video_list", "new.meeting_room_id = 400001", () => Assert.Equal(1, (int)Status("end", "T4conf1")["code"]));
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from buz_meeting_video_list where meeting_room_id=400001")));
        }

        [Fact]
        public void J27_SealSyncWritesSealsInProduction_RemovesTheOthers_StepsTheSyncTimeByWholeDays()
        {
            // Formatting and parsing back drops the fractional seconds, so the value compares
            // equal to what is read from the database; two days and an hour back leaves exactly
            // two whole days to step.
            DateTime last = DateTime.Parse(DateTime.Now.AddDays(-2).AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"));
            DateTime start = DateTime.Now.AddSeconds(-1);
            // The seals are made an hour ago, after the last sync time, so they fall inside the
            // synced span.
            string azt = ConfigurationManager.AppSettings["AZTConnstr"], made = DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss");
            Exec("delete from buz_sync_time where table_name='BUZ_SEAL'");
            Exec("insert into buz_sync_time (sync_time_id, table_name, last_sync_time) values (400001, 'BUZ_SEAL', '" + last.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            Exec("delete from tbl_seal where id between 400000 and 400099", azt);
            // Seal 400001 has seal_state 1 and seal 400002 has seal_state 2; the assertions expect
            // only the first in buz_seal afterwards, and the local row already kept for 400002 to
            // be gone.
            Exec("insert into tbl_seal (id, seal_code, associater_name, associater_id_number, seal_type, seal_state, seal_make_time) values (400001, 'T4seal1', 'T4刻章', 'T4make', 1, 1, '" + made + "')", azt);
            Exec("insert into tbl_seal (id, seal_code, associater_name, associater_id_number, seal_type, seal_state, seal_make_time) values (400002, 'T4seal2', 'T4刻章', 'T4make', 1, 2, '" + made + "')", azt);
            Exec("delete from buz_seal where azt_id in ('400001', '400002')");
            Exec("insert into buz_seal (seal_id, azt_id, seal_code) values (400002, '400002', 'T4seal2')");

            // each of the three days reads both seals again: the seal in production is replaced, not added
            Assert.Equal("200", (string)JObject.Parse(new EpsWebService().SyncAZTSealCode())["code"]);
            // listagg joins every matching row into one string, so a single entry proves 400002
            // was removed and 400001 was written once with its code, maker id and maker name.
            Assert.Equal("400001 T4seal1 T4make T4刻章", Convert.ToString(Scalar("select listagg(azt_id || ' ' || seal_code || ' ' || make_code || ' ' || make_name, ',') within group (order by azt_id) from buz_seal where azt_id in ('400001', '400002')")));
            // last_sync_time moves by exactly two days: the whole days between it and now, without
            // the remaining hour.
            Assert.Equal(last.AddDays(2), Convert.ToDateTime(Scalar("select last_sync_time from buz_sync_time where table_name='BUZ_SEAL'")));
            // Service records live in a per-year table named with the year of start, in the
            // statistics database; at least one must be written since start.
            Assert.True(Convert.ToInt32(Scalar("select count(*) from buz_service_sync_record_" + start.Year + " where method_name='SyncAZTSealCode' and create_date>='"
                + start.ToString("yyyy-MM-dd HH:mm:ss") + "'", OraHelper.StatConnString)) > 0);
        }

        [Fact]
        public void J27_SealSyncThatCannotWriteKeepsTheStoredSeal_FailsAndKeepsTheSyncTime()
        {
            // One day and an hour back, so a successful run would step the sync time by one day.
            DateTime last = DateTime.Parse(DateTime.Now.AddDays(-1).AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"));
            string azt = ConfigurationManager.AppSettings["AZTConnstr"];
            Exec("delete from buz_sync_time where table_name='BUZ_SEAL'");
            Exec("insert into buz_sync_time (sync_time_id, table_name, last_sync_time) values (400001, 'BUZ_SEAL', '" + last.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            Exec("delete from tbl_seal where id between 400000 and 400099", azt);
            Exec("insert into tbl_seal (id, seal_code, associater_name, associater_id_number, seal_type, seal_state, seal_make_time) values (400003, 'T4seal3', 'T4刻章', 'T4make', 1, 1, sysdate - interval '30' minute)", azt);
            Exec("delete from buz_seal where azt_id='400003'");
            Exec("insert into buz_seal (seal_id, azt_id, seal_code) values (400003, '400003', 'T4seal3')");

            // Only the insert of seal 400003 fails, and the sync is expected to throw rather than
            // return an answer.
            InsertsFail("buz_seal", "new.azt_id = '400003'", () => Assert.ThrowsAny<Exception>(() => new EpsWebService().SyncAZTSealCode()));
            // The stored seal is still there and last_sync_time is unchanged, so the failed write
            // neither lost the seal nor moved the sync time.
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from buz_seal where azt_id='400003'")));
            Assert.Equal(last, Convert.ToDateTime(Scalar("select last_sync_time from buz_sync_time where table_name='BUZ_SEAL'")));
        }
    }
}
