using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Self.Requests
{
    /// <summary>
    /// たままるライト連携 情報同期 - 再生データ作成要求
    /// </summary>
    public class TamamaruSynchroRequest
    {
        /// <summary>
        /// アクセスキー
        /// </summary>
        [JsonPropertyName("accessKey")]
        public string AccessKey { get; set; }

        /// <summary>
        /// 年月番号
        /// </summary>
        [JsonPropertyName("yearMonthNo")]
        public string YearMonthNo { get; set; }

        /// <summary>
        /// 年月情報
        /// </summary>
        [JsonPropertyName("yearMonth")]
        public List<TamamaruSynchroRequestYearMonth> YearMonth { get; set; }

        /// <summary>
        /// 業務日付
        /// </summary>
        [JsonPropertyName("bizDate")]
        public string BizDate { get; set; }

        /// <summary>
        /// 里游id
        /// </summary>
        [JsonPropertyName("userId")]
        public string UserId { get; set; }

        /// <summary>
        /// 契約者回線
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// 学年コード
        /// </summary>
        [JsonPropertyName("schoolYearCode")]
        public string SchoolYearCode { get; set; }

        /// <summary>
        /// 現住所都道府県コード
        /// </summary>
        [JsonPropertyName("residePrefectureCode")]
        public string ResidePrefectureCode { get; set; }

        /// <summary>
        /// ニックネーム
        /// </summary>
        [JsonPropertyName("nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// 中学ハイブリッド受講フラグ
        /// </summary>
        [JsonPropertyName("chuHybridFlag")]
        public string ChuHybridFlag { get; set; }

        /// <summary>
        /// 高校受講開始月
        /// </summary>
        [JsonPropertyName("kouStartMonth")]
        public string KouStartMonth { get; set; }

        /// <summary>
        /// 診断結果情報
        /// </summary>
        [JsonPropertyName("diagnosis")]
        public TamamaruSynchroRequestDiagnosis Diagnosis { get; set; }

        /// <summary>
        /// 志望校
        /// </summary>
        [JsonPropertyName("applyUniversity")]
        public TamamaruSynchroRequestApplyUniversity ApplyUniversity { get; set; }

        /// <summary>
        /// 課題取り組み状況
        /// </summary>
        [JsonPropertyName("task")]
        public TamamaruSynchroRequestTask Task { get; set; }

        /// <summary>
        /// 学校教科日程情報
        /// </summary>
        [JsonPropertyName("school")]
        public TamamaruSynchroRequestSchool School { get; set; }

        /// <summary>
        /// 共通テスト日程
        /// </summary>
        [JsonPropertyName("centerTestDate")]
        public string CenterTestDate { get; set; }

        /// <summary>
        /// 拡張情報
        /// </summary>
        [JsonPropertyName("extentions")]
        public List<TamamaruSynchroRequestExtention> Extentions { get; set; }
    }

    /// <summary>
    /// たままるライト連携 情報同期 - 再生データ作成要求 - 年月
    /// </summary>
    public class TamamaruSynchroRequestYearMonth
    {
        /// <summary>
        /// 年月番号
        /// </summary>
        [JsonPropertyName("yearMonthNo")]
        public string YearMonthNo { get; set; }

        /// <summary>
        /// 年月開始日
        /// </summary>
        [JsonPropertyName("yearMonthStartDay")]
        public string YearMonthStartDay { get; set; }

        /// <summary>
        /// 年月終了日
        /// </summary>
        [JsonPropertyName("yearMonthEndDay")]
        public string YearMonthEndDay { get; set; }

        /// <summary>
        /// 受信状況情報
        /// </summary>
        [JsonPropertyName("communicationSchedule")]
        public List<TamamaruSynchroRequestComSchedule> CommunicationSchedule { get; set; }
    }

    /// <summary>
    /// たままるライト連携 情報同期 - 再生データ作成要求 - 年月 - 受信状況情報
    /// </summary>
    public class TamamaruSynchroRequestComSchedule
    {
        /// <summary>
        /// 受信状況区分
        /// </summary>
        [JsonPropertyName("communicationKbn")]
        public string CommunicationKbn { get; set; }

        /// <summary>
        /// 受信状況開始日
        /// </summary>
        [JsonPropertyName("communicationStartDay")]
        public string CommunicationStartDay { get; set; }

        /// <summary>
        /// 受信状況終了日
        /// </summary>
        [JsonPropertyName("communicationEndDay")]
        public string CommunicationEndDay { get; set; }
    }

    /// <summary>
    /// たままるライト連携 情報同期 - 再生データ作成要求 - 診断結果情報
    /// </summary>
    public class TamamaruSynchroRequestDiagnosis
    {
        /// <summary>
        /// 診断結果情報
        /// </summary>
        [JsonPropertyName("diagnosisResultInformation")]
        public List<DiagnosisResultInformation> DiagnosisResultInformation { get; set; }

        /// <summary>
        /// 模試入力済フラグ
        /// </summary>
        [JsonPropertyName("practiceExamsInputFlag")]
        public string PracticeExamsInputFlag { get; set; }

        /// <summary>
        /// 試験科目入力済フラグ
        /// </summary>
        [JsonPropertyName("examinationSubjectInputFlag")]
        public string ExaminationSubjectInputFlag { get; set; }

        /// <summary>
        /// 当月診断完了フラグ
        /// </summary>
        [JsonPropertyName("currentMonthDiagnosisDoneFlag")]
        public string CurrentMonthDiagnosisDoneFlag { get; set; }
    }

    /// <summary>
    /// たままるライト連携 情報同期 - 再生データ作成要求 - 志望校
    /// </summary>
    public class TamamaruSynchroRequestApplyUniversity
    {
        /// <summary>
        /// 志望選定確定フラグ
        /// </summary>
        [JsonPropertyName("choiceUniversityDecisionFlg")]
        public string ChoiceUniversityDecisionFlg { get; set; }

        /// <summary>
        /// 志望校情報
        /// </summary>
        [JsonPropertyName("choiceUniversityInformation")]
        public List<TamamaruSynchroRequestChoiceUniversityInformation> ChoiceUniversityInformation { get; set; }

        /// <summary>
        /// 志望校グループ情報
        /// </summary>
        [JsonPropertyName("choiceUniversityGroupInformation")]
        public TamamaruSynchroRequestChoiceUniversityGroupInformation ChoiceUniversityGroupInformation { get; set; }
    }

    /// <summary>
    /// たままるライト連携 情報同期 - 再生データ作成要求 - 志望校 - 志望校グループ情報
    /// </summary>
    public class TamamaruSynchroRequestChoiceUniversityGroupInformation
    {
        /// <summary>
        /// 道府県地域
        /// </summary>
        [JsonPropertyName("prefectureArea")]
        public string PrefectureArea { get; set; }

        /// <summary>
        /// 道府県地域名
        /// </summary>
        [JsonPropertyName("prefectureAreaName")]
        public string PrefectureAreaName { get; set; }

        /// <summary>
        /// 志望校グループ区分
        /// </summary>
        [JsonPropertyName("choiceUniversityGroupKubun")]
        public string ChoiceUniversityGroupKubun { get; set; }

        /// <summary>
        /// 志望校グループ区分名
        /// </summary>
        [JsonPropertyName("choiceUniversityGroupKubunName")]
        public string ChoiceUniversityGroupKubunName { get; set; }

        /// <summary>
        /// 大学難易度
        /// </summary>
        [JsonPropertyName("universityDifficultLevel")]
        public string UniversityDifficultLevel { get; set; }

        /// <summary>
        /// 大学難易度名
        /// </summary>
        [JsonPropertyName("universityDifficultLevelName")]
        public string UniversityDifficultLevelName { get; set; }

        /// <summary>
        /// 文理
        /// </summary>
        [JsonPropertyName("hopeCourse")]
        public string HopeCourse { get; set; }

        /// <summary>
        /// 文理名
        /// </summary>
        [JsonPropertyName("hopeCourseName")]
        public string HopeCourseName { get; set; }
    }

    /// <summary>
    /// たままるライト連携 情報同期 - 再生データ作成要求 - 志望校 - 志望校情報
    /// </summary>
    public class TamamaruSynchroRequestChoiceUniversityInformation
    {
        /// <summary>
        /// 志望校区分
        /// </summary>
        [JsonPropertyName("choiceUniversityKubun")]
        public string ChoiceUniversityKubun { get; set; }

        /// <summary>
        /// 志望校区分名
        /// </summary>
        [JsonPropertyName("choiceUniversityKubunName")]
        public string ChoiceUniversityKubunName { get; set; }

        /// <summary>
        /// 大学コード
        /// </summary>
        [JsonPropertyName("universityCode")]
        public string UniversityCode { get; set; }

        /// <summary>
        /// 大学名
        /// </summary>
        [JsonPropertyName("universityName")]
        public string UniversityName { get; set; }

        /// <summary>
        /// 学部学科コード
        /// </summary>
        [JsonPropertyName("departmentCode")]
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 学部名
        /// </summary>
        [JsonPropertyName("departmentName")]
        public string DepartmentName { get; set; }
    }

    /// <summary>
    /// たままるライト連携 情報同期 - 再生データ作成要求 - 課題取り組み状況
    /// </summary>
    public class TamamaruSynchroRequestTask
    {
        /// <summary>
        /// 昨日やった問題数
        /// </summary>
        [JsonPropertyName("yesterdayDoneCount")]
        public string YesterdayDoneCount { get; set; }
    }
}
