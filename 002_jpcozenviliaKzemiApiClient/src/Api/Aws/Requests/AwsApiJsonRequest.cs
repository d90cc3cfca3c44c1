using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;


namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;

/// <summary>
/// 受験生応援ＡＰＩ「予習シリ検索キー削除」のJSONリクエストのリクエストデータ
/// </summary>
public class DeleteStudyCastKeyApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>

    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「志望大学検索」のJSONリクエストのリクエストデータ
/// </summary>
public class ExamSearchUnivApiRequest
{
    /// <summary>
    /// 大学学部等マスタのバージョン
    /// </summary>
    [JsonPropertyName("univVer")]
    public string? UnivVer { get; set; }

    /// <summary>
    /// 大学名称
    /// </summary>
    [JsonPropertyName("univName")]
    public string? UnivName { get; set; }

    /// <summary>
    /// 検索モード
    /// 0:推奨モード 1:詳細モード2:現役高3検索
    /// </summary>
    [JsonPropertyName("mode")]
    public string? Mode { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「科目・コース情報取得」のJSONリクエストのリクエストデータ
/// </summary>
public class GetCoursesApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>

    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「模試単体情報取得」のJSONリクエストのリクエストデータ
/// </summary>
public class GetExamInfoApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }

    /// <summary>
    /// 科目コード
    /// </summary>
    [JsonPropertyName("subjectCd")]
    public string? SubjectCd { get; set; }

    /// <summary>
    /// 模試コード
    /// </summary>
    [JsonPropertyName("examCd")]
    public string? ExamCd { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「模試情報取得」のJSONリクエストのリクエストデータ
/// </summary>
public class GetExamsApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「学習継続日数と学習回数取得取得」のJSONリクエストのリクエストデータ
/// </summary>
public class GetHistoryDataApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>

    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「ホーム画面情報取得」のJSONリクエストのリクエストデータ
/// </summary>
public class GetHomeInfoApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }

    /// <summary>
    /// 中断中の単元情報
    /// </summary>
    [JsonPropertyName("breakSubunit")]
    public BreakSubunit? BreakSubunit { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「小単元情報取得」のJSONリクエストのリクエストデータ
/// </summary>
public class GetSubunitInfoApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }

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
/// 受験生応援ＡＰＩ「単元情報取得」のJSONリクエストのリクエストデータ
/// </summary>
public class GetUnitsApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }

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
}

/// <summary>
/// 受験生応援ＡＰＩ「ユーザー情報取得・登録」のJSONリクエストのリクエストデータ
/// </summary>
public class GetUserInfoApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「ハッシュ・暗号化」のJSONリクエストのリクエストデータ
/// </summary>
public class HashAndEncryptApiRequest
{
    /// <summary>
    /// 受験生応援ドメインログインIDと本システムのログインIDを使いupoidの作成用の文字列
    /// </summary>
    [JsonPropertyName("bemorizeId")]
    public string? BemorizeId { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「模試実施結果登録」のJSONリクエストのリクエストデータ
/// </summary>
public class SetExamResultApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }

    /// <summary>
    /// 科目コード
    /// </summary>
    [JsonPropertyName("subjectCd")]
    public string? SubjectCd { get; set; }

    /// <summary>
    /// 模試コード
    /// </summary>
    [JsonPropertyName("examCd")]
    public string? ExamCd { get; set; }

    /// <summary>
    /// 取り組み時間
    /// </summary>
    [JsonPropertyName("workingTime")]
    public int WorkingTime { get; set; }

    /// <summary>
    /// 問題情報のリスト
    /// </summary>
    [JsonPropertyName("questions")]
    public List<ExamQuestion>? Questions { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「予習シリ検索キー登録」のJSONリクエストのリクエストデータ
/// </summary>
public class SetStudyCastKeyApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }

    /// <summary>
    /// userKey
    /// </summary>
    [JsonPropertyName("userKey")]
    public string? UserKey { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「小単元実施結果登録」のJSONリクエストのリクエストデータ
/// </summary>
public class SetSubunitResultRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }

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

    /// <summary>
    /// 問題情報のリスト
    /// </summary>
    [JsonPropertyName("questions")]
    public List<SubunitQuestionRequestMaster>? Questions { get; set; }
}

/// <summary>
/// 受験生応援ＡＰＩ「ユーザー情報取得・登録」のJSONリクエストのリクエストデータ
/// </summary>
public class SetUserInfoApiRequest
{
    /// <summary>
    /// メンバーID
    /// </summary>
    [JsonPropertyName("memberId")]
    public string? MemberId { get; set; }

    /// <summary>
    /// 基本設定情報
    /// </summary>
    [JsonPropertyName("settings")]
    public Data.UserInfoMaster? Settings { get; set; }
}
