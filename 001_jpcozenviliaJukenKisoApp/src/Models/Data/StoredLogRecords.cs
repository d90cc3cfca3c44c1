using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Data;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// ストレージに保存するログレコードを表すクラス
    /// </summary>
    public class StoredLogRecords
    {
        /// <summary>
        ///  ログレコード
        /// </summary>
		[JsonPropertyName("logs")]
        public List<LogRecord> Logs { get; set; }
    }
}
