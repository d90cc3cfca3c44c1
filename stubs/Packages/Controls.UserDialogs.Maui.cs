// 代替 (stand-in): NuGet パッケージ Controls.UserDialogs.Maui の代わり。
// このレジストリでは配布されていないため、アプリが呼ぶ型とメンバーだけを呼び出し元から書いたもの。
// 画面を持たないホスト向けに、ローディングとトーストはコンソールへ 1 行ずつ書く。
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

namespace Controls.UserDialogs.Maui
{
    /// <summary>
    /// アプリビルダー拡張
    /// </summary>
    public static class MauiAppBuilderExtensions
    {
        /// <summary>
        /// ユーザーダイアログを使用する (既定値の設定を実行して、ビルダーを返す)
        /// </summary>
        /// <param name="configure">既定値の設定</param>
        public static MauiAppBuilder UseUserDialogs(this MauiAppBuilder builder, Action configure)
        {
            configure();
            return builder;
        }
    }

    /// <summary>
    /// アラート設定
    /// </summary>
    public class AlertConfig
    {
        public static Color DefaultBackgroundColor { get; set; } = Colors.White;
    }

    /// <summary>
    /// トースト表示位置 (先頭の Top が既定)
    /// </summary>
    public enum ToastPosition
    {
        Top,
        Bottom
    }

    /// <summary>
    /// トースト設定
    /// </summary>
    public class ToastConfig
    {
        public static double DefaultCornerRadius { get; set; }

        public string Message { get; set; } = string.Empty;

        public Color? BackgroundColor { get; set; }

        public Color? MessageColor { get; set; }

        public ToastPosition Position { get; set; }

        public string? Icon { get; set; }

        public double CornerRadius { get; set; } = DefaultCornerRadius;

        public TimeSpan Duration { get; set; }
    }

    /// <summary>
    /// ユーザーダイアログ
    /// </summary>
    public interface IUserDialogs
    {
        void ShowLoading(string? title = null);

        void HideHud();

        void ShowToast(ToastConfig config);
    }

    /// <summary>
    /// ユーザーダイアログの共有インスタンス
    /// </summary>
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new ConsoleUserDialogs();

        private sealed class ConsoleUserDialogs : IUserDialogs
        {
            public void ShowLoading(string? title = null)
            {
                Console.WriteLine($"[Loading] {title}");
            }

            public void HideHud()
            {
                Console.WriteLine("[Loading] (hide)");
            }

            public void ShowToast(ToastConfig config)
            {
                var icon = config.Icon == null ? "" : $" [{config.Icon}]";
                // Only the position, duration, icon and message reach the console line; the
                // background colour, message colour and corner radius are ignored, whereas the
                // library's toast is drawn with them.
                Console.WriteLine($"[Toast {config.Position} {config.Duration.TotalMilliseconds:0}ms]{icon} {config.Message}");
            }
        }
    }
}
