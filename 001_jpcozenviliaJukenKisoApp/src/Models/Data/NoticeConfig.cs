/*
 * JSON root holding the list of notice entries under "notices".
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// お知らせ設定.
	/// </summary>
	public class NoticeConfig
	{
		[JsonPropertyName("notices")]
		public List<NoticeConfigListItem> Notices { get; set; }
	}
}
