using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// ローカル通知設定.
	/// </summary>
	public class LocalNotificationConfig
	{
		/// <summary>
		/// ローカル通知設定リスト.
		/// </summary>
		[JsonPropertyName("local_notifications")]
		public List<LocalNotificationConfigListItem> LocalNotifications { get; set; }
	}
}
