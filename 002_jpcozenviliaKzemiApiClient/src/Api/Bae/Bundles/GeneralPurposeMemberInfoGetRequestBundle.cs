/*
 * Builds a GeneralPurposeMemberInfoGet request for one member, with an optional cache flag. After
 * construction, the SetMemberId override can swap in a different member ID without rebuilding
 * anything else. Contracts hands back the contract list from the response. It is null until a
 * Response with a Result has been stored, and also null if that Result has no Contract list.
 */
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// GeneralPurposeMemberInfoGet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class GeneralPurposeMemberInfoGetRequestBundle :
        BaeApiRequestBundle<GeneralPurposeMemberInfoGetRequest, GeneralPurposeMemberInfoGetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId">会員ID。</param>
        /// <param name="cacheEnabled">キャッシュを行うか。</param>
        public GeneralPurposeMemberInfoGetRequestBundle(string memberId, bool cacheEnabled = false)
        {
            // The cacheEnabled flag is sent as a string: true becomes "1", and false, including
            // the default, becomes "0".
            Request = new GeneralPurposeMemberInfoGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new GeneralPurposeMemberInfoGetRequestParam
                {
                    MemberID = memberId,
                    CacheFlag = cacheEnabled ? "1" : "0"
                }
            };
        }

        /// <summary>
        /// リクエストパラメータの会員IDを設定
        /// </summary>
        /// <remarks>基底クラスのメソッドを再定義しています</remarks>
        /// <param name="memberId"></param>
        public override void SetMemberId(string memberId)
        {
            // Only MemberID changes, inside the Params object that already exists. The id and
            // CacheFlag chosen in the constructor therefore stay the same.
            Request.Params.MemberID = memberId;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// レスポンスから得られた会員の契約情報群
        /// </summary>
        public List<Data.GPMContractInfo> Contracts => Response?.Result?.Contract;

        #endregion
    }
}
