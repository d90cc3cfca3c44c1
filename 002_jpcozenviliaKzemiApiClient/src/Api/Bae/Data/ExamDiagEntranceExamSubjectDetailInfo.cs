using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目詳細情報(CD)
    /// </summary>
    public class ExamDiagEntranceExamSubjectDetailInfo
    {
        /// <summary>
        /// 科目詳細コード
        /// </summary>
        [JsonPropertyName("subjectDetailCode")]
        public string SubjectDetailCode { get; set; }

        /// <summary>
        ///  二次試験利用フラグ
        /// </summary>
        [JsonPropertyName("secondTimeTestUseFlag")]
        public string SecondTimeTestUseFlag { get; set; }

        /// <summary>
        /// 二次試験必須選択科目詳細区分
        /// </summary>
        [JsonPropertyName("secondTimeTestMandatorySelectSubjectDetailKubun")]
        public string SecondTimeTestMandatorySelectSubjectDetailKubun { get; set; }

        /// <summary>
        /// センター試験利用フラグ
        /// </summary>
        [JsonPropertyName("centerTestUseFlag")]
        public string CenterTestUseFlag { get; set; }

        /// <summary>
        /// センター試験必須選択科目詳細区分
        /// </summary>
        [JsonPropertyName("centerTestMandatorySelectSubjectDetailKubun")]
        public string CenterTestMandatorySelectSubjectDetailKubun { get; set; }
    }
}
