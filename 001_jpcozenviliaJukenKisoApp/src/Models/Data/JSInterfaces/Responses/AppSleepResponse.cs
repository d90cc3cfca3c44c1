/*
 * Reply body for app.sleep, wrapping the shared exec-result object, which stays null until
 * assigned.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses
{
    /// <summary>
    /// 動作確認ツールからのリクエストでアプリ側にリクエストした
    /// アプリをスリープするためのレスポンスを表すクラス
    /// </summary>
    public class AppSleepResponse : JSInterfaceResponseBase
    {
        [JsonPropertyName("result")]
        public JSInterfaceResponseExecResult Result { get; set; }
    }
}
