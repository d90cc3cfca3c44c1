/*
 * Builds a KzemiVariousGet request from a member ID, a line, a school year code and an acquisition
 * type. The three-argument constructor forwards to the four-argument one with the acquisition type
 * fixed at "0". Calling it is therefore the same as passing "0" explicitly. Result exposes the
 * whole response result object without reshaping it. It stays null until a Response has been
 * stored.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// KzemiVariousGet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class KzemiVariousGetRequestBundle : BaeApiRequestBundle<KzemiVariousGetRequest, KzemiVariousGetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId">会員ID</param>
        /// <param name="line">回線</param>
        /// <param name="schoolYearCode">学年</param>
        public KzemiVariousGetRequestBundle(string memberId, string line, string schoolYearCode)
            : this(memberId, line, schoolYearCode, "0")
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId">会員ID</param>
        /// <param name="line">回線</param>
        /// <param name="schoolYearCode">学年</param>
        /// <param name="acquisitionKubun">取得区分</param>
        public KzemiVariousGetRequestBundle(string memberId, string line, string schoolYearCode, string acquisitionKubun)
        {
            // acquisitionKubun goes into AcquisitionKubun exactly as passed, with no check against
            // known values. Only the three-argument overload supplies the "0" default; the
            // four-argument one forwards whatever the caller gives.
            Request = new KzemiVariousGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new KzemiVariousGetRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    SchoolYearCode = schoolYearCode,
                    AcquisitionKubun = acquisitionKubun
                }
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// リザルトプロパティ
        /// </summary>
        public KzemiVariousGetResponseResult Result => Response?.Result;

        #endregion
    }
}
