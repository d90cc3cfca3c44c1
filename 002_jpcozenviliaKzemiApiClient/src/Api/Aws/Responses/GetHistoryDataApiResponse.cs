/*
 * Response of GetHistoryDataAsync: a summary holding a recent-records list, totals and
 * continuous-effort records, each mapped from its JSON key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses
{
    /// <summary>
    /// Summary stays null if the reply has no "summary" key, so callers should check it before
    /// reading the parts.
    /// </summary>
    public class GetHistoryDataApiResponse : AwsApiJsonResponseBase
    {
        [JsonPropertyName("summary")]
        public GetHistoryDataApiResponseSummary Summary { get; set; }
    }

    /// <summary>
    /// Groups the three parts of the history summary. Each part is deserialized independently, and
    /// any of them may be null when its key is absent.
    /// </summary>
    public class GetHistoryDataApiResponseSummary
    {
        /// <summary>
        /// 直近の記録
        /// - 受験、確認履歴（10問以上）がある問題一覧
        /// - 不明の場合は、空配列を返却
        /// </summary>
        [JsonPropertyName("recently")]
        public List<GetHistoryDataApiResponseRecentData> Recently { get; set; }

        /// <summary>
        /// 合計
        /// </summary>
        [JsonPropertyName("total")]
        public GetHistoryDataApiResponseTotalData Total { get; set; }

        /// <summary>
        /// 継続の記録
        /// </summary>
        [JsonPropertyName("continuousEfforts")]
        public GetHistoryDataApiResponseContinuousEffortsData ContinuousEfforts { get; set; }
    }
}
