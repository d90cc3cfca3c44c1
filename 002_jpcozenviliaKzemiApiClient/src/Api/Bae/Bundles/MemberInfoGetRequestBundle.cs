/*
 * Builds a MemberInfoGet request for one member, optionally limited to a line. The choice of line
 * also decides the cache flag. Validate steps in before the base validation. A response whose
 * error message marks the member as missing returns early without reaching the validator. Every
 * other response goes through the base logic. MemberInfo and IsMemberInfoNotFound are read from
 * the stored Response, so both need it to be present to mean anything.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Validation;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// MemberInfoGet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class MemberInfoGetRequestBundle : BaeApiRequestBundle<MemberInfoGetRequest, MemberInfoGetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        public MemberInfoGetRequestBundle(string memberId, string line = null)
        {
            // CacheFlag follows the line. A non-empty line sends "1", while null or "" sends "0".
            // For example, new MemberInfoGetRequestBundle("M1") sends Line null with CacheFlag
            // "0", and passing line "A" sends "1".
            Request = new MemberInfoGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new MemberInfoGetRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    CacheFlag = string.IsNullOrEmpty(line) == false ? "1" : "0"
                }
            };
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// バリデーションを行う。
        /// </summary>
        /// <param name="validator"> バリデータを示すオブジェクト</param>
        public override void Validate(IBaeApiResponseValidationDelegate validator)
        {
            // 会員情報の取得に失敗しているなら何もしない。
            if (IsMemberInfoNotFound == true)
            {
                // Returning here keeps the validator from ever seeing this response. Callers have
                // to check IsMemberInfoNotFound to tell this case apart.
                return;
            }

            // Every other response goes through the base validation, including responses carrying
            // different error codes.
            base.Validate(validator);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 「エラーの理由 (詳細) にはbaf_errorテーブルに登録されている【コード + 「：」+ 理由】が表示される」に
        /// "0056" が含まれていれば会員なし。
        /// </summary>
        /// <returns></returns>
        public bool IsMemberInfoNotFound
        {
            get
            {
                // The check looks for "0056" anywhere in Error.Message, not just at the start. A
                // null Response, a null Error, or a null or empty message all give false.
                return !string.IsNullOrEmpty(Response?.Error?.Message) && Response.Error.Message.IndexOf("0056") > -1;
            }
        }

        /// <summary>
        /// レスポンスから得られた会員ID
        /// </summary>
        public Data.MemberInfo MemberInfo => Response?.Result?.MemberInformation;

        #endregion
    }
}
