/*
 * Builds a MemberTaskGet request for one member and line, choosing the period by which constructor
 * is used. With no period, PrdNotSetFlag is "1". With a month number, a pair of date strings, or a
 * pair of DateTimes, the flag is "0". The properties read and write straight through to
 * Request.Params. Note that changing the period afterwards does not update PrdNotSetFlag. TaskList
 * reads the task list from the stored Response and is null until a Response with a Result arrives.
 */
using System;
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;


namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// MemberTaskGet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class MemberTaskGetRequestBundle : BaeApiRequestBundle<MemberTaskGetRequest, MemberTaskGetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        public MemberTaskGetRequestBundle(string memberId, string line)
        {
            // This is the only constructor that sends PrdNotSetFlag "1". MonthNo, StartDate and
            // EndDate are all left unset.
            Request = new MemberTaskGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new MemberTaskGetRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    PrdNotSetFlag = "1"
                }
            };
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="yearMonthNo"></param>
        public MemberTaskGetRequestBundle(string memberId, string line, string yearMonthNo)
        {
            // yearMonthNo goes into MonthNo unchanged, with no format check. StartDate and EndDate
            // stay unset.
            Request = new MemberTaskGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new MemberTaskGetRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    MonthNo = yearMonthNo,
                    PrdNotSetFlag = "0"
                }
            };
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public MemberTaskGetRequestBundle(string memberId, string line, string startDate, string endDate)
        {
            // The id here comes from the inherited Guid member instead of StringUtil.CreateGuid().
            // Both date strings are copied as given, with no parsing and no check that start comes
            // before end.
            Request = new MemberTaskGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = Guid,
                Params = new MemberTaskGetRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    StartDate = startDate,
                    EndDate = endDate,
                    PrdNotSetFlag = "0"
                }
            };
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public MemberTaskGetRequestBundle(string memberId, string line, DateTime startDate, DateTime endDate)
        {
            // Each DateTime is converted through DateTimeUtil.ToString with the pattern
            // "yyyy/MM/dd". That pattern has no time fields, so any time of day on startDate or
            // endDate is not part of what is written. Like the string overload, the id comes from
            // the inherited Guid member.
            Request = new MemberTaskGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = Guid,
                Params = new MemberTaskGetRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    StartDate = DateTimeUtil.ToString(startDate, "yyyy/MM/dd"),
                    EndDate = DateTimeUtil.ToString(endDate, "yyyy/MM/dd"),
                    PrdNotSetFlag = "0"
                }
            };
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// 会員ID 取得・設定
        /// </summary>
        public string MemberID
        {
            // Assigning this writes straight into the request's Params.
            get { return Request.Params.MemberID; }
            set { Request.Params.MemberID = value; }
        }

        /// <summary>
        /// 回線 取得・設定
        /// </summary>
        public string Line
        {
            // Assigning this writes straight into the request's Params.
            get { return Request.Params.Line; }
            set { Request.Params.Line = value; }
        }

        /// <summary>
        /// 開始日付 取得・設定
        /// </summary>
        public string StartDate
        {
            // Setting StartDate or EndDate on a bundle built with the two-argument constructor
            // still leaves PrdNotSetFlag at "1".
            get { return Request.Params.StartDate; }
            set { Request.Params.StartDate = value; }
        }

        /// <summary>
        /// 終了日付 取得・設定
        /// </summary>
        public string EndDate
        {
            // Strings are stored as given. Only the DateTime constructor applies the "yyyy/MM/dd"
            // format.
            get { return Request.Params.EndDate; }
            set { Request.Params.EndDate = value; }
        }

        /// <summary>
        /// 年月 取得・設定
        /// </summary>
        public string MonthNo
        {
            // MonthNo, StartDate and EndDate can all be filled at once through these setters. No
            // property clears the other period fields.
            get { return Request.Params.MonthNo; }
            set { Request.Params.MonthNo = value; }
        }

        /// <summary>
        ///  取得したタスクリスト
        /// </summary>
        public IList<MemberTask> TaskList => Response?.Result?.MemberTaskInfo;

        #endregion

    }
}
