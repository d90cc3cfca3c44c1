using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// お知らせ設定の項目.
	/// </summary>
	public class NoticeConfigListItem
	{
		/// <summary>
		/// バージョン（既読管理に使用）.
		/// </summary>
		[JsonPropertyName("version")]
		public string Version { get; set; }

		/// <summary>
		/// お知らせページのURL.
		/// </summary>
		[JsonPropertyName("url")]
		public string Url { get; set; }

		/// <summary>
		/// 公開開始日時（yyyy-MM-dd HH:mm:ss）.
		/// </summary>
		[JsonPropertyName("from")]
		public string From { get; set; }
	}
}
