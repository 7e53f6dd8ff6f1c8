/*
 * Handles a meeting status callback: it finds the buz_meeting row by conference id, then either
 * sets the meeting to in progress (status 1) or, for "end" and "recordComplete", fetches the
 * meeting's recordings from a remote service and stores them. The fetch reads settings from
 * Base_Sysconfig and builds a day-stamped MD5 token with GetKey. It posts a MeetingMovieRequest as
 * JSON, replaces the stored video rows in one transaction, and sets status 2. Errors come back as
 * message text rather than as exceptions, and an empty string means success.
 */
using Eps.WebService.Helper;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System;
using Eps.Interface.Domain.QctDTO;
using System.Data;
using WonderFramework.Common.Utility;
using System.Security.Cryptography;

namespace Eps.WebService.Dao.SqlDao
{
    /// <summary>
    /// Has no fields; each call opens its own queries through SQLServerHelper with EPSConnString.
    /// </summary>
    public class MeetingDao:IMeetingDao
    {
        /// <summary>
        /// 更新全视通会议的的状态
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string UpdateQuanShiMeetingStatus(QSRequest request)
        {
            // Stays empty on success, so callers should treat any non-empty return as failure
            // text.
            string msg = "";
            try
            {
                string sql = "select a.* from buz_meeting a where a.conference_id=@conferenceId";
                // A null conferenceId is sent as DBNull, which matches no row under "=", so it
                // ends in the not-found message.
                DataTable mydt = SQLServerHelper.ExecuteDataTable(sql, SQLServerHelper.EPSConnString, new SqlParameter[] { new SqlParameter("@conferenceId", (object)request.conferenceId ?? DBNull.Value) });
                MeetingDTO meet = new MeetingDTO();
                // If several meetings share the conference id, only the first returned row is
                // mapped.
                if (mydt.Rows.Count > 0)
                {
                    UtilityHelper.GetEntityObjectByDataRow(meet, mydt.Rows[0]);
                }
                // MeetingId keeps its default 0 when no row was mapped, so 0 marks "not found".
                if (meet.MeetingId == 0)
                {
                    msg = " 未找到相关会议";
                }
                else
                {
                    // Only filled in the end/recordComplete branch, which is the only place it is
                    // read.
                    List<SysconfigDTO> configs = new List<SysconfigDTO>();
                    // Any other action reaches default, changes nothing and returns "".
                    switch (request.action)
                    {
                        case "start":
                            //将会议状态变为进行中
                            string sqlUpdateM1 = "update a set a.meeting_status=1 from buz_meeting a where a.meeting_id=" + meet.MeetingId;
                            // ExecuteScalar is used only to run the update; its result is ignored.
                            SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlUpdateM1);
                            break;
                        // Falls through into "end", so both actions fetch and store the
                        // recordings.
                        case "recordComplete"://当录制完成的时候，进行录像接口的调用
                        case "end":
                            //读取配置
                            string sqls = " select s.* from Base_Sysconfig s ";
                            // Loads every config row and maps each one into a SysconfigDTO so the
                            // lookups below can filter in memory.
                            DataTable configTables = SQLServerHelper.ExecuteDataTable(sqls, SQLServerHelper.EPSConnString);
                            if (configTables.Rows.Count > 0)
                            {
                                for (int i = 0; i < configTables.Rows.Count; i++)
                                {
                                    SysconfigDTO conf = new SysconfigDTO();
                                    UtilityHelper.GetEntityObjectByDataRow(conf, configTables.Rows[i]);
                                    configs.Add(conf);
                                }
                            }
                            //录像接口调用
                            string key = configs.Where(x => x.SysconfigName == "ShopInterfaceToken").FirstOrDefault()?.SysconfigValue ?? "";
                            // Each lookup takes the first row with that name, or "" if none
                            // exists, so a missing setting yields an empty token part or an empty
                            // base URL instead of an error.
                            string chainCustomerId = configs.Where(x => x.SysconfigName == "PurchaseCustomerId").FirstOrDefault()?.SysconfigValue ?? "";
                            string PurchaseInterfaceKey = configs.Where(x => x.SysconfigName == "PurchaseInterfaceKey").FirstOrDefault()?.SysconfigValue ?? "";
                            string meetingUrl = configs.Where(x => x.SysconfigName == "QCTBindMeetingUrl").FirstOrDefault()?.SysconfigValue ?? "";
                            //查询关联的email
                            string sqlr = "select a.user_email  from Base_Metting_Room a where a.metting_room_id=" + meet.MettingRoomId;
                            // Convert.ToString turns a missing row (null) or DBNull into "", so an
                            // unknown room sends an empty email.
                            string email = Convert.ToString(SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlr));
                            MeetingMovieRequest movieRequest = new MeetingMovieRequest();
                            // The token depends on today's server date (see GetKey), so it only
                            // holds for the day it is made.
                            movieRequest.token = GetKey("GetMeetingMovie", chainCustomerId, PurchaseInterfaceKey, key).ToUpper();
                            movieRequest.customerId = chainCustomerId;
                            // Only the calendar day of the meeting start is sent, together with
                            // the room's email, to select the recordings.
                            movieRequest.dateTime = meet.StartTime.ToString("yyyy-MM-dd");
                            movieRequest.email = email;
                            //1、调用视频接口
                            string requestJson = Formatter.ObjectToJson(movieRequest);
                            string resultStr = "";
                            try
                            {
                                // A failed post returns its message at once, so the videos and
                                // status are left unchanged.
                                resultStr = HttpWebRequestHelper.GetRequestByPost(meetingUrl + "/GetMeetingMovie", requestJson, false);
                            }
                            catch (Exception ex)
                            {
                                msg= ex.Message;
                                return msg;
                            }
                            // The response wraps its payload as a string in property "d", which is
                            // then parsed a second time as MeetingResult.
                            resultStr = Formatter.JsonToObject<dynamic>(resultStr)["d"].ToString();
                            MeetingResult rt = Formatter.JsonToObject<MeetingResult>(resultStr);
                            //2、将信息入库
                            if (rt != null && rt.success)
                            {
                                // resultMessage is itself JSON text holding the list of videos.
                                List<MeetingVideoList> movies = Formatter.JsonToObject<List<MeetingVideoList>>(rt.resultMessage);
                                List<string> insertSqls = new List<string>();
                                List<SqlParameter[]> valueList = new List<SqlParameter[]>();
                                foreach (var item in movies)
                                {
                                    //1、删除之前的信息，确保实时性，不出现重复
                                    string delsql = "delete a from Buz_Meeting_Video_List a where a.temp_conference_id=@tempId";
                                    // Inserting each delete at index 0 makes every delete run
                                    // before any insert in the batch. The same index is used for
                                    // its parameters, so statement i in insertSqls always pairs
                                    // with parameter array i in valueList.
                                    insertSqls.Insert(0, delsql);//与录入在同一事务中，且先于全部录入执行
                                    valueList.Insert(0, new SqlParameter[] { new SqlParameter("@tempId", item.TempConferenceId) });
                                    // A fresh GUID is stored in VIDEO_ATTACHMENT for each video
                                    // row.
                                    string realName = SecurityUtils.GetGUID;
                                    //2、录入新数据
                                    string URLInsertString = "insert into Buz_Meeting_Video_List (VIDEO_ID,USER_ID,TEMP_CONFERENCE_ID,MEETING_ROOM_ID,REAL_START_TIME,REAL_END_TIME,\r\n                               RECORD_URL,RECORD_DOWN_URL,CREATE_DATE,CONFERENCE_ID,VIDEO_ATTACHMENT)\r\n                               values (next value for SQ_MEETING_VIDEO_LIST,@userId,@tempId,@roomId,@stimr,@etime,@url,@durl,@cdate,@conId,@atta)";
                                    // VIDEO_ID is left out of the parameters because the insert
                                    // takes it from sequence SQ_MEETING_VIDEO_LIST.
                                    valueList.Add(new System.Data.SqlClient.SqlParameter[] {
                                new SqlParameter("@userId",item.UserId),new SqlParameter("@tempId",item.TempConferenceId),new SqlParameter("@roomId",meet.MettingRoomId),new SqlParameter("@stimr",item.realStartTime),
                                new SqlParameter("@etime",item.RealEndTime),new SqlParameter("@url",item.RecordUrl),new SqlParameter("@durl",item.RecordDownUrl),new SqlParameter("@cdate",DateTime.Now),
                                new SqlParameter("@conId",item.ConferenceId),new SqlParameter("@atta",realName)
                            });
                                    insertSqls.Add(URLInsertString);
                                }
                                // With an empty video list no batch runs, but the status below is
                                // still set to 2.
                                if (insertSqls.Count > 0)
                                {
                                    // Deletes and inserts commit or fail together in one
                                    // transaction.
                                    SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.EPSConnString, insertSqls, valueList);
                                }
                                //3、更新会议状态
                                insertSqls.Clear();
                                valueList.Clear();
                                // Status 2 is set only when the service reports success; otherwise
                                // the meeting keeps its status and "" is still returned.
                                string sqlUpdateM2 = "update a set a.meeting_status=2 from buz_meeting a where a.meeting_id=" + meet.MeetingId;
                                SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlUpdateM2);
                            }
                            break;
                        default:
                            break;
                    }
                    msg = "";
                }
                
            }
            catch (Exception ex)
            {

                // Errors from the queries, the JSON parsing or the batch end up here and are
                // returned as text.
                msg = ex.Message;
            }
            return msg;
        }
        /// <summary>
        /// 生成token
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="PurchaseCustomerId"></param>
        /// <param name="PurchaseInterfaceKey"></param>
        /// <param name="MallKey"></param>
        /// <returns></returns>
        public static string GetKey(string functionName, string PurchaseCustomerId, string PurchaseInterfaceKey, string MallKey)
        {
            // Builds an MD5 over functionName, customer id, interface key, mall key and the
            // eight-digit local date, then upper-cases it. For example, "GetMeetingMovie", "C1",
            // "P", "M" hash the string "GetMeetingMovieC1PM" followed by the day's yyyyMMdd. The
            // result changes at local midnight.
            return UtilityHelper.ToMd5((functionName + PurchaseCustomerId + PurchaseInterfaceKey + MallKey + DateTime.Now.ToString("yyyyMMdd"))).ToUpper();
        }
        //全视通会议视频调用接口
        private class MeetingMovieRequest
        {
            /// <summary>
            /// Property names are lower case because they become the JSON field names posted to the
            /// service.
            /// </summary>
            public string token { get; set; }
            public string customerId { get; set; }
            public string email { get; set; }
            public string dateTime { get; set; }
        }
    }
}
