using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 個人のみデバイストークンDB登録
    /// </summary>
    public class GeneralRegistrationIdCreateResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 対象項目増減数が0ではありません。
        /// </summary>
        public const string ERROR_0256 = "0256";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public GeneralRegistrationIdCreateResponseResult Result { get; set; }
    }
}
