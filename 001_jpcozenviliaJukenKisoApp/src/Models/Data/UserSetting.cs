/*
 * Root of the per-user settings saved as JSON. It groups terms-of-use, notice and study-method
 * read state, per-course nigate filter flags and break-subunit data under snake_case keys.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// ユーザ設定情報. JSON で保存するモデル.
    /// </summary>
    public class UserSetting
    {
        /// <summary>
        /// 利用規約関連のユーザ設定.
        /// </summary>
        [JsonPropertyName("terms_of_use")]
        public UserSettingTermsOfUse TermsOfUse { get; set; }

        /// <summary>
        /// お知らせ関連のユーザ設定.
        /// </summary>
        [JsonPropertyName("notice")]
        public UserSettingNotice Notice { get; set; }

        /// <summary>
        /// 学習法関連のユーザ設定.
        /// </summary>
        [JsonPropertyName("study_method")]
        public UserSettingStudyMethod StudyMethod { get; set; }

        /// <summary>
        /// まちがえ中箇所の表示設定.
        /// </summary>
        [JsonPropertyName("course_nigate_config")]
        public List<UserSettingCourseNigateConfig> CourseNigateConfig { get; set; }

        /// <summary>
        /// Kept under "break_subunit"; this and the other members stay null when a saved file lacks
        /// their key.
        /// </summary>
        [JsonPropertyName("break_subunit")]
        public BreakSubunitData BreakSubunit { get; set; }
    }
}
