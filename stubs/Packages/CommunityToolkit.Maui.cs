// 代替 (stand-in): NuGet パッケージ CommunityToolkit.Maui の代わり。
// このレジストリでは配布されていないため、アプリが呼ぶ型とメンバーだけを呼び出し元から書いたもの。
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
    /// <summary>
    /// アプリビルダー拡張
    /// </summary>
    public static class AppBuilderExtensions
    {
        /// <summary>
        /// Community Toolkit を使用する (登録するものはないので、ビルダーをそのまま返す)
        /// </summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder)
        {
            return builder;
        }
    }
}

namespace CommunityToolkit.Maui.Views
{
    /// <summary>
    /// ポップアップ
    /// </summary>
    /// <remarks>XAML のルートにでき、Content を一つ持つ。</remarks>
    public class Popup : ContentView
    {
        /// <summary>
        /// ポップアップの外をタップして閉じられるか
        /// </summary>
        public bool CanBeDismissedByTappingOutsideOfPopup { get; set; } = true;

        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="result">結果 (使われない)</param>
        public void Close(object? result = null)
        {
            Parent = null;
        }
    }

    /// <summary>
    /// ポップアップ表示拡張
    /// </summary>
    public static class PopupExtensions
    {
        /// <summary>
        /// ページの上にポップアップを表示する
        /// </summary>
        public static void ShowPopup<TPopup>(this Page page, TPopup popup) where TPopup : Popup
        {
            // ページを親にして、リソースとバインディングを引き継ぐ
            popup.Parent = page;
        }
    }
}
