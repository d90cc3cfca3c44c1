using CommunityToolkit.Maui.Views;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// ポップアップ拡張
/// </summary>
public class ExPopup : Popup
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExPopup()
    {
    }
}
