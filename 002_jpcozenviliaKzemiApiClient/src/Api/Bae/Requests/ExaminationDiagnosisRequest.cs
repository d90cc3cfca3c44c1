using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 合格圏診断(ｅセミナ共通) BFF-API リクエストクラス
    /// </summary>
    public class ExaminationDiagnosisRequest : BaeApiRequestBase
    {
        /// <summary>
        /// リクエストパラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public ExaminationDiagnosisRequestParams Params { get; set; }

        /// <summary>
        /// リクエストメソッド
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "kzemiExaminationDiagnosis.examination.diagnosis";
    }

    /// <summary>
    /// 合格圏診断(ｅセミナ共通) BFF-API リクエストパラメータクラス
    /// </summary>
    public class ExaminationDiagnosisRequestParams
    {
        /// <summary>
        /// 会員ID
        /// </summary>
        [JsonPropertyName("memberID")]
        public string MemberID { get; set; }

        /// <summary>
        /// ラインコード
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// 学年年次コード
        /// </summary>
        [JsonPropertyName("schoolYearCode")]
        public string SchoolYearCode { get; set; }

        /// <summary>
        /// 診断開始位置
        /// </summary>
        [JsonPropertyName("diagnosisStartPosition")]
        public string DiagnosisStartPosition { get; set; }

        /// <summary>
        /// 選択大学情報
        /// </summary>
        [JsonPropertyName("choiceUniversityInformation")]
        public ExamDiagChoiceUnivInfo ChoiceUniversityInformation { get; set; }

        /// <summary>
        /// 選択大学学群情報
        /// </summary>
        [JsonPropertyName("choiceUniversityGroupInformation")]
        public ExamDiagChoiceUnivGroupInfo ChoiceUniversityGroupInformation { get; set; }

        /// <summary>
        /// 併願校情報
        /// </summary>
        [JsonPropertyName("applyMultipleSchoolsUniversityInformation")]
        public ExamDiagApplyMultipleSchoolsUnivInfo ApplyMultipleSchoolsUniversityInformation { get; set; }

        /// <summary>
        /// 診断入試科目詳細情報
        /// </summary>
        [JsonPropertyName("diagnosisEntranceExamSubjectDetailInformation")]
        public List<ExamDiagEntranceExamSubjectInfo> DiagnosisEntranceExamSubjectDetailInformation { get; set; }

        /// <summary>
        /// 評定情報
        /// </summary>
        [JsonPropertyName("assessmentInformation")]
        public ExamDiagAssessInfo AssessmentInformation { get; set; }

        /// <summary>
        /// 強弱科目情報
        /// </summary>
        [JsonPropertyName("strongWeakInformation")]
        public List<ExamDiagStrongWeakInfo> StrongWeakInformation { get; set; }
    }
}
