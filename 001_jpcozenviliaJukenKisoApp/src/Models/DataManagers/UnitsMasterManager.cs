/*
 * Fetches the units master for one subject and course from KzemiApi.Aws through a singleton that
 * only the Instance property can create. SetRequestParameter must run first; until then LoadAsync
 * returns false. Unlike the subunit managers, LoadAsync does not clear Request after success.
 * Every call therefore re-sends the last staged parameters and overwrites Data, which Response
 * returns, with the newest reply. Errors from the API are rethrown unchanged.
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
    /// 単元マスター情報マネージャークラス
    /// </summary>
    public class UnitsMasterManager : DataManagerBase<GetUnitsApiResponse>, IContentLoadable
    {
        //  静的メンバ変数
        private static UnitsMasterManager singletonInstance;
        //  インスタンスメンバ変数
        public GetUnitsApiRequest Request;

        //  プロパティ
        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static UnitsMasterManager Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new UnitsMasterManager();
                }
                return singletonInstance;
            }
        }

        /// <summary>コンストラクタ</summary>
        private UnitsMasterManager() { }

        //  インスタンスメソッド
        /// <summary>
        /// レスポンス
        /// </summary>
        public GetUnitsApiResponse Response
        {
            get { return this.Data; }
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
                // Request is left in place, so each LoadAsync call asks the server again with the
                // same subject and course. If this call throws, the earlier Data is kept.
                this.Data = await KzemiApi.Aws.GetUnitsAsync(Request);
                // 毎回リセットする。日付で比較する方法はやめる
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
        public void SetRequestParameter(string subjectCd, string CourseCd)
        {
            // Creates a fresh request object, so an older request instance is not changed.
            // MemberId is read from KzemiApi.Aws at this moment.
            this.Request = new GetUnitsApiRequest();
            this.Request.MemberId = KzemiApi.Aws.EncryptedMemberId;
            this.Request.SubjectCd = subjectCd;
            this.Request.CourseCd = CourseCd;
        }
    }
}
