/*
 * Builds a MemberTaskSet request that sends a list of MemberTask objects for one member and line.
 * The constructor copies the non-null tasks into a new list. The MemberID, Line and TaskList
 * properties read and write that request directly. Once a Response is stored, IsRegisterSucceeded
 * reports whether RegistResult is "1", and UpdateInfo exposes the returned update information,
 * which is null when Response or Result is missing.
 */
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;


namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// MemberTaskSet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class MemberTaskSetRequestBundle : BaeApiRequestBundle<MemberTaskSetRequest, MemberTaskSetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="targetList"></param>
        public MemberTaskSetRequestBundle(string memberId, string line, IEnumerable<MemberTask> targetList)
        {
            // TaskList starts as a new empty list. An empty targetList therefore still yields a
            // request with an empty list.
            Request = new MemberTaskSetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new MemberTaskSetRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    TaskList = new List<MemberTask>()
                }
            };

            // targetList must not be null; foreach over null throws NullReferenceException.
            foreach (var target in targetList)
            {
                // Only null entries are skipped. Unlike the delete bundle, this one does not check
                // TaskID, so tasks with an empty ID are still sent.
                if (target != null)
                {
                    Request.Params.TaskList.Add(target);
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
        public IList<MemberTask> TaskList
        {
            // The getter returns the live list, and the setter swaps the whole list without the
            // null filtering done in the constructor.
            get { return Request.Params.TaskList; }
            set { Request.Params.TaskList = value; }
        }

        /// <summary>
        /// 実行結果判定
        /// </summary>
        public bool IsRegisterSucceeded => string.Equals(Response?.Result?.RegistResult, "1");

        /// <summary>
        /// 取得した更新情報
        /// </summary>
        public MemberTaskUpdateInfo UpdateInfo => Response?.Result?.UpdateInfo;
        #endregion
    }
}
