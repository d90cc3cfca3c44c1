/*
 * Builds the JSON-RPC request that removes a registration ID for a member, line and application
 * through the GeneralRegistrationIdDelete endpoint. The constructor prepares the full request.
 * IsExecSucceeded becomes true only once the stored Response reports a DelRst of exactly "1". A
 * null Response, Result or DelRst, or any other value, gives false.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// GeneralRegistrationIdDelete エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class GeneralRegistrationIdDeleteRequestBundle :
        BaeApiRequestBundle<GeneralRegistrationIdDeleteRequest, GeneralRegistrationIdDeleteResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="appliId"></param>
        /// <param name="registrationId"></param>
        public GeneralRegistrationIdDeleteRequestBundle(string memberId, string line, string appliId, string registrationId)
        {
            // The four values are copied into Params exactly as given, with nothing checked. The
            // id is generated with StringUtil.CreateGuid() for each bundle.
            Request = new GeneralRegistrationIdDeleteRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new GeneralRegistrationIdDeleteRequestParams
                {
                    MemberID = memberId,
                    Line = line,
                    AppliID = appliId,
                    RegistrationID = registrationId
                }
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 実行結果判定
        /// </summary>
        public bool IsExecSucceeded => string.Equals(Response?.Result?.DelRst, "1");

        #endregion
    }
}
