using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// まちがえ中箇所の表示設定.
    /// </summary>
    public class UserSettingCourseNigateConfig
    {
        /// <summary>
        /// コースコード
        /// </summary>
        [JsonPropertyName("course_cd")]
        public string CourseCd { get; set; }

        /// <summary>
        /// まちがえ中絞り込みフラグ ("1" TRUE / "0" FALSE).
        /// </summary>
        [JsonPropertyName("nigate_filter_flg")]
        public string NigateFilterFlg { get; set; }
    }
}
