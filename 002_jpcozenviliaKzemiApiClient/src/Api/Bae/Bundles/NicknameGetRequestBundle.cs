/*
 * Builds a NicknameGet request that carries no parameters of its own. Nickname reads the nickname
 * from the stored Response and is null until a Response with a Result arrives.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// NicknameGet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class NicknameGetRequestBundle : BaeApiRequestBundle<NicknameGetRequest, NicknameGetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NicknameGetRequestBundle()
        {
            // Params is an empty object, not null, so the request still includes a params member.
            Request = new NicknameGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new NicknameGetRequestParam { }
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// リザルトプロパティ
        /// </summary>
        public string Nickname => Response?.Result?.Nickname;

        #endregion
    }
}
