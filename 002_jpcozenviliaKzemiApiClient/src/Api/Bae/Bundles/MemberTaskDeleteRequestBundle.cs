/*
 * Builds a MemberTaskDelete request that lists the tasks to delete for one member and line. The
 * list can come from MemberTask objects or from plain task ID strings. The params-array
 * constructors cast their arrays to IEnumerable so that the call reaches the list-based
 * constructors rather than themselves. Both list constructors start with an empty TaskInfo list
 * and add only the usable entries. MemberID, Line and TaskList read and write straight through to
 * Request.Params, so any change made before sending changes what is sent. IsDeleteSucceeded is
 * true only when the stored Response has a DeleteResult of "1".
 */
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// MemberTaskDelete エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class MemberTaskDeleteRequestBundle : BaeApiRequestBundle<MemberTaskDeleteRequest, MemberTaskDeleteResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="targets"></param>
        public MemberTaskDeleteRequestBundle(string memberId, string line, params MemberTask[] targets)
            : this(memberId, line, (IEnumerable<MemberTask>)targets)
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="taskIds"></param>
        public MemberTaskDeleteRequestBundle(string memberId, string line, params string[] taskIds)
            : this(memberId, line, (IEnumerable<string>)taskIds)
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="targetList"></param>
        public MemberTaskDeleteRequestBundle(string memberId, string line, IEnumerable<MemberTask> targetList)
        {
            // TaskInfo starts empty. An empty input, or one where every entry is filtered out,
            // still produces a request, just with an empty task list.
            Request = new MemberTaskDeleteRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new MemberTaskDeleteRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    TaskInfo = new List<MemberTaskForDelete>()
                }
            };

            // targetList must not be null, because foreach over a null sequence throws
            // NullReferenceException. A params call with no arguments passes an empty array, which
            // is fine.
            foreach (var taskInfo in targetList)
            {
                // Null tasks are skipped, and so are tasks whose TaskID is null or empty. For
                // example, a task with ID "T1", a task with ID "", and a null task produce one
                // entry.
                if (string.IsNullOrEmpty(taskInfo?.TaskID) == false)
                {
                    // Each kept task goes through its own ToDeleteTask method, and the entries
                    // keep the input order.
                    Request.Params.TaskInfo.Add(taskInfo.ToDeleteTask());
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="taskIdList"></param>
        public MemberTaskDeleteRequestBundle(string memberId, string line, IEnumerable<string> taskIdList)
        {
            // This constructor prepares the request the same way as the MemberTask overload, with
            // an empty TaskInfo list that the loop below then fills.
            Request = new MemberTaskDeleteRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new MemberTaskDeleteRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    TaskInfo = new List<MemberTaskForDelete>()
                }
            };

            // taskIdList must not be null either, for the same reason that foreach throws on a
            // null sequence.
            foreach (var taskId in taskIdList)
            {
                // Null and empty IDs are dropped. For example, ["A", null, "", "B"] becomes two
                // entries, A then B.
                if (string.IsNullOrEmpty(taskId) == false)
                {
                    // Only TaskID is set on each entry; every other MemberTaskForDelete field
                    // keeps its default.
                    Request.Params.TaskInfo.Add(new MemberTaskForDelete { TaskID = taskId });
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// 会員ID 取得・設定
        /// </summary>
        public string MemberID
        {
            get { return Request.Params.MemberID; }
            set { Request.Params.MemberID = value; }
        }

        /// <summary>
        /// 回線 取得・設定
        /// </summary>
        public string Line
        {
            get { return Request.Params.Line; }
            set { Request.Params.Line = value; }
        }

        /// <summary>
        /// タスク情報 取得・設定
        /// </summary>
        public IList<MemberTaskForDelete> TaskList
        {
            // The getter returns the live list, so adding to it changes the request. The setter
            // replaces the list wholesale and skips the null and empty filtering the constructors
            // apply.
            get { return Request.Params.TaskInfo; }
            set { Request.Params.TaskInfo = value; }
        }

        /// <summary>
        /// リクエストパラメータの会員IDを設定
        /// </summary>
        /// <remarks>基底クラスのメソッドを再定義しています</remarks>
        /// <param name="memberId"></param>
        public override void SetMemberId(string memberId)
        {
            // This has the same effect as assigning the MemberID property.
            Request.Params.MemberID = memberId;
        }

        /// <summary>
        /// 実行結果判定
        /// </summary>
        public bool IsDeleteSucceeded => string.Equals(Response?.Result?.DeleteResult, "1");
        #endregion

    }
}
