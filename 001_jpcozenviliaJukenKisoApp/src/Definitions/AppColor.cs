using Microsoft.Maui.Graphics;

namespace jp.co.zenvilia.JukenKisoApp.Definitions
{
    /// <summary>
    /// アプリ共通の色定義
    /// </summary>
    public static class AppColor
    {
        /// <summary>
        /// 白
        /// </summary>
        public static readonly Color White = Color.FromArgb("#FFFFFF");

        /// <summary>
        /// 透明
        /// </summary>
        public static readonly Color Transparent = Colors.Transparent;

        /// <summary>
        /// アプリのメインカラー（赤）
        /// </summary>
        public static readonly Color PrimaryRed = Color.FromArgb("#E8382F");

        /// <summary>
        /// 文字色（黒）
        /// </summary>
        public static readonly Color TextBlack = Color.FromArgb("#333333");

        /// <summary>
        /// 背景色（グレー）
        /// </summary>
        public static readonly Color BackgroundGray = Color.FromArgb("#F2F2F2");

        //===========================================================
        // 達成率パネル（未取組・50%未満：赤、50%以上：黄、100%：青）
        //===========================================================

        /// <summary>
        /// 達成率パネル：赤（文字）
        /// </summary>
        public static readonly Color SubunitPanelProgressRed = Color.FromArgb("#E8382F");

        /// <summary>
        /// 達成率パネル：薄い赤（背景）
        /// </summary>
        public static readonly Color SubunitPanelProgressLightRed = Color.FromArgb("#FFECEB");

        /// <summary>
        /// 達成率パネル：黄（文字）
        /// </summary>
        public static readonly Color SubunitPanelProgressYellow = Color.FromArgb("#C98A00");

        /// <summary>
        /// 達成率パネル：薄い黄（背景）
        /// </summary>
        public static readonly Color SubunitPanelProgressLightYellow = Color.FromArgb("#FFF5D6");

        /// <summary>
        /// 達成率パネル：薄い青（背景、文字は白）
        /// </summary>
        public static readonly Color SubunitPanelProgressLightBlue = Color.FromArgb("#4A90E2");
    }
}
