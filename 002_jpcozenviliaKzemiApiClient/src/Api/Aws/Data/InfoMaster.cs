using System.Text.Json.Serialization;


namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Data
{
    /// <summary>
    /// 中断中単元情報
    /// </summary>
    public class BreakSubunit
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCd")]
        public string? SubjectCd { get; set; }

        /// <summary>
        /// コースコード
        /// </summary>
        [JsonPropertyName("courseCd")]
        public string? CourseCd { get; set; }

        /// <summary>
        /// 単元コード
        /// </summary>
        [JsonPropertyName("unitCd")]
        public string? UnitCd { get; set; }

        /// <summary>
        /// 小単元コード
        /// </summary>
        [JsonPropertyName("subunitCd")]
        public string? SubunitCd { get; set; }
    }

    /// <summary>
    /// 模試情報データ - 基礎データ
    /// </summary>
    public class ExamInfoBase
    {
        /// <summary>
        /// 模試コード
        /// </summary>
        [JsonPropertyName("examCd")]
        public string? ExamCd { get; set; }

        /// <summary>
        /// 模試名
        /// </summary>
        [JsonPropertyName("examName")]
        public string? ExamName { get; set; }

        /// <summary>
        /// 試験時間
        /// </summary>
        [JsonPropertyName("timeLimit")]
        public int TimeLimit { get; set; }

        /// <summary>
        /// 最終実施日
        /// </summary>
        [JsonPropertyName("lastDoneDate")]
        public string? LastDoneDate { get; set; }

        /// <summary>
        /// 取り組み時間
        /// </summary>
        [JsonPropertyName("workingTime")]
        public int? WorkingTime { get; set; }
    }

    /// <summary>
    /// 模試情報データ - 概略
    /// </summary>
    public class ExamInfoSummaryData : ExamInfoBase
    {
        /// <summary>
        /// 模試実施期間FROM
        /// </summary>
        [JsonPropertyName("termFrom")]
        public string? TermFrom { get; set; }

        /// <summary>
        /// 模試実施期間TO
        /// </summary>
        [JsonPropertyName("termTo")]
        public string? TermTo { get; set; }

        /// <summary>
        /// 問題数
        /// </summary>
        [JsonPropertyName("questionCount")]
        public int? QuestionCount { get; set; }

        /// <summary>
        /// 正解数
        /// </summary>
        [JsonPropertyName("correctCount")]
        public int? CorrectCount { get; set; }
    }

    /// <summary>
    /// 模試情報データ - 詳細
    /// </summary>
    public class ExamInfoDetailData : ExamInfoBase
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCd")]
        public string? SubjectCd { get; set; }

        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string? SubjectName { get; set; }

        /// <summary>
        /// 予習シリ科目
        /// </summary>
        [JsonPropertyName("studyCastSubject")]
        public string? StudyCastSubject { get; set; }

        /// <summary>
        /// Null when the response has no "questions" key, so callers must check before iterating.
        /// The display order comes from each item's QuestionOrder, and the shown code does not sort
        /// the list by it.
        /// </summary>
        [JsonPropertyName("questions")]
        public List<ExamQuestionDetail>? Questions { get; set; }
    }

    /// <summary>
    /// 模試アドバイス情報データ - 問題
    /// </summary>
    public class ExamQuestion
    {
        /// <summary>
        /// 問題コード
        /// </summary>
        [JsonPropertyName("questionCd")]
        public string? QuestionCd { get; set; }

        /// <summary>
        /// 正誤区分（正解：1　不正解：0）
        /// </summary>
        [JsonPropertyName("result")]
        public int Result { get; set; }

        /// <summary>
        /// 選択したカテゴリID
        /// </summary>
        [JsonPropertyName("userAnswer")]
        public string? UserAnswer { get; set; }
    }

    /// <summary>
    /// 模試情報データ - 問題詳細
    /// </summary>
    public class ExamQuestionDetail
    {
        /// <summary>
        /// 問題コード
        /// </summary>
        [JsonPropertyName("questionCd")]
        public string? QuestionCd { get; set; }

        /// <summary>
        /// 問題名
        /// </summary>
        [JsonPropertyName("questionTitle")]
        public string? QuestionTitle { get; set; }

        /// <summary>
        /// 出題順
        /// </summary>
        [JsonPropertyName("questionOrder")]
        public int QuestionOrder { get; set; }

        /// <summary>
        /// コンテンツ文字列
        /// </summary>
        [JsonPropertyName("filePath")]
        public string? FilePath { get; set; }

        /// <summary>
        /// 全国正解率
        /// </summary>
        [JsonPropertyName("correctRate")]
        public double CorrectRate { get; set; }

        /// <summary>
        /// 正誤区分（正解：1　不正解：0）
        /// </summary>
        [JsonPropertyName("result")]
        public int? Result { get; set; }

        /// <summary>
        /// 選択したカテゴリID
        /// </summary>
        [JsonPropertyName("userAnswer")]
        public string? UserAnswer { get; set; }

        /// <summary>
        /// 最終実施日時
        /// </summary>
        [JsonPropertyName("lastDoneDate")]
        public string? LastDoneDate { get; set; }
    }

    /// <summary>
    /// 模試情報データ - 大学マスタ
    /// </summary>
    public class ExamSearchUnivMasterUnivInfo
    {
        /// <summary>
        /// 大学コード
        /// </summary>
        [JsonPropertyName("univCd")]
        public string? UnivCd { get; set; }

        /// <summary>
        /// 大学名
        /// </summary>
        [JsonPropertyName("univShortName")]
        public string? UnivShortName { get; set; }

        /// <summary>
        /// This is the top of a nested tree: university, then faculty (GakubuList), then department
        /// (GakkaList), then schedule (ScheduleList), then method (MethodList). Any level can
        /// deserialize as null when its key is absent, so a walk down the tree needs a null check
        /// at every step.
        /// </summary>
        [JsonPropertyName("gakubuList")]
        public List<ExamSearchUnivMasterGakubuInfo>? GakubuList { get; set; }
    }
    /// <summary>
    /// 模試情報データ - 学部マスタ
    /// </summary>
    public class ExamSearchUnivMasterGakubuInfo
    {
        /// <summary>
        /// 学部コード
        /// </summary>
        [JsonPropertyName("gakubuCd")]
        public string? GakubuCd { get; set; }

        /// <summary>
        /// 学部名
        /// </summary>
        [JsonPropertyName("gakubuShortName")]
        public string? GakubuShortName { get; set; }

        /// <summary>
        /// This is the second level of the tree, and it is null when the faculty entry carries no
        /// "gakkaList".
        /// </summary>
        [JsonPropertyName("gakkaList")]
        public List<ExamSearchUnivMasterGakkaInfo>? GakkaList { get; set; }
    }

    /// <summary>
    /// 模試情報データ - 学科マスタ
    /// </summary>
    public class ExamSearchUnivMasterGakkaInfo
    {
        /// <summary>
        /// 学科コード
        /// </summary>
        [JsonPropertyName("gakkaCd")]
        public string? GakkaCd { get; set; }

        /// <summary>
        /// 学科名
        /// </summary>
        [JsonPropertyName("gakkaShortName")]
        public string? GakkaShortName { get; set; }

        /// <summary>
        /// Each department lists its schedules, and the list is null when "scheduleList" is absent.
        /// </summary>
        [JsonPropertyName("scheduleList")]
        public List<ExamSearchUnivMasterScheduleInfo>? ScheduleList { get; set; }
    }

    /// <summary>
    /// 模試情報データ - 日程マスタ
    /// </summary>
    public class ExamSearchUnivMasterScheduleInfo
    {
        /// <summary>
        /// 日程区分
        /// </summary>
        [JsonPropertyName("scheduleKbn")]
        public string? ScheduleKbn { get; set; }

        /// <summary>
        /// 日程名
        /// </summary>
        [JsonPropertyName("scheduleShortName")]
        public string? ScheduleShortName { get; set; }

        /// <summary>
        /// This list holds the leaf entries, since ExamSearchUnivMasterMethodInfo has no child
        /// list.
        /// </summary>
        [JsonPropertyName("methodList")]
        public List<ExamSearchUnivMasterMethodInfo>? MethodList { get; set; }
    }

    /// <summary>
    /// 模試情報データ - 方式マスタ
    /// </summary>
    public class ExamSearchUnivMasterMethodInfo
    {
        /// <summary>
        /// 方式区分
        /// </summary>
        [JsonPropertyName("methodKubun")]
        public string? MethodKubun { get; set; }

        /// <summary>
        /// 方式名
        /// </summary>
        [JsonPropertyName("methodShortName")]
        public string? MethodShortName { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「ホーム画面情報取得」の結果のリストデータ
    /// </summary>
    public class HomeInfoSummary
    {
        /// <summary>
        /// 学習日数
        /// </summary>
        [JsonPropertyName("learningDayCount")]
        public int LearningDayCount { get; set; }

        /// <summary>
        /// 取り組んだ問題数
        /// </summary>
        [JsonPropertyName("learningQuestionCount")]
        public int LearningQuestionCount { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「科目・コース情報取得」の結果のリストデータ
    /// </summary>
    public class CoursesMasterSubjectInfo
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCd")]
        public string? SubjectCd { get; set; }

        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string? SubjectName { get; set; }

        /// <summary>
        /// Courses are nested under their subject, so a course code is looked up within the subject
        /// it came with. The list is null when "courses" is missing.
        /// </summary>
        [JsonPropertyName("courses")]
        public List<CoursesMasterCourseInfo>? Courses { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「科目・コース情報取得」の結果のリストデータ
    /// </summary>
    public class CoursesMasterCourseInfo
    {
        /// <summary>
        /// コースコード
        /// </summary>
        [JsonPropertyName("courseCd")]
        public string? CourseCd { get; set; }

        /// <summary>
        /// コース名
        /// </summary>
        [JsonPropertyName("courseName")]
        public string? CourseName { get; set; }

        /// <summary>
        /// 月間目標値
        /// </summary>
        [JsonPropertyName("monthlyGoal")]
        public int? MonthlyGoal { get; set; }

        /// <summary>
        /// 月間目標値ラベル名
        /// </summary>
        [JsonPropertyName("monthlyGoalLabel")]
        public string? MonthlyGoalLabel { get; set; }

        /// <summary>
        /// 最終目標値
        /// </summary>
        [JsonPropertyName("finalGoal")]
        public int? FinalGoal { get; set; }

        /// <summary>
        /// 最終目標値ラベル名
        /// </summary>
        [JsonPropertyName("finalGoalLabel")]
        public string? FinalGoalLabel { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「ホーム画面情報取得 / 単元情報取得」の結果のリストデータ
    /// </summary>
    public class SubunitDisplayInfo
    {
        /// <summary>
        /// 科目コード
        /// </summary>
        [JsonPropertyName("subjectCd")]
        public string? SubjectCd { get; set; }

        /// <summary>
        /// 科目名
        /// </summary>
        [JsonPropertyName("subjectName")]
        public string? SubjectName { get; set; }

        /// <summary>
        /// コースコード
        /// </summary>
        [JsonPropertyName("courseCd")]
        public string? CourseCd { get; set; }

        /// <summary>
        /// コース名
        /// </summary>
        [JsonPropertyName("courseName")]
        public string? CourseName { get; set; }

        /// <summary>
        /// 単元コード
        /// </summary>
        [JsonPropertyName("unitCd")]
        public string? UnitCd { get; set; }

        /// <summary>
        /// 単元名
        /// </summary>
        [JsonPropertyName("unitName")]
        public string? UnitName { get; set; }

        /// <summary>
        /// 小単元コード
        /// </summary>
        [JsonPropertyName("subunitCd")]
        public string? SubunitCd { get; set; }

        /// <summary>
        /// 小単元名
        /// </summary>
        [JsonPropertyName("subunitName")]
        public string? SubunitName { get; set; }

        /// <summary>
        /// 問題数
        /// </summary>
        [JsonPropertyName("questionNum")]
        public int QuestionNum { get; set; }

        /// <summary>
        /// 正解数
        /// </summary>
        [JsonPropertyName("correctCount")]
        public int CorrectCount { get; set; }

        /// <summary>
        /// 時間切れ数
        /// </summary>
        [JsonPropertyName("timeUpCount")]
        public int TimeUpCount { get; set; }

        /// <summary>
        /// 不安数
        /// </summary>
        [JsonPropertyName("anxietyCount")]
        public int AnxietyCount { get; set; }

        /// <summary>
        /// クリア数
        /// </summary>
        [JsonPropertyName("clearCount")]
        public int ClearCount { get; set; }

        /// <summary>
        /// 最終実施日
        /// </summary>
        [JsonPropertyName("lastDoneDate")]
        public string? LastDoneDate { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「小単元情報取得」の結果のリストデータ
    /// </summary>
    public class SubunitInfo
    {
        /// <summary>
        /// 小単元コード
        /// </summary>
        [JsonPropertyName("subunitCd")]
        public string? SubunitCd { get; set; }

        /// <summary>
        /// 小単元名
        /// </summary>
        [JsonPropertyName("subunitName")]
        public string? SubunitName { get; set; }

        /// <summary>
        /// 問題数
        /// </summary>
        [JsonPropertyName("questionCount")]
        public int QuestionCount { get; set; }

        /// <summary>
        /// 正解数
        /// </summary>
        [JsonPropertyName("correctCount")]
        public int CorrectCount { get; set; }

        /// <summary>
        /// 時間切れ数
        /// </summary>
        [JsonPropertyName("timeUpCount")]
        public int TimeUpCount { get; set; }

        /// <summary>
        /// 不安数
        /// </summary>
        [JsonPropertyName("anxietyCount")]
        public int AnxietyCount { get; set; }

        /// <summary>
        /// クリア数
        /// </summary>
        [JsonPropertyName("clearCount")]
        public int ClearCount { get; set; }

        /// <summary>
        /// 最終実施日
        /// </summary>
        [JsonPropertyName("lastDoneDate")]
        public string? LastDoneDate { get; set; }

        /// <summary>
        /// 学習完了フラグ
        /// </summary>
        [JsonPropertyName("completeFlg")]
        public int CompleteFlg { get; set; }

        /// <summary>
        /// 学習日
        /// </summary>
        [JsonPropertyName("complateDate")]
        public string? ComplateDate { get; set; }

        /// <summary>
        /// 小単元ニガテ域内判定
        /// </summary>
        [JsonIgnore]
        public bool IncludeNigate
        {
            // Computed on the client and kept out of JSON by JsonIgnore, so it is never sent or
            // read back. It is true only when the sub-unit has been attempted (LastDoneDate is
            // neither null nor empty) and not every question is cleared. For example, 10 questions
            // with 7 cleared and a date gives true, 10 of 10 cleared gives false, and 0 cleared
            // with no date gives false because an untried sub-unit does not count. The test is
            // inequality, not less-than, so a ClearCount above QuestionCount also gives true.
            get {
                // クリア数が問題数と一致していない && 最終実施日がある場合
                return QuestionCount != ClearCount && !string.IsNullOrEmpty(LastDoneDate);
            }
        }
    }
}
