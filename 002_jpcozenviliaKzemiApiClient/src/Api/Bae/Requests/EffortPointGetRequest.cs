using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// がんばったねポイント取得Requestクラス
    /// </summary>
    public class EffortPointGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public EffortPointGetRequestParam Params { get; set; }

        /// <summary>
        /// メソッド定義
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "profile.effortPoint.get";
    }
}
