namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Internal;

/// <summary>
/// 表示中ページの取得拡張
/// </summary>
public static class CurrentPageExtension
{
    /// <summary>
    /// 最前面に表示中のコンテンツページを取得する
    /// </summary>
    /// <param name="navigation">ナビゲーション</param>
    /// <param name="currentPage">表示中のページ</param>
    /// <returns>取得できた場合は true</returns>
    public static bool TryGetCurrentPage(this INavigation navigation, out ContentPage currentPage)
    {
        // The top modal covers everything else; without one, the top of the navigation stack is
        // shown. Navigation and tabbed pages are unwrapped down to the page they show.
        var page = navigation?.ModalStack?.LastOrDefault() ?? navigation?.NavigationStack?.LastOrDefault();
        while (page is NavigationPage || page is TabbedPage)
        {
            page = page is NavigationPage navigationPage ? navigationPage.CurrentPage : ((TabbedPage)page).CurrentPage;
        }
        currentPage = page as ContentPage;
        return currentPage != null;
    }
}
