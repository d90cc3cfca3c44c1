using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// 学習法設定の項目.
	/// </summary>
	public class StudyMethodConfigListItem
	{
		/// <summary>
		/// バージョン（既読管理に使用）.
		/// </summary>
		[JsonPropertyName("version")]
		public string Version { get; set; }

		/// <summary>
		/// 学習法ページのURL.
		/// </summary>
		[JsonPropertyName("url")]
		public string Url { get; set; }

		/// <summary>
		/// 公開開始日時（yyyy-MM-dd HH:mm:ss）.
		/// </summary>
		[JsonPropertyName("from")]
		public string From { get; set; }

		/// <summary>
		/// 志望大学区分コード.
		/// </summary>
		[JsonPropertyName("univ_course_cd")]
		public string UnivCourseCd { get; set; }

		/// <summary>
		/// 文理コード.
		/// </summary>
		[JsonPropertyName("bunri_cd")]
		public string BunriCd { get; set; }
	}
}
