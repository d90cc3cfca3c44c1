namespace jp.co.zenvilia.JukenKisoApp.ViewModels.Data
{
	/// <summary>
	/// ピッカー値
	/// </summary>
	public class PickerValue : FormValue
	{
	}
}
