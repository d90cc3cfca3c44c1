// 代替 (stand-in): NuGet パッケージ Maui.FixesAndWorkarounds の代わり。
// このレジストリでは配布されていないため、アプリが呼ぶ型とメンバーだけを呼び出し元から書いたもの。
using Microsoft.Maui.Hosting;

namespace Maui.FixesAndWorkarounds
{
    /// <summary>
    /// アプリビルダー拡張
    /// </summary>
    public static class MauiAppBuilderExtensions
    {
        /// <summary>
        /// タブページの不具合回避を設定する (回避する端末側の不具合がないので、ビルダーをそのまま返す)
        /// </summary>
        public static MauiAppBuilder ConfigureTabbedPageWorkarounds(this MauiAppBuilder builder)
        {
            return builder;
        }
    }
}
