using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// 学習法設定.
	/// </summary>
	public class StudyMethodConfig
	{
		/// <summary>
		/// 学習法設定リスト.
		/// </summary>
		[JsonPropertyName("study_methods")]
		public List<StudyMethodConfigListItem> StudyMethods { get; set; }
	}
}
