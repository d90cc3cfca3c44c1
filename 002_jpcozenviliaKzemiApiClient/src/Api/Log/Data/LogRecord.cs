namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Data;

using System.Text.Json.Serialization;

/// <summary>
/// ログAPI（log.add）で送信する利用ログ1件
/// </summary>
public class LogRecord
{
    /// <summary> ユーザーキー（会員ID） </summary>
    [JsonPropertyName("user_key")]
    public string UserKey { get; set; }

    /// <summary> 日時（yyyy-MM-dd HH:mm:ss.fff） </summary>
    [JsonPropertyName("date")]
    public string Date { get; set; }

    /// <summary> LINE </summary>
    [JsonPropertyName("line")]
    public string Line { get; set; }

    /// <summary> アプリID </summary>
    [JsonPropertyName("app_id")]
    public string AppId { get; set; }

    /// <summary> 学習セッションID </summary>
    [JsonPropertyName("learn_session_id")]
    public string LearnSessionId { get; set; }

    /// <summary> アクションカテゴリID </summary>
    [JsonPropertyName("action_category_id")]
    public string ActionCategoryId { get; set; }

    /// <summary> 画面ID </summary>
    [JsonPropertyName("screen_id")]
    public string ScreenId { get; set; }

    /// <summary> アクション </summary>
    [JsonPropertyName("action")]
    public string Action { get; set; }

    /// <summary> アプリバージョン </summary>
    [JsonPropertyName("app_version")]
    public string AppVersion { get; set; }

    /// <summary> 端末バージョン </summary>
    [JsonPropertyName("device_version")]
    public string DeviceVersion { get; set; }

    /// <summary> 操作対象 </summary>
    [JsonPropertyName("object")]
    public string Object { get; set; }

    /// <summary> 教科 </summary>
    [JsonPropertyName("subject")]
    public string Subject { get; set; }

    /// <summary> 初回挑戦（"1"） </summary>
    [JsonPropertyName("first_trial")]
    public string FirstTrial { get; set; }

    /// <summary> 結果 </summary>
    [JsonPropertyName("result")]
    public string Result { get; set; }

    /// <summary> 正解数 </summary>
    [JsonPropertyName("correct_count")]
    public string CorrectCount { get; set; }

    /// <summary> 問題数 </summary>
    [JsonPropertyName("question_count")]
    public string QuestionCount { get; set; }

    /// <summary> 挑戦時間 </summary>
    [JsonPropertyName("trial_time")]
    public string TrialTime { get; set; }

    /// <summary> 遷移元 </summary>
    [JsonPropertyName("referer")]
    public string Referer { get; set; }

    /// <summary> タグ（"k=v k=v"） </summary>
    [JsonPropertyName("tags")]
    public string Tags { get; set; }
}
