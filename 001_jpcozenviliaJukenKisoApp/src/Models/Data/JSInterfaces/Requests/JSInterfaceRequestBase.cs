using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Requests
{
    /// <summary>
    /// JSインターフェースリクエストを表すクラスの基底クラス
    /// </summary>
    public abstract class JSInterfaceRequestBase
    {
        /// <summary>
        /// 手続き名（派生クラスで JSON 名 "method" として既定値を持つ）
        /// </summary>
        [JsonPropertyName("method")]
        public abstract string Method { get; set; }
    }
}
