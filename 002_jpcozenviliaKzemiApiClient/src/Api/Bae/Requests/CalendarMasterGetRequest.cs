using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// カレンダーマスター取得API
    /// </summary>
    public class CalendarMasterGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// 呼び出すAPI名
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method { get; } = "comunication.calendarMaster.get";

        /// <summary>
        /// リクエストパラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public CalendarMasterGetRequestParam Params { get; set; }
    }
}
