/*
 * Shared result payload for the response types; ExecResult starts as "1" unless set otherwise.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses
{
    /// <summary>
    /// JSインターフェースにおけるアプリ実行の結果レスポンスを表すクラス
    /// </summary>
    public class JSInterfaceResponseExecResult
    {
        [JsonPropertyName("execResult")]
        public string ExecResult { get; set; } = "1";
    }
}
