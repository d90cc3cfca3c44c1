using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 汎用コンテンツ取得リクエストクラス
    /// </summary>
    public class GeneralContentsGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public GeneralContentsGetRequestParam Params { get; set; }

        /// <summary>
        /// メソッド定義
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "common.generalContents.get";
    }

    /// <summary>
    /// 汎用コンテンツ取得リクエストパラメータ
    /// </summary>
    public class GeneralContentsGetRequestParam
    {
        /// <summary>
        /// アプリケーションID
        /// 取得するコンテンツ情報のアプリケーションID
        /// </summary>
        [JsonPropertyName("appliID")]
        public string AppliID { get; set; }

        /// <summary>
        /// キー定義1
        /// アプリケーションIDで定義されたキー定義[1]の値
        /// </summary>
        [JsonPropertyName("key1")]
        public string Key1 { get; set; }

        /// <summary>
        /// キー定義2
        /// アプリケーションIDで定義されたキー定義[2]の値
        /// （指定時のみ）
        /// </summary>
        [JsonPropertyName("key2")]
        public string Key2 { get; set; }

        /// <summary>
        /// キー定義3
        /// アプリケーションIDで定義されたキー定義[3]の値
        /// (指定時のみ）
        /// </summary>
        [JsonPropertyName("key3")]
        public string Key3 { get; set; }
    }
}
