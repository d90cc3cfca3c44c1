using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// 学習データの達成度の閾値.
	/// </summary>
	public class AchievementThresholdItem
	{
		/// <summary>
		/// 達成度項目（HistoryDataModel のキー）.
		/// </summary>
		[JsonPropertyName("achievement_item")]
		public string AchievementItem { get; set; }

		/// <summary>
		/// 閾値（この値以上で達成）.
		/// </summary>
		[JsonPropertyName("threshold")]
		public int Threshold { get; set; }
	}
}
