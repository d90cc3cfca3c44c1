using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// カレンダーマスタ取得リクエストパラメーター
    /// </summary>
    public class CalendarMasterGetRequestParam
    {
        /// <summary>
        /// ラインコード
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// 月番号
        /// (オプション)
        /// </summary>
        [JsonPropertyName("monthNo")]
        public string MonthNo { get; set; }

        /// <summary>
        /// 抽出開始日
        /// (オプション)
        /// </summary>
        [JsonPropertyName("startDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// 抽出終了日
        /// (オプション)
        /// </summary>
        [JsonPropertyName("endDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// 配信区分
        /// </summary>
        [JsonPropertyName("deliveryKubun")]
        public string DeliveryKubun { get; set; }

        /// <summary>
        /// カレンダー区分
        /// </summary>
        [JsonPropertyName("calendarKubun")]
        public string CalendarKubun { get; set; }
    }
}
