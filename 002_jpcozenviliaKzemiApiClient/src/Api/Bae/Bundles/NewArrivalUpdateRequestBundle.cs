/*
 * Builds a NewArrivalUpdate request for one member, line and new-arrivals category. Once a
 * Response is stored, UpdateResult exposes the raw result string. IsExecSucceeded is true only
 * when that string is exactly "1". When Response or Result is missing, UpdateResult is null and
 * IsExecSucceeded is false.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// NewArrivalUpdate エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class NewArrivalUpdateRequestBundle :
        BaeApiRequestBundle<NewArrivalUpdateRequest, NewArrivalUpdateResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="category"></param>
        public NewArrivalUpdateRequestBundle(string memberId, string line, string category)
        {
            // category is written to NewArrivalsCategory unchanged, with no check against known
            // categories.
            Request = new NewArrivalUpdateRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new NewArrivalUpdateRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    NewArrivalsCategory = category
                }
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// リザルトプロパティ
        /// </summary>
        public string UpdateResult => Response?.Result?.UpdateResult;

        /// <summary>
        /// 実行結果判定
        /// </summary>
        public bool IsExecSucceeded => string.Equals(Response?.Result?.UpdateResult, "1");

        #endregion
    }
}
