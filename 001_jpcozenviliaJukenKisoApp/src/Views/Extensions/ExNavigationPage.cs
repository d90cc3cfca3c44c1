namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// ナビゲーションページ拡張
/// </summary>
public class ExNavigationPage : NavigationPage
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExNavigationPage()
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="root">ルートページ</param>
    public ExNavigationPage(Page root)
        : base(root)
    {
    }
}
