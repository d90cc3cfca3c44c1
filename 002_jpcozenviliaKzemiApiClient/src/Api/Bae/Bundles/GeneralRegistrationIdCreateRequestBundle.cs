/*
 * Builds the JSON-RPC request that registers a registration ID for a member, line and application
 * with the GeneralRegistrationIdCreate endpoint. The constructor fully prepares Request before the
 * bundle is handed on. IsExecSucceeded checks the stored Response for a RegRst of exactly "1". It
 * returns false when Response, Result or RegRst is null.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// GeneralRegistrationIdCreate エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class GeneralRegistrationIdCreateRequestBundle :
        BaeApiRequestBundle<GeneralRegistrationIdCreateRequest, GeneralRegistrationIdCreateResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="appliId"></param>
        /// <param name="registrationId"></param>
        public GeneralRegistrationIdCreateRequestBundle(string memberId, string line, string appliId, string registrationId)
        {
            // The version comes from the Bae preference and the id from StringUtil.CreateGuid().
            // registrationId fills the RegistrationID field; the device token bundles put their
            // token in a DeviceToken field instead.
            Request = new GeneralRegistrationIdCreateRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new GeneralRegistrationIdCreateRequestParams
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
        public bool IsExecSucceeded => string.Equals(Response?.Result?.RegRst, "1");

        #endregion
    }
}
