namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// ナビゲーション拡張
/// </summary>
public static class NavigationExtension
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

    /// <summary>
    /// 最前面のページを指定のページに置き換える（戻るで置き換え前のページに戻らない）
    /// </summary>
    /// <param name="navigation">ナビゲーション</param>
    /// <param name="page">表示するページ</param>
    public static async Task ReplaceAsync(this INavigation navigation, Page page)
    {
        var previousPage = navigation.NavigationStack.LastOrDefault();
        await navigation.PushAsync(page);
        // The old page is removed only after the new one is shown, so the stack is never empty.
        if (previousPage != null)
        {
            navigation.RemovePage(previousPage);
        }
    }

    /// <summary>
    /// モーダルをすべて閉じる
    /// </summary>
    /// <param name="navigation">ナビゲーション</param>
    public static async Task PopAllModalAsync(this INavigation navigation)
    {
        while (navigation.ModalStack.Count > 0)
        {
            await navigation.PopModalAsync();
        }
    }
}
