namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// ナビゲーション拡張
/// </summary>
public static class NavigationExtension
{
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
