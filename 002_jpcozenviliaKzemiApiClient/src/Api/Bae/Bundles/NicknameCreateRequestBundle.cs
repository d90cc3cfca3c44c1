/*
 * Builds a NicknameCreate request from a member ID, line, school year code and nickname.
 * IsExecSucceeded turns RegistrationResult into a string with ToString() and compares that to "1".
 * A missing Response, Result or RegistrationResult makes the comparison null == "1", which gives
 * false.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// NicknameCreate エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class NicknameCreateRequestBundle : BaeApiRequestBundle<NicknameCreateRequest, NicknameCreateResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberID"></param>
        /// <param name="line"></param>
        /// <param name="schoolYearCode"></param>
        /// <param name="nickname"></param>
        public NicknameCreateRequestBundle(string memberID, string line, string schoolYearCode, string nickname)
        {
            // The nickname and the other values are sent exactly as passed, with no length or
            // content checks.
            Request = new NicknameCreateRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new NicknameCreateRequestParam
                {
                    MemberID = memberID,
                    Line = line,
                    SchoolYearCode = schoolYearCode,
                    Nickname = nickname
                }
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 実行結果判定
        /// </summary>
        public bool IsExecSucceeded => Response?.Result?.RegistrationResult?.ToString() == "1";

        #endregion
    }
}
