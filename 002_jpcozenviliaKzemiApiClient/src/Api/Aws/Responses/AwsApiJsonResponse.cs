using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses
{
    /// <summary>
    /// 受験生応援ＡＰＩ「学習継続日数と学習回数取得取得」の結果のレスポンスデータ（歴史データの共通基礎データ）
    /// </summary>
    public class GetHistoryDataApiResponseHistoryDataBase
    {
        /// <summary>
        /// 問題取組回数
        /// </summary>
        [JsonPropertyName("doneCount")]
        public int DoneCount { get; set; }

        /// <summary>
        /// クリアできた訓練数
        /// </summary>
        [JsonPropertyName("clearCount")]
        public int ClearCount { get; set; }

        /// <summary>
        /// 取組時間
        /// </summary>
        [JsonPropertyName("workingTime")]
        public int WorkingTime { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「学習継続日数と学習回数取得取得」の結果のレスポンスデータ（最新日時）
    /// </summary>
    public class GetHistoryDataApiResponseRecentData : GetHistoryDataApiResponseHistoryDataBase
    {
        /// <summary>
        /// 最新日時
        /// </summary>
        [JsonPropertyName("date")]
        public string? Date { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「学習継続日数と学習回数取得取得」の結果のレスポンスデータ（累計）
    /// </summary>
    public class GetHistoryDataApiResponseTotalData : GetHistoryDataApiResponseHistoryDataBase
    {
        /// <summary>
        /// 学習日数
        /// </summary>
        [JsonPropertyName("dayCount")]
        public int DayCount { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「学習継続日数と学習回数取得取得」の結果のレスポンスデータ（連続学習日数）
    /// </summary>
    public class GetHistoryDataApiResponseContinuousEffortsData
    {
        /// <summary>
        /// 学習日数
        /// </summary>
        [JsonPropertyName("dayCount")]
        public int DayCount { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「ホーム画面情報取得」の結果のレスポンスデータ
    /// </summary>
    public class GetHomeInfoApiResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// サマリー
        /// </summary>
        [JsonPropertyName("summary")]
        public HomeInfoSummary? Summary { get; set; }
        /// <summary>
        /// 中断中の単元の有無
        /// </summary>
        [JsonPropertyName("breakSubunitExists")]
        public string? BreakSubunitExists { get; set; }

        /// <summary>
        /// 次回実施単元
        /// </summary>
        [JsonPropertyName("nextUnit")]
        public SubunitDisplayInfo? NextUnit { get; set; }

        /// <summary>
        /// 復習が必要な単元
        /// </summary>
        [JsonPropertyName("reviewUnits")]
        public List<SubunitDisplayInfo>? ReviewUnits { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「小単元情報取得」の結果のレスポンスデータ
    /// </summary>
    public class GetSubunitInfoApiResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// 小単元情報
        /// </summary>
        [JsonPropertyName("subunitInfo")]
        public GetSubunitInfoApiResponseSubunitInfo? SubunitInfo { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「小単元情報取得」の結果のレスポンスデータ（小単元情報）
    /// </summary>
    public class GetSubunitInfoApiResponseSubunitInfo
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
        /// 予習シリを検索するための科目情報
        /// </summary>
        [JsonPropertyName("studyCastSubject")]
        public string StudyCastSubject { get; set; } = string.Empty;

        /// <summary>
        /// 問題情報のリスト
        /// </summary>
        [JsonPropertyName("questions")]
        public List<SubunitQuestion>? Questions { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「単元情報取得」の結果のレスポンスデータ
    /// </summary>
    public class GetUnitsApiResponse : AwsApiJsonResponseBase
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

        /// <summary>
        /// 単元情報のリスト
        /// </summary>
        [JsonPropertyName("units")]
        public List<UnitInfo>? Units { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「ユーザー情報取得・登録」の結果のレスポンスデータ
    /// </summary>
    public class GetUserInfoApiResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// 基本設定情報
        /// </summary>
        [JsonPropertyName("settings")]
        public UserInfoMaster? Settings { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「ハッシュ・暗号化」の結果のレスポンスデータ
    /// </summary>
    public class HashAndEncryptApiResponse
    {
        /// <summary>
        /// プレーンテキストをWebセキュリティ値 SHA-256でハッシュ化
        /// </summary>
        [JsonPropertyName("sha256")]
        public string? Sha256 { get; set; }

        /// <summary>
        /// プレーンテキストを受験生応援アプリ用のキー、Vectorで
        /// AES 256bit 暗号化し最後にBase64変換した文字列（製品使用時には暗号化されない）
        /// </summary>
        [JsonPropertyName("aes256WithBase64")]
        public string? AES256WithBase64 { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「模試実施結果登録」の結果のレスポンスデータ
    /// </summary>
    public class SetExamResultApiResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// 結果コード
        /// </summary>
        [JsonPropertyName("resultCd")]
        public string? ResultCd { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「予習シリ検索キー登録」の結果のレスポンスデータ
    /// </summary>
    public class SetStudyCastKeyApiResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// 結果コード
        /// </summary>
        [JsonPropertyName("resultCd")]
        public string? ResultCd { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「小単元実施結果登録」の結果のレスポンスデータ
    /// </summary>
    public class SetSubunitResultResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// 小単元の完了フラグ
        /// </summary>
        [JsonPropertyName("completeFlg")]
        public int CompleteFlg { get; set; }

        /// <summary>
        /// 小単元の完了日
        /// </summary>
        [JsonPropertyName("complateDate")]
        public string? ComplateDate { get; set; }

        /// <summary>
        /// 次回実施単元
        /// ※次回実施単元はこのタイミングでしか更新対象はないため、画面表示用に返却
        /// </summary>
        [JsonPropertyName("nextUnit")]
        public SubunitDisplayInfo? NextUnit { get; set; }
    }

    /// <summary>
    /// 受験生応援ＡＰＩ「ユーザー情報取得・登録」の結果のレスポンスデータ
    /// </summary>
    public class SetUserInfoApiResponse : AwsApiJsonResponseBase
    {
        /// <summary>
        /// 結果コード
        /// </summary>
        [JsonPropertyName("resultCd")]
        public string? ResultCd { get; set; }
    }
}
