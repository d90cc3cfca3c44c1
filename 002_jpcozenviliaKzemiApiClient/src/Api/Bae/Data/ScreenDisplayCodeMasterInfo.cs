/*
 * Groups code entries under one display class. CodeInformation holds the entries in deserialized
 * order, with no sorting by DisplayRanking here.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class ScreenDisplayCodeMasterInfo
    {
        /// <summary>
        /// 表示区分
        /// </summary>
        [JsonPropertyName("displayClass")]
        public string DisplayClass { get; set; }

        /// <summary>
        /// コード情報
        /// </summary>
        [JsonPropertyName("codeInformation")]
        public IList<ScreenDisplayCodeMasterCodeInfo> CodeInformation { get; set; }
    }
}
