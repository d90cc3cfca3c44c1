/*
 * Sends a subunit's answer results to KzemiApi.Aws through a lazily created singleton. A caller
 * stages the subject, course, unit and subunit codes and the question list with
 * SetRequestParameter, then calls SaveAsync. SaveAsync posts the request, keeps the server reply
 * in the inherited Data, which Response exposes, and clears Request. A result is therefore sent
 * once per staging, and a second SaveAsync without new parameters returns false. Errors from the
 * API are rethrown as they are.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    /// <summary>
    /// 小単元結果マネージャークラス
    /// </summary>
    public class SubunitResultManager : DataManagerBase<SetSubunitResultResponse>, IContentSaveable
    {
        //  静的メンバ変数
        private static SubunitResultManager singletonInstance;
        //  インスタンスメンバ変数
        public SetSubunitResultRequest Request;

        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static SubunitResultManager Instance
        {
            get
            {
                // The singleton is built on first use with no locking; all callers share its
                // staged Request and its last Response.
                if (singletonInstance == null)
                {
                    singletonInstance = new SubunitResultManager();
                }
                return singletonInstance;
            }
        }

        /// <summary>
        /// レスポンス
        /// </summary>
        public SetSubunitResultResponse Response
        {
            get { return this.Data; }
        }
        /// <summary>
        /// データ保存
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<bool> SaveAsync()
        {
            try
            {
                // リクエスト指定なしの時は送信しない
                if (Request == null) return false;

                // When the call fails, Request is not cleared and Data keeps the previous reply,
                // so the same results can be resent by calling SaveAsync again.
                this.Data = await KzemiApi.Aws.SetSubunitResultAsync(Request);
                // 送信完了後情報削除する
                Request = null;
                return true;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// リクエストパラメータ設定
        /// </summary>
        /// <param name="subjectCd"></param>
        public void SetRequestParameter(string subjectCd, string courseCd, string unitCd, string subunitCd, List<SubunitQuestionRequestMaster> questions)
        {
            // The questions list is stored by reference, so changes the caller makes to it before
            // SaveAsync runs are sent too. MemberId is captured at this moment.
            Request = new SetSubunitResultRequest()
            {
                MemberId = KzemiApi.Aws.EncryptedMemberId,
                SubjectCd = subjectCd,
                CourseCd = courseCd,
                UnitCd = unitCd,
                SubunitCd = subunitCd,
                Questions = questions
            };
        }
    }
}
