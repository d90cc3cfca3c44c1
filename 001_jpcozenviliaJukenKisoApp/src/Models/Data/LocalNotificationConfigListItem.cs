namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
	/// <summary>
	/// ローカル通知設定の項目.
	/// 通知の予約は端末側で行うため、アプリ共通のコードから参照する項目はない.
	/// </summary>
	public class LocalNotificationConfigListItem
	{
	}
}
