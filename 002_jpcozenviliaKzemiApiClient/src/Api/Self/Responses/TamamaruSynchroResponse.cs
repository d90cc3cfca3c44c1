using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Self.Responses
{
    /// <summary>
    /// たままるライト情報同期-再生データ作成要求レスポンス
    /// </summary>
    public class TamamaruSynchroResponse
    {
        /// <summary>
        /// レスポンスコード
        /// </summary>
        [JsonPropertyName("responseCode")]
        public string ResponseCode { get; set; }

        /// <summary>
        /// レスポンスデータ
        /// </summary>
        [JsonPropertyName("data")]
        public TamamaruSynchroResponseData Data { get; set; }
    }

    /// <summary>
    /// All fields are strings deserialised from the service response. Any field the server omits
    /// stays null, because the properties are non-nullable in name only and carry no default
    /// values.
    /// </summary>
    public class TamamaruSynchroResponseData
    {
        /// <summary>
        /// 前回訪問日時
        /// </summary>
        [JsonPropertyName("lastVisitDate")]
        public string LastVisitDate { get; set; }

        /// <summary>
        /// 遷移先
        /// </summary>
        [JsonPropertyName("destination")]
        public string Destination { get; set; }

        /// <summary>
        /// メッセージ
        /// </summary>
        [JsonPropertyName("message")]
        public TamamaruSynchroResponseMessage Message { get; set; }

        /// <summary>
        /// 直近の学習目標
        /// </summary>
        [JsonPropertyName("learningGoal")]
        public string LearningGoal { get; set; }

        /// <summary>
        /// 英語コース
        /// </summary>
        [JsonPropertyName("englishCourse")]
        public string EnglishCourse { get; set; }

        /// <summary>
        /// 数学コース
        /// </summary>
        [JsonPropertyName("mathCourse")]
        public string MathCourse { get; set; }

        /// <summary>
        /// 国語コース
        /// </summary>
        [JsonPropertyName("japaneseCourse")]
        public string JapaneseCourse { get; set; }

        /// <summary>
        /// 学習プラン
        /// </summary>
        [JsonPropertyName("plan")]
        public string Plan { get; set; }

        /// <summary>
        /// 文理
        /// </summary>
        [JsonPropertyName("bunri")]
        public string Bunri { get; set; }

        /// <summary>
        /// 得意科目
        /// </summary>
        [JsonPropertyName("goodSubject")]
        public string GoodSubject { get; set; }

        /// <summary>
        /// にがて科目
        /// </summary>
        [JsonPropertyName("badSubject")]
        public string BadSubject { get; set; }

        /// <summary>
        /// 使ってほしい
        /// </summary>
        [JsonPropertyName("recommendUse")]
        public string RecommendUse { get; set; }

        /// <summary>
        /// 勉強を始めた時期
        /// </summary>
        [JsonPropertyName("studyStart")]
        public string StudyStart { get; set; }

        /// <summary>
        /// 英検受験
        /// </summary>
        [JsonPropertyName("englishTest")]
        public string EnglishTest { get; set; }

        /// <summary>
        /// 選択科目
        /// </summary>
        [JsonPropertyName("subjectChoice")]
        public string SubjectChoice { get; set; }

        /// <summary>
        /// 試験の必要過目
        /// </summary>
        [JsonPropertyName("examNeeds")]
        public string ExamNeeds { get; set; }

        /// <summary>
        /// 部活動頻度
        /// </summary>
        [JsonPropertyName("clubFrequency")]
        public string ClubFrequency { get; set; }

        /// <summary>
        /// 宿題量
        /// </summary>
        [JsonPropertyName("homeworkAmount")]
        public string HomeworkAmount { get; set; }

        /// <summary>
        /// 問題解決スタイル
        /// </summary>
        [JsonPropertyName("problemSolvingType")]
        public string ProblemSolvingType { get; set; }

        /// <summary>
        /// 他相通信制度活用状況
        /// </summary>
        [JsonPropertyName("utilizationStatus")]
        public string UtilizationStatus { get; set; }

        /// <summary>
        /// 取り組む姿勢
        /// </summary>
        [JsonPropertyName("initiativeStyle")]
        public string InitiativeStyle { get; set; }

        /// <summary>
        /// ゼミ取り組み状況
        /// </summary>
        [JsonPropertyName("zemiEffort")]
        public string ZemiEffort { get; set; }

        /// <summary>
        /// 追加1
        /// </summary>
        [JsonPropertyName("additional1")]
        public string Additional1 { get; set; }

        /// <summary>
        /// 追加2
        /// </summary>
        [JsonPropertyName("additional2")]
        public string Additional2 { get; set; }

        /// <summary>
        /// 追加3
        /// </summary>
        [JsonPropertyName("additional3")]
        public string Additional3 { get; set; }

        /// <summary>
        /// 追加4
        /// </summary>
        [JsonPropertyName("additional4")]
        public string Additional4 { get; set; }

        /// <summary>
        /// 追加5
        /// </summary>
        [JsonPropertyName("additional5")]
        public string Additional5 { get; set; }

        /// <summary>
        /// 追加6
        /// </summary>
        [JsonPropertyName("additional6")]
        public string Additional6 { get; set; }

        /// <summary>
        /// 追加7
        /// </summary>
        [JsonPropertyName("additional7")]
        public string Additional7 { get; set; }

        /// <summary>
        /// 追加8
        /// </summary>
        [JsonPropertyName("additional8")]
        public string Additional8 { get; set; }

        /// <summary>
        /// 追加9
        /// </summary>
        [JsonPropertyName("additional9")]
        public string Additional9 { get; set; }

        /// <summary>
        /// 追加10
        /// </summary>
        [JsonPropertyName("additional10")]
        public string Additional10 { get; set; }
    }

    /// <summary>
    /// たままるライト情報同期-再生データ作成要求 メッセージ
    /// </summary>
    public class TamamaruSynchroResponseMessage
    {
        /// <summary>
        /// messageID
        /// </summary>
        [JsonPropertyName("messageID")]
        public string MessageID { get; set; }

        /// <summary>
        /// text
        /// </summary>
        [JsonPropertyName("text")]
        public string Text { get; set; }
    }
}
