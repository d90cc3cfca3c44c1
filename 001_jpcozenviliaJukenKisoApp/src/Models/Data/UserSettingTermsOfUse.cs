using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// 利用規約関連のユーザ設定.
	/// </summary>
	public class UserSettingTermsOfUse
	{
		/// <summary>
		/// 読んだ利用規約 ID.
		/// </summary>
		[JsonPropertyName("read_version")]
		public string ReadVersion { get; set; }
	}
}
