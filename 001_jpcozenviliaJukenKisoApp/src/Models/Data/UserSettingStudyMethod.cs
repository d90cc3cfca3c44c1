using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// 学習法関連のユーザ設定.
	/// </summary>
	public class UserSettingStudyMethod
	{
		/// <summary>
		/// 読んだ学習ルール ID.
		/// </summary>
		[JsonPropertyName("read_version")]
		public string ReadVersion { get; set; }

		/// <summary>
		/// 選択した大学･学科コード.
		/// </summary>
		[JsonPropertyName("univ_course_cd")]
		public string UnivCourseCd { get; set; }

		/// <summary>
		/// 選択した分野の分類コード.
		/// </summary>
		[JsonPropertyName("bunri_cd")]
		public string BunriCd { get; set; }
	}
}
