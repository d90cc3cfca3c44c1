using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// クラウドアセンブリ用データ一括取得API
    /// </summary>
    public class KzemiVariousGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// クラウドアセンブリKVSテーブルに処理対象のレコードが存在しない
        /// </summary>
        public const string ERROR_0348 = "0348";
        /// <summary>
        /// 存在しない会員IDを指定
        /// </summary>
        public const string ERROR_0032 = "0032";

        /// <summary>
        /// 次回起動日時が不正
        /// </summary>
        public const string ERROR_0212 = "0212";

        /// <summary>
        /// FIT個別カウント変更フラグが不正
        /// </summary>
        public const string ERROR_0211 = "0211";
        /// <summary>
        /// 案スケ使用許諾登録未
        /// </summary>
        public const string ERROR_0120 = "0120";


        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public KzemiVariousGetResponseResult Result { get; set; }
    }
}
