using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// お知らせ関連のユーザ設定.
	/// </summary>
	public class UserSettingNotice
	{
		/// <summary>
		/// 読んだお知らせ ID.
		/// </summary>
		[JsonPropertyName("read_version")]
		public string ReadVersion { get; set; }
	}
}
