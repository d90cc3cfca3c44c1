using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 科目詳細情報(API応答用)
    /// </summary>
    public class ExamDiagEntranceExamSubjectDetailInfoForGet : ExamDiagEntranceExamSubjectDetailInfo
    {

        /// <summary>
        /// 科目詳細名
        /// </summary>
        [JsonPropertyName("subjectDetailName")]
        public string SubjectDetailName { get; set; }

        /// <summary>
        /// 二次試験必須選択科目詳細名
        /// </summary>
        [JsonPropertyName("secondTimeTestMandatorySelectSubjectDetailKubunName")]
        public string SecondTimeTestMandatorySelectSubjectDetailKubunName { get; set; }

        /// <summary>
        ///  センター試験必須選択科目詳細名
        /// </summary>
        [JsonPropertyName("centerTestMandatorySelectSubjectDetailKubunName")]
        public string CenterTestMandatorySelectSubjectDetailKubunName { get; set; }
    }
}
