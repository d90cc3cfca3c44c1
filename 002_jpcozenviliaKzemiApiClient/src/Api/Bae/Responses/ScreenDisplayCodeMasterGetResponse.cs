using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 画面表示コードマスタ情報情報取得のレスポンスを保持するクラス
    /// </summary>
    public class ScreenDisplayCodeMasterGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 該当情報無し
        /// </summary>
        public const string ERROR_0273 = "0273";

        /// <summary>
        /// 不正な入力値です(画面ID)
        /// </summary>
        public const string ERROR_0274 = "0274";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public ScreenDisplayCodeMasterGetResponseResult Result { get; set; }
    }
}
