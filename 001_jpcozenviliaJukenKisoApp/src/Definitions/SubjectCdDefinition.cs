using Microsoft.Maui.Graphics;

namespace jp.co.zenvilia.JukenKisoApp.Definitions
{
    /// <summary>
    /// 教科コードの定義
    /// </summary>
    public static class SubjectCdDefinition
    {
        /// <summary>
        /// 教科ごとの表示色（E:英語、M:数学、J:国語、R:理科、S:社会）
        /// </summary>
        public static readonly IDictionary<string, Color> SubjectColorMap = new Dictionary<string, Color>
        {
            { "E", Color.FromArgb("#E8382F") },
            { "M", Color.FromArgb("#2F7FE8") },
            { "J", Color.FromArgb("#E88A2F") },
            { "R", Color.FromArgb("#2FAE5C") },
            { "S", Color.FromArgb("#8A5CC9") },
        };

        /// <summary>
        /// 教科ごとの薄い表示色（SubjectColorMap と同じキーを持つこと）
        /// </summary>
        public static readonly IDictionary<string, Color> SubjectLightColorMap = new Dictionary<string, Color>
        {
            { "E", Color.FromArgb("#FFECEB") },
            { "M", Color.FromArgb("#EBF3FF") },
            { "J", Color.FromArgb("#FFF3E6") },
            { "R", Color.FromArgb("#E8F7ED") },
            { "S", Color.FromArgb("#F3EDFA") },
        };
    }
}
