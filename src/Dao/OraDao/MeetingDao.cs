/*
 * Handles status callbacks for a meeting found by its conference id. A start action sets the
 * buz_meeting row to status 1. An end or recordComplete action first pulls the meeting's
 * recordings and then sets status 2. For that path it reads settings from Base_Sysconfig, signs a
 * request with GetKey, posts it as JSON to the configured URL, and rewrites Buz_Meeting_Video_List
 * rows in one batch transaction. Failures come back as the returned message string instead of
 * escaping as exceptions.
 */
using Eps.WebService.Helper;
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using WonderFramework.Common.Utility;
using Eps.Interface.Domain.QctDTO;
using System.Data.OracleClient;

namespace Eps.WebService.Dao.OraDao
{
    public class MeetingDao : IMeetingDao
    {

        public string UpdateQuanShiMeetingStatus(QSRequest request)
        {
            try
            {

                string cmdText = "select a.* from buz_meeting a where a.conference_id=:conferenceId";

                // A null conference id is bound as DBNull so the parameter still has a value, and
                // then no row matches.
                DataTable dt = OraHelper.ExecuteDataTable(cmdText, OraHelper.EPSConnString, new OracleParameter[] { new OracleParameter(":conferenceId", (object)request.conferenceId ?? DBNull.Value) });

                MeetingDTO meeting = new MeetingDTO();
                if (dt.Rows.Count > 0)
                {
                    // Only the first matching row is mapped, so any further rows sharing the
                    // conference id are ignored.
                    UtilityHelper.GetEntityObjectByDataRow(meeting, dt.Rows[0]);
                }

                // With no row mapped, the id keeps the fresh DTO's starting value, and 0 is
                // treated as not found, returning a fixed message.
                if (meeting.MeetingId == 0)
                {
                    return " 未找到相关会议";
                }

                //判断是否开始会议
                List<SysconfigDTO> sysconfiglist = new List<SysconfigDTO>();
                // Any action other than those listed falls to default and returns an empty string
                // without touching the database.
                switch (request.action)
                {
                    case "start":
                         cmdText = "update buz_meeting a set a.meeting_status=1 where a.meeting_id=" + meeting.MeetingId.ToString();
                        OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, cmdText);
                        break;
                    case "recordComplete":
                    // recordComplete and end share the same recording-fetch path.
                    case "end":
                        cmdText = "select s.* from Base_Sysconfig s ";
                        DataTable dt1 = OraHelper.ExecuteDataTable(cmdText, OraHelper.EPSConnString, null);
                        if (dt1.Rows.Count > 0)
                        {
                            dt1.ForEachIndex((r, i) =>
                            {
                                SysconfigDTO sysconfig = new SysconfigDTO();
                                UtilityHelper.GetEntityObjectByDataRow(sysconfig, r);
                                sysconfiglist.Add(sysconfig);
                            });
                        }
                        // All four settings are looked up by name in the full config table, so
                        // each must exist for this path to continue.
                        string token = sysconfiglist.Where(x => x.SysconfigName == "ShopInterfaceToken").FirstOrDefault().SysconfigValue ?? "";
                        string customid = sysconfiglist.Where(x => x.SysconfigName == "PurchaseCustomerId").FirstOrDefault().SysconfigValue ?? "";
                        string key = sysconfiglist.Where(x => x.SysconfigName == "PurchaseInterfaceKey").FirstOrDefault().SysconfigValue ?? "";
                        string url = sysconfiglist.Where(x => x.SysconfigName == "QCTBindMeetingUrl").FirstOrDefault().SysconfigValue ?? "";
                        cmdText = "select a.user_email  from Base_Metting_Room a where a.metting_room_id=" + meeting.MettingRoomId.ToString();
                        string email = OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, cmdText).ToString();

                        MeetingMovieRequest req = new MeetingMovieRequest();
                        // The token hashes "GetMeetingMovie" + customer id + interface key + shop
                        // token + today's yyyyMMdd, so the same inputs give a different token on
                        // another day.
                        req.token = GetKey("GetMeetingMovie", customid, key, token).ToUpper();
                        req.customerId = customid ;
                        // Only the date part of the start time is sent, so the remote side matches
                        // recordings by room email and day.
                        req.dateTime = meeting.StartTime.ToString("yyyy-MM-dd");
                        req.email = email;

                        string param = Formatter.ObjectToJson(req);
                        string result = "";
                        try
                        {
                            result = HttpWebRequestHelper.GetRequestByPost(url + "/GetMeetingMovie", param, false);
                        }
                        catch (Exception ex)
                        {
                            // A failed post returns its message before any database change,
                            // leaving the meeting status as it was.
                            return ex.Message;
                        }

                        // The response wraps its payload as a JSON string under "d", which is
                        // unwrapped here and then parsed again as a MeetingResult.
                        result = Formatter.JsonToObject<dynamic>(result)["d"].ToString();

                        MeetingResult mr = Formatter.JsonToObject<MeetingResult>(result);

                        // When the result is missing or unsuccessful, the video rows and status
                        // stay unchanged and an empty string is returned.
                        if (mr != null && mr.success)
                        {
                            // resultMessage is itself a JSON array of recordings.
                            List<MeetingVideoList> list = Formatter.JsonToObject < List<MeetingVideoList> >(mr.resultMessage);

                            List<string> cmdTextArr = new List<string>();
                            List<OracleParameter[]> oraclist = new List<OracleParameter[]>();
                            foreach (var item in list)
                            {
                                var delsql = "delete Buz_Meeting_Video_List a where a.temp_conference_id=:tempId";
                                // Deletes are inserted at the front and inserts appended, with
                                // parameters placed at the same positions. For items A and B this
                                // gives [delete B, delete A, insert A, insert B]. Every old row is
                                // cleared first, so a later item's delete cannot remove an earlier
                                // item's new insert.
                                cmdTextArr.Insert(0, delsql);
                                oraclist.Insert(0, new OracleParameter[] { new OracleParameter(":tempId", item.TempConferenceId.ToString()) });
                                // Each recording row gets its own newly generated attachment GUID.
                                string attach = SecurityUtils.GetGUID;
                                var addsql = @"insert into Buz_Meeting_Video_List (VIDEO_ID,USER_ID,TEMP_CONFERENCE_ID,MEETING_ROOM_ID,REAL_START_TIME,REAL_END_TIME,
                               RECORD_URL,RECORD_DOWN_URL,CREATE_DATE,CONFERENCE_ID,VIDEO_ATTACHMENT)
                               values (SQ_MEETING_VIDEO_LIST.NEXTVAL,:userId,:tempId,:roomId,:stimr,:etime,:url,:durl,:cdate,:conId,:atta)";

                                oraclist.Add(new OracleParameter[] {
                                    new OracleParameter(":userId", item.UserId),
                                    new OracleParameter(":tempId", item.TempConferenceId),
                                    new OracleParameter(":roomId", meeting.MettingRoomId),
                                    new OracleParameter(":stimr", item.realStartTime),
                                    new OracleParameter(":etime", item.RealEndTime),
                                    new OracleParameter(":url", item.RecordUrl),
                                    new OracleParameter(":durl", item.RecordDownUrl),
                                    new OracleParameter(":cdate", DateTime.Now),
                                    new OracleParameter(":conId", item.ConferenceId),
                                    new OracleParameter(":atta", attach) });
                                cmdTextArr.Add(addsql);
                            }
                            if (cmdTextArr.Count > 0)
                            {
                                // The batch is skipped when the remote list is empty.
                                OraHelper.ExecuteBatchSqlWithTran(OraHelper.EPSConnString, cmdTextArr, oraclist, true);
                            }

                            cmdTextArr.Clear();
                            oraclist.Clear();
                            // Status 2 is written after the batch call returns, and is written
                            // even when no recordings came back.
                            cmdText = "update buz_meeting a set a.meeting_status=2 where a.meeting_id="+ meeting.MeetingId.ToString();
                            OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, cmdText);
                        }

                        break;

                    default:
                        
                        break;
                }
                return "";

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Builds an MD5 signature by concatenating the function name, customer id, interface key,
        /// mall key and the current date, then uppercasing the hash.
        /// </summary>
        public static string GetKey(string functionName, string PurchaseCustomerId, string PurchaseInterfaceKey, string MallKey)
        {
            return UtilityHelper.ToMd5(functionName + PurchaseCustomerId + PurchaseInterfaceKey + MallKey + DateTime.Now.ToString("yyyyMMdd")).ToUpper();
        }


        /// <summary>
        /// Its properties form the JSON body posted to GetMeetingMovie.
        /// </summary>
        private class MeetingMovieRequest
        {
            public string token { get; set; }
            public string customerId { get; set; }
            public string email { get; set; }
            public string dateTime { get; set; }
        }
    }
}
