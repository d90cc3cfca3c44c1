/*
 * One code entry of the screen display code master, mapped from JSON by System.Text.Json.
 * DisplayRanking is an int, so an absent "displayRanking" key leaves it at 0.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class ScreenDisplayCodeMasterCodeInfo
    {
        /// <summary>
        /// コード
        /// </summary>
        [JsonPropertyName("code")]
        public string Code { get; set; }

        /// <summary>
        /// 値
        /// </summary>
        [JsonPropertyName("value")]
        public string Value { get; set; }

        /// <summary>
        /// 表示順位
        /// </summary>
        [JsonPropertyName("displayRanking")]
        public int DisplayRanking { get; set; }
    }
}
