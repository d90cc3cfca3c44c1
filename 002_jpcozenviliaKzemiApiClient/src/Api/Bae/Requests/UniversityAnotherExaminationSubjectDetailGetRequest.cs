using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 他大学入試科目詳細取得リクエストクラス
    /// </summary>
    public class UniversityAnotherExaminationSubjectDetailGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public UniversityAnotherExaminationSubjectDetailGetRequestParam Params { get; set; }

        /// <summary>
        /// method
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "kzemiExaminationDiagnosis.universityAnotherExaminationSubjectDetail.get";
    }

    /// <summary>
    /// 他大学入試科目詳細取得リクエストパラメーター
    /// </summary>
    public class UniversityAnotherExaminationSubjectDetailGetRequestParam
    {
        /// <summary>
        /// ラインコード
        /// </summary>
        [JsonPropertyName("line")]
        public object Line { get; set; }

        /// <summary>
        /// 学年年次コード
        /// </summary>
        [JsonPropertyName("schoolYearCode")]
        public object SchoolYearCode { get; set; }

        /// <summary>
        /// 選択大学情報
        /// </summary>
        [JsonPropertyName("choiceUniversityInformation")]
        public UnivAnotherExamChoiceUnivInfo ChoiceUniversityInformation { get; set; }

        /// <summary>
        /// 選択大学学群情報
        /// </summary>
        [JsonPropertyName("choiceUniversityGroupInformation")]
        public UnivAnotherExamChoiceUnivGroupInfo ChoiceUniversityGroupInformation { get; set; }
    }

    /// <summary>
    /// 他大学入試科目詳細取得リクエストの、選択大学情報格納用オブジェクト
    /// </summary>
    public class UnivAnotherExamChoiceUnivInfo
    {
        /// <summary>
        /// 大学コード
        /// </summary>
        [JsonPropertyName("universityCode")]
        public object UniversityCode { get; set; }

        /// <summary>
        /// 学部コード
        /// </summary>
        [JsonPropertyName("departmentCode")]
        public object DepartmentCode { get; set; }

        /// <summary>
        /// 学科コード
        /// </summary>
        [JsonPropertyName("gakkatCode")]
        public object GakkatCode { get; set; }

        /// <summary>
        /// 日程区分
        /// </summary>
        [JsonPropertyName("scheduleKubun")]
        public object ScheduleKubun { get; set; }

        /// <summary>
        /// 方式区分
        /// </summary>
        [JsonPropertyName("methodKubun")]
        public object MethodKubun { get; set; }
    }

    /// <summary>
    /// 他大学入試科目詳細取得リクエストの、選択大学学群情報格納用オブジェクト
    /// </summary>
    public class UnivAnotherExamChoiceUnivGroupInfo
    {
        /// <summary>
        /// 大学区分
        /// </summary>
        [JsonPropertyName("universityKubun")]
        public object UniversityKubun { get; set; }

        /// <summary>
        /// 大学難易区分
        /// </summary>
        [JsonPropertyName("universityDifficultLevel")]
        public object UniversityDifficultLevel { get; set; }

        /// <summary>
        /// 志望コース
        /// </summary>
        [JsonPropertyName("hopeCourse")]
        public object HopeCourse { get; set; }
    }
}
