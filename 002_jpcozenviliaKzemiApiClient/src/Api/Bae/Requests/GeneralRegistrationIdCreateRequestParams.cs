using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 登録ID登録のリクエストパラメータを保持するクラス
    /// </summary>
    public class GeneralRegistrationIdCreateRequestParams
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
        /// 登録ID
        /// </summary>
        [JsonPropertyName("registrationID")]
        public string RegistrationID { get; set; }
    }
}
