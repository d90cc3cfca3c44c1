/*
 * Sets up a navigation page whose iOS status bar stays visible and whose modal pages present full
 * screen. Each of the three constructors, whether parameterless or wrapping a root BasePage or
 * BaseTabbedPage, applies the same settings after the base constructor has run.
 */
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

/// <summary>
/// ベースとなるナビゲーションページ.
/// </summary>
public class BaseNavigationPage : ExNavigationPage
{
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public BaseNavigationPage()
    {
        SetPlatformConfiguration();
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public BaseNavigationPage(BasePage basePage)
        : base(basePage)
    {
        SetPlatformConfiguration();
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="baseTabbedPage"></param>
    public BaseNavigationPage(BaseTabbedPage baseTabbedPage)
        : base(baseTabbedPage)
    {
        SetPlatformConfiguration();
    }

    /// <summary>
    /// ネイティブ側のステータスバー関連設定.
    /// </summary>
    private void SetPlatformConfiguration()
    {
        // iOS
        this.On<iOS>().SetPrefersStatusBarHidden(StatusBarHiddenMode.False);
        // Status bar text switches between light and dark to match the luminosity of the
        // navigation bar's text, so it stays legible on the bar.
        this.On<iOS>().SetStatusBarTextColorMode(StatusBarTextColorMode.MatchNavigationBarTextLuminosity);

        // モーダルビューで full screen を設定
        this.On<iOS>().SetModalPresentationStyle(UIModalPresentationStyle.FullScreen);
    }
}
