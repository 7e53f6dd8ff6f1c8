/*
 * Shapes for a conference service: a status callback request and its code/msg reply, a meeting row
 * with room and start time, a name/value setting row, and a recording entry with real start and
 * end times and two URLs. QSRequest and MeetingVideoList both carry a user id together with a
 * temporary and a permanent conference id.
 */
using System;

namespace Eps.Interface.Domain.QctDTO
{
    /// <summary>
    /// 全时会议状态回调入参
    /// </summary>
    public class QSRequest
    {
        public string action { get; set; }
        public string conferenceId { get; set; }
        public string tempConferenceId { get; set; }
        public int userId { get; set; }
    }

    /// <summary>
    /// 全时会议状态回调返回
    /// </summary>
    public class QSResult
    {
        public int code { get; set; }
        public string msg { get; set; }
    }

    /// <summary>
    /// 会议（buz_meeting）
    /// </summary>
    public class MeetingDTO
    {
        public int MeetingId { get; set; }
        public int MettingRoomId { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset start time reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime StartTime { get; set; }
    }

    /// <summary>
    /// 系统配置（Base_Sysconfig）
    /// </summary>
    public class SysconfigDTO
    {
        public string SysconfigName { get; set; }
        /// <summary>
        /// Values are kept as text, so numeric or boolean settings must be parsed by whoever reads
        /// them.
        /// </summary>
        public string SysconfigValue { get; set; }
    }

    /// <summary>
    /// 会议录像接口返回
    /// </summary>
    public class MeetingResult
    {
        public bool success { get; set; }
        public string resultMessage { get; set; }
    }

    /// <summary>
    /// 会议录像
    /// </summary>
    public class MeetingVideoList
    {
        public int UserId { get; set; }
        public string TempConferenceId { get; set; }
        public DateTime realStartTime { get; set; }
        /// <summary>
        /// Both real times are non-nullable, so a recording without an end time still holds
        /// DateTime.MinValue here.
        /// </summary>
        public DateTime RealEndTime { get; set; }
        public string RecordUrl { get; set; }
        public string RecordDownUrl { get; set; }
        public string ConferenceId { get; set; }
    }
}
