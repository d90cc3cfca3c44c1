/*
 * Builds the JSON-RPC request that removes a device token for a member, line and application
 * through the GeneralDeviceTokenDelete endpoint. The constructor prepares the whole request up
 * front. IsExecSucceeded is true only when the stored Response carries a DelRst of exactly the
 * string "1". A missing Response, a missing Result, or any other DelRst value gives false.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;


namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// GeneralDeviceTokenDelete エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class GeneralDeviceTokenDeleteRequestBundle :
        BaeApiRequestBundle<GeneralDeviceTokenDeleteRequest, GeneralDeviceTokenDeleteResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="appliId"></param>
        /// <param name="deviceToken"></param>
        public GeneralDeviceTokenDeleteRequestBundle(string memberId, string line, string appliId, string deviceToken)
        {
            // The shape matches the create bundle: the version comes from the preference, the id
            // from StringUtil.CreateGuid(), and the four values are copied into Params
            // unvalidated. The difference is the response field that is checked afterwards.
            Request = new GeneralDeviceTokenDeleteRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new GeneralDeviceTokenDeleteRequestParams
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
        public bool IsExecSucceeded => string.Equals(Response?.Result?.DelRst, "1");

        #endregion
    }
}
