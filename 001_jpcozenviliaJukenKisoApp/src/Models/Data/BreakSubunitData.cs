using System.Collections.Generic;
using System.Text.Json.Serialization;

//  記録ファイル管理用データモデルクラス
namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    /// <summary>
    /// 未回答の小単元情報クラス
    /// </summary>
    public class BreakSubunitData
    {
        //  インスタンスプロパティ
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subject_cd")]
        public string SubjectCd { get; set; }
        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subject_name")]
        public string SubjectName { get; set; }
        /// <summary>
        /// コースコード
        /// </summary>
        [JsonPropertyName("course_cd")]
        public string CourseCd { get; set; }
        /// <summary>
        /// コース名
        /// </summary>
        [JsonPropertyName("course_name")]
        public string CourseName { get; set; }
        /// <summary>
        /// 単元コード
        /// </summary>
        [JsonPropertyName("unit_cd")]
        public string UnitCd { get; set; }
        /// <summary>
        /// 単元名
        /// </summary>
        [JsonPropertyName("unit_name")]
        public string UnitName { get; set; }
        /// <summary>
        /// 小単元コード
        /// </summary>
        [JsonPropertyName("subunit_cd")]
        public string SubunitCd { get; set; }
        /// <summary>
        /// 小単元名
        /// </summary>
        [JsonPropertyName("subunit_name")]
        public string SubunitName { get; set; }
        /// <summary>
        /// 未クリアの問題のみ
        /// </summary>
        [JsonPropertyName("only_not_clear")]
        public bool OnlyNotClear { get; set; }
        /// <summary>
        /// 現在の問題コード
        /// </summary>
        [JsonPropertyName("current_question_cd")]
        public string CurrentQuestionCd { get; set; }
        /// <summary>
        /// 問題一覧
        /// </summary>
        [JsonPropertyName("questions")]
        public List<BreakSubunitQuestion> Questions { get; set; }
    }
}
