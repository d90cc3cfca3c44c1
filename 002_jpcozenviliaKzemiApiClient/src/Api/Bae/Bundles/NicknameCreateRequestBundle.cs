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
            // object.Equals gives the same result as string.Equals only while RegistrationResult
            // is a string; a value of another type, such as the number 1, never equals "1".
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
        public bool IsExecSucceeded => object.Equals(Response?.Result?.RegistrationResult, "1");

        #endregion
    }
}
