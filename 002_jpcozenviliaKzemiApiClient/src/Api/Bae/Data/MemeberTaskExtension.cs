/*
 * Extension methods that read and write a member task's fields, all of which are stored as
 * strings. Dates are text in fixed patterns, and flags are "1" or "0". Try-getters parse through
 * DateTimeUtil.TryParseExact and setters format through DateTimeUtil.ToString with the same
 * pattern. Overloads that take no value clear the field. Most members accept a null task or Info,
 * and the exceptions are noted on them; ToDefaultOrder combines the readers into a list ordering.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public static class MemeberTaskExtension
    {
        /// <summary>
        /// Minute-precision pattern shared by the start, end, time limit, registered and latest
        /// update dates. Because it is fixed-width and year-first, text in this pattern sorts in
        /// date order, which the StartDate and EndDate keys of ToDefaultOrder depend on.
        /// </summary>
        private const string BAE_DATETIME_FORMAT_HM = "yyyy/MM/dd HH:mm";
        /// <summary>
        /// Seconds pattern, used only for the complete date, in both its getter and setter.
        /// </summary>
        private const string BAE_DATETIME_FORMAT_HMS = "yyyy/MM/dd HH:mm:ss";
        #region task info json

        /// <summary>
        /// Returns null when Info is null rather than serializing it. The task itself must be
        /// non-null.
        /// </summary>
        [Obsolete("Json.Netでのアクセスで内部利用. 直接参照・編集しないこと.")]
        public static string GetMemberTaskInfoJson(this MemberTaskBase task)
        {
            if (task.Info == null) return null;
            return JsonUtil.SerializeObject(task.Info, false, false);
        }
        /// <summary>
        /// Replaces Info with a new object deserialized from value. The task must be non-null.
        /// </summary>
        [Obsolete("Json.Netでのアクセスで内部利用. 直接参照・編集しないこと.")]
        public static void SetMemberTaskInfoJson(this MemberTaskBase task, string value)
        {
            task.Info = JsonUtil.DeserializeObject<MemberTaskInfo>(value, true);
        }

        #endregion task info json

        #region task date

        public static bool TryGetStartDate(this MemberTaskBase task, out DateTime startDate)
        {
            // A null task passes null to the parser instead of throwing.
            return DateTimeUtil.TryParseExact(task?.StartDate, BAE_DATETIME_FORMAT_HM, out startDate);
        }
        public static void SetStartDate(this MemberTaskBase task, DateTime value)
        {
            if (task != null) task.StartDate = DateTimeUtil.ToString(value, BAE_DATETIME_FORMAT_HM);
        }
        /// <summary>
        /// This value-less overload clears StartDate to null. SetEndDate() does the same for
        /// EndDate.
        /// </summary>
        public static void SetStartDate(this MemberTaskBase task)
        {
            if (task != null) task.StartDate = null;
        }
        public static bool TryGetEndDate(this MemberTaskBase task, out DateTime endDate)
        {
            return DateTimeUtil.TryParseExact(task?.EndDate, BAE_DATETIME_FORMAT_HM, out endDate);
        }
        public static void SetEndDate(this MemberTaskBase task, DateTime value)
        {
            if (task != null) task.EndDate = DateTimeUtil.ToString(value, BAE_DATETIME_FORMAT_HM);
        }
        public static void SetEndDate(this MemberTaskBase task)
        {
            if (task != null) task.EndDate = null;
        }
        /// <summary>
        /// True only when both dates parse. If StartDate fails, EndDate is never parsed, so both
        /// outs are reset to default to give a defined result.
        /// </summary>
        public static bool TryGetTaskDate(this MemberTaskBase task, out DateTime startDate, out DateTime endDate)
        {
            if (!task.TryGetStartDate(out startDate) || !task.TryGetEndDate(out endDate))
            {
                startDate = default;
                endDate = default;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets both dates without touching any flag. A call through a reference whose static type
        /// is MemberTask binds to the overload below instead.
        /// </summary>
        public static void SetTaskDate(this MemberTaskBase task, DateTime startDate, DateTime endDate)
        {
            if (task == null) return;
            task.StartDate = DateTimeUtil.ToString(startDate, BAE_DATETIME_FORMAT_HM);
            task.EndDate = DateTimeUtil.ToString(endDate, BAE_DATETIME_FORMAT_HM);
        }
        /// <summary>
        /// Chosen over the base overload when the static type is MemberTask; it also writes
        /// PrdNotSetFlag "0". Through a MemberTaskBase reference, the flag is left as it was.
        /// </summary>
        public static void SetTaskDate(this MemberTask task, DateTime startDate, DateTime endDate)
        {
            if (task == null) return;
            task.StartDate = DateTimeUtil.ToString(startDate, BAE_DATETIME_FORMAT_HM);
            task.EndDate = DateTimeUtil.ToString(endDate, BAE_DATETIME_FORMAT_HM);
            task.PrdNotSetFlag = "0";
        }
        public static void SetTaskDate(this MemberTaskBase task)
        {
            if (task == null) return;
            task.StartDate = null;
            task.EndDate = null;
        }
        /// <summary>
        /// Clears both dates to null and sets PrdNotSetFlag to "1". The base overload above clears
        /// the dates only.
        /// </summary>
        public static void SetTaskDate(this MemberTask task)
        {
            if (task == null) return;
            task.StartDate = null;
            task.EndDate = null;
            task.PrdNotSetFlag = "1";
        }

        #endregion task date

        #region home display

        public static bool IsHomeDisplayOn(this MemberTaskBase task)
        {
            // Only the exact string "1" counts as on; null, "0" or any other text is off.
            return string.Equals(task?.HomeDisplayFlag, "1");
        }

        #endregion home display

        #region alarm

        public static bool IsAlarmOn(this MemberTaskBase task)
        {
            return string.Equals(task?.Info?.AlarmFlag, "1");
        }
        public static bool IsValidAlarm(this MemberTaskBase task)
        {
            // TryGetTimeLimit runs first so that timeLimit is assigned. The result is true only
            // when the limit parses, the alarm flag is "1", and the limit is later than local
            // DateTime.Now.
            return task.TryGetTimeLimit(out var timeLimit) && task.IsAlarmOn() && timeLimit > DateTime.Now;
        }
        public static void SetAlarm(this MemberTaskBase task, bool value = true)
        {
            // Unlike the other flag setters, this writes Info with no null check, so both task and
            // Info must be non-null.
            task.Info.AlarmFlag = value ? "1" : "0";
        }

        #endregion alarm

        #region time limit

        public static bool TryGetTimeLimit(this MemberTaskBase task, out DateTime timeLimit)
        {
            return DateTimeUtil.TryParseExact(task?.Info?.TimeLimit, BAE_DATETIME_FORMAT_HM, out timeLimit);
        }
        public static void SetTimeLimit(this MemberTaskBase task, DateTime value)
        {
            if (task?.Info != null) task.Info.TimeLimit = DateTimeUtil.ToString(value, BAE_DATETIME_FORMAT_HM);
        }
        /// <summary>
        /// Clears TimeLimit to string.Empty, not null. A bare task.SetTimeLimit() binds here rather
        /// than to the bool overload, because C# prefers the candidate that needs no default
        /// arguments.
        /// </summary>
        public static void SetTimeLimit(this MemberTaskBase task) 
        {
            if (task?.Info != null)  task.Info.TimeLimit = string.Empty;
        }
        /// <summary>
        /// The same time check as IsValidAlarm, without the alarm flag.
        /// </summary>
        public static bool IsValidTimeLimit(this MemberTaskBase info)
        {
            return info.TryGetTimeLimit(out var timeLimit) && timeLimit > DateTime.Now;
        }

        #endregion time limit

        #region registered date
        
        public static bool TryGetRegisteredDate(this MemberTaskBase task, out DateTime registeredDate)
        {
            return DateTimeUtil.TryParseExact(task?.Info?.RegisteredDate, BAE_DATETIME_FORMAT_HM, out registeredDate);
        }
        public static void SetRegisteredDate(this MemberTaskBase task, DateTime value)
        {
            if (task?.Info != null) task.Info.RegisteredDate = DateTimeUtil.ToString(value, BAE_DATETIME_FORMAT_HM);
        }
        #endregion registered date

        #region latest update date
        public static bool TryGetLatestUpdateDate(this MemberTaskBase task, out DateTime latestUpdateDate)
        {
            return DateTimeUtil.TryParseExact(task?.Info?.LatestUpdateDate, BAE_DATETIME_FORMAT_HM, out latestUpdateDate);
        }
        public static void SetLatestUpdateDate(this MemberTaskBase task, DateTime value)
        {
            if (task?.Info != null) task.Info.LatestUpdateDate = DateTimeUtil.ToString(value, BAE_DATETIME_FORMAT_HM);
        }
        #endregion latest update date

        #region complete date
        public static bool TryGetCompleteDate(this MemberTaskBase task, out DateTime completeDate)
        {
            return DateTimeUtil.TryParseExact(task?.Info?.CompleteDate, BAE_DATETIME_FORMAT_HMS, out completeDate);
        }
        public static void SetCompleteDate(this MemberTaskBase task, DateTime value)
        {
            // Stores the date with seconds, unlike every other date field.
            if (task?.Info != null) task.Info.CompleteDate = DateTimeUtil.ToString(value, BAE_DATETIME_FORMAT_HMS);
        }
        public static void SetCompleteDate(this MemberTaskBase task)
        {
            // Clears to string.Empty, matching the time limit clear rather than the null used for
            // start and end.
            if (task?.Info != null) task.Info.CompleteDate = string.Empty;
        }

        #endregion complete date

        #region completed 

        public static bool IsCompleted(this MemberTaskBase task)
        {
            return string.Equals(task?.Info?.CompleteFlag, "1");
        }
        public static void SetComplete(this MemberTaskBase task, bool value = true)
        {
            if (task?.Info != null) task.Info.CompleteFlag = value ? "1" : "0";
        }
        /// <summary>
        /// Marks the task complete and stores the date. Each step skips silently when Info is null.
        /// </summary>
        public static void SetComplete(this MemberTaskBase task, DateTime value)
        {
            task.SetComplete(true);
            task.SetCompleteDate(value);
        }
        /// <summary>
        /// A bare task.SetComplete() binds here: it marks the task not complete and clears the
        /// date. To mark a task complete without a date, call SetComplete(true).
        /// </summary>
        public static void SetComplete(this MemberTaskBase task)
        {
            task.SetComplete(false);
            task.SetCompleteDate();
        }

        #endregion completed

        #region all day

        public static bool IsAllDay(this MemberTaskBase task)
        {
            return string.Equals(task?.Info?.AllDayFlag, "1");
        }
        public static void SetAllDay(this MemberTaskBase task, bool value = true)
        {
            if (task?.Info != null) task.Info.AllDayFlag = value ? "1" : "0";
        }

        #endregion all day

        #region timelimit flag

        public static bool IsTimeLimit(this MemberTaskBase task)
        {
            return string.Equals(task?.Info?.TimeLimitFlag, "1");
        }
        /// <summary>
        /// Sets TimeLimitFlag, a separate field from the TimeLimit date. Pass the bool explicitly,
        /// because a call with no argument clears the date instead.
        /// </summary>
        public static void SetTimeLimit(this MemberTaskBase task, bool value = true)
        {
            if (task?.Info != null) task.Info.TimeLimitFlag = value ? "1" : "0";
        }

        #endregion timelimit flag

        #region important 

        public static bool IsImportant(this MemberTaskBase task)
        {
            return string.Equals(task?.Info?.ImportantFlag, "1");
        }
        public static void SetImportant(this MemberTaskBase task, bool value = true)
        {
            if (task?.Info != null) task.Info.ImportantFlag = value ? "1" : "0";
        }

        #endregion important

        #region sort order

        /// <summary>
        /// Returns a new list and leaves the source unchanged. Keys in order: tasks with both dates
        /// parseable first, then all-day tasks, then StartDate and EndDate as text (null read as
        /// "0" and "1"), then Info ID descending. OrderBy is stable, so full ties keep input order.
        /// Example: a dated all-day task sorts before a dated timed task even when it starts later,
        /// because the all-day key comes before the start key.
        /// </summary>
        public static List<TTask> ToDefaultOrder<TTask>(this IList<TTask> taskItem) where TTask : MemberTaskBase
        {
            return taskItem.OrderBy(item => (item.TryGetTaskDate(out _, out _)) ? 0 : 1)
                .ThenBy(item => (item.IsAllDay()) ? 0 : 1)
                .ThenBy(item => item.StartDate ?? "0")
                .ThenBy(item => item.EndDate ?? "1")
                .ThenByDescending(item => (item as MemberTaskBase)?.Info?.ID)
                .ToList();
        }

        #endregion sort order
    }
}
