/*
 * Builds the JSON-RPC request that registers a device token for a member, line and application
 * with the GeneralDeviceTokenCreate endpoint, and reads the outcome back. The constructor fills in
 * Request completely, so the bundle is ready to send as soon as it exists. IsExecSucceeded only
 * means something once the base class has stored a Response. Until then, and whenever Result or
 * RegRst is null, it reports false.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// GeneralDeviceTokenCreate エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class GeneralDeviceTokenCreateRequestBundle :
        BaeApiRequestBundle<GeneralDeviceTokenCreateRequest, GeneralDeviceTokenCreateResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="appliId"></param>
        /// <param name="deviceToken"></param>
        public GeneralDeviceTokenCreateRequestBundle(string memberId, string line, string appliId, string deviceToken)
        {
            // The JSON-RPC version comes from the shared Bae preference. Each new bundle gets its
            // id from StringUtil.CreateGuid(). All four caller values go into Params exactly as
            // passed, with no checks for null or empty.
            Request = new GeneralDeviceTokenCreateRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new GeneralDeviceTokenCreateRequestParams
                {
                    MemberID = memberId,
                    Line = line,
                    AppliID = appliId,
                    DeviceToken = deviceToken
                }
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 実行結果判定
        /// </summary>
        public bool IsExecSucceeded => string.Equals(Response?.Result?.RegRst, "1");

        #endregion
    }
}
