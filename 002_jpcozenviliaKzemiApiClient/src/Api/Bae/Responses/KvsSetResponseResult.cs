using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// Kvs作成のレスポンス結果
    /// </summary>
    public class KvsSetResponseResult
    {
        /// <summary>
        /// 登録結果
        /// </summary>
        [JsonPropertyName("regRst")]
        public string RegRst { get; set; }
    }
}
