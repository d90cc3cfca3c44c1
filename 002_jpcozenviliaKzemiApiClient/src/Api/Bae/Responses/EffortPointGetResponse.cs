/*
 * Response type for the effort-point check, adding two error codes and a typed result to the
 * shared response base.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 学習量付与確認API
    /// </summary>
    public class EffortPointGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// Kept as a string so the leading zeros in "0004" survive.
        /// </summary>
        public const string ERROR_0004 = "0004";

        /// <summary>
        /// 対象付与念押し増減数が0ではない場合
        /// </summary>
        public const string ERROR_0178 = "0178";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public EffortPointGetResponseResult Result { get; set; }
    }
}
