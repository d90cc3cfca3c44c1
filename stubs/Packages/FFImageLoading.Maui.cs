// 代替 (stand-in): NuGet パッケージ FFImageLoading.Maui の代わり。
// このレジストリでは配布されていないため、アプリが呼ぶ型とメンバーだけを呼び出し元から書いたもの。
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace FFImageLoading.Maui
{
    /// <summary>
    /// キャッシュ付き画像 (画面を持たないホストでは描画しないビュー)
    /// </summary>
    public class CachedImage : View
    {
    }

    /// <summary>
    /// アプリビルダー拡張
    /// </summary>
    public static class MauiAppBuilderExtensions
    {
        /// <summary>
        /// FFImageLoading を使用する (登録するものはないので、ビルダーをそのまま返す)
        /// </summary>
        public static MauiAppBuilder UseFFImageLoading(this MauiAppBuilder builder)
        {
            return builder;
        }
    }
}
