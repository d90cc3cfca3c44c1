using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 業務日付取得のリクエストを保持するクラス
    /// </summary>
    public class BizDateGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// 呼び出すAPI名
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method { get; } = "common.bizDate.get";

        /// <summary>
        /// リクエストパラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public BizDateGetRequestParam Params { get; set; }
    }
}
