using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 汎用デバイストークンDB登録API
    /// </summary>
    public class GeneralDeviceTokenCreateResponse : BaeApiResponseBase
    {
        //-------------------------------------------
        // レスポンスif
        //-------------------------------------------
        /// <summary>
        /// 対象項目増減数が0
        /// </summary>
        public const string ERROR_0121 = "0121";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public GeneralDeviceTokenCreateResponseResult Result { get; set; }
    }
}
