using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 画面表示コードマスタ情報情報取得APIのレスポンス結果
    /// </summary>
    public class ScreenDisplayCodeMasterGetResponseResult
    {
        /// <summary>
        /// 画面表示コードマスタ情報情報
        /// </summary>
        [JsonPropertyName("screenDisplayCodeMasterInformation")]
        public List<ScreenDisplayCodeMasterInfo> ScreenDisplayCodeMasterInformation { get; set; }
    }
}
