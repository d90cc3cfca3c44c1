/*
 * Fetches information for one subunit from KzemiApi.Aws through a lazily created singleton.
 * Callers first stage a request with SetRequestParameter and then call LoadAsync. LoadAsync sends
 * the request, stores the reply in the inherited Data, which Response exposes, and then clears
 * Request, so each staged request is sent only once. If nothing is staged, LoadAsync returns false
 * and leaves Data unchanged. API errors reach the caller unchanged.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Api;
using static jp.co.zenvilia.KzemiApiClient.Api.KzemiApi;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;

using System;
using System.Threading.Tasks;


namespace jp.co.zenvilia.JukenKisoApp.Models.DataManagers
{
    /// <summary>
    /// 小単元情報マネージャークラス
    /// </summary>
    public class SubunitInfoManager : DataManagerBase<GetSubunitInfoApiResponse>, IContentLoadable
    {
        //  静的メンバ変数
        private static SubunitInfoManager singletonInstance;
        //  インスタンスメンバ変数
        public GetSubunitInfoApiRequest Request;

        //  プロパティ
        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static SubunitInfoManager Instance
        {
            get
            {
                // The instance is created on first access with no locking, and every later access
                // returns that same object, so Request and Data are shared by all callers.
                if (singletonInstance == null)
                {
                    singletonInstance = new SubunitInfoManager();
                }
                return singletonInstance;
            }
        }

        //  インスタンスメソッド
        /// <summary>
        /// レスポンス
        /// </summary>
        public GetSubunitInfoApiResponse Response
        {
            get  { return this.Data; }
        }
        /// <summary>
        /// データ読込み
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<bool> LoadAsync()
        {
            try
            {
                // リクエスト指定なしの時は取得しない
                if (Request == null) return false;

                // If this call throws, Request stays set and Data keeps its earlier value, so
                // calling LoadAsync again resends the same request.
                this.Data = await KzemiApi.Aws.GetSubunitInfoAsync(Request);
                // 取得完了後情報削除する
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
        public void SetRequestParameter(string subjectCd, string courseCd, string unitCd, string subunitCd)
        {
            // Each call builds a new request and replaces any staged one that was not yet sent.
            // MemberId is read from KzemiApi.Aws now, not when LoadAsync runs.
            Request = new GetSubunitInfoApiRequest()
            {
                MemberId = KzemiApi.Aws.EncryptedMemberId,
                SubjectCd = subjectCd,
                CourseCd = courseCd,
                UnitCd = unitCd,
                SubunitCd = subunitCd
            };
        }
    }
}
