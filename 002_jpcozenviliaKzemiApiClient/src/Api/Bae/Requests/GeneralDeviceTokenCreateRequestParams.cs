using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// デバイストークン登録のリクエストパラメータを保持するクラス
    /// </summary>
    public class GeneralDeviceTokenCreateRequestParams
    {
        /// <summary>
        /// 会員ID
        /// </summary>
        [JsonPropertyName("memberID")]
        public string MemberID { get; set; }

        /// <summary>
        /// LINE
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// アプリケーションID
        /// </summary>
        [JsonPropertyName("appliID")]
        public string AppliID { get; set; }

        /// <summary>
        /// デバイストークン
        /// </summary>
        [JsonPropertyName("deviceToken")]
        public string DeviceToken { get; set; }
    }
}
