// 代替 (stand-in): サーバー代替のデータ置き場。
// シード（data/: 設定、会員とパスワード、教科・講座・単元・小単元・問題、テスト、大学）を読み、
// 会員ごとの状態（state/: ユーザー情報、小単元・テストの結果、KVS、受信ログ、認証セッション、StudyCast キー）を
// JSON ファイルに読み書きする。
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace jp.co.zenvilia.JukenKisoApp.Stubs.Server;

//==============================================================================
// シードと状態の型
//==============================================================================
#region seed / state types

/// <summary>設定 (data/settings.json)</summary>
public record Settings(string AesKey, string AesIv, int SessionDays, int AuthMinutes, int OnetimeMinutes);

/// <summary>会員 (data/members.json)</summary>
public record Member(string LoginId, string Password, string UserId, string Nickname, string Birthday, string SchoolYearCode, string PrefectureCode);

/// <summary>教科・講座・単元・小単元 (data/catalog.json)</summary>
public record Subject(string SubjectCd, string SubjectName, string StudyCastSubject, List<Course> Courses);
public record Course(string CourseCd, string CourseName, int? MonthlyGoal, string MonthlyGoalLabel, int? FinalGoal, string FinalGoalLabel, List<Unit> Units);
public record Unit(string UnitCd, string UnitName, List<Subunit> Subunits);
public record Subunit(string SubunitCd, string SubunitName, List<string> Questions);

/// <summary>問題 (data/questions.json)</summary>
public record Question(string QuestionCd, string QuestionTitle, string QuestionPattern, int TimeLimit, string Text, List<string> Choices, List<string> Answer, string Explanation);

/// <summary>テスト (data/exams.json)</summary>
public record Exam(string SubjectCd, string ExamCd, string ExamName, int TimeLimit, string TermFrom, string TermTo, List<string> Questions);

/// <summary>小単元の結果 1 回分</summary>
public record SubunitResult(string SubjectCd, string CourseCd, string UnitCd, string SubunitCd, DateTime Date, List<QuestionResult> Questions);
public record QuestionResult(string QuestionCd, int Result, int TimeUpFlg, int AnxietyFlg, int ClearFlg, int WorkingTime);

/// <summary>テストの結果 1 回分</summary>
public record ExamResult(string SubjectCd, string ExamCd, DateTime Date, int WorkingTime, List<ExamAnswer> Questions);
public record ExamAnswer(string QuestionCd, int Result, string? UserAnswer);

/// <summary>会員ごとの状態</summary>
public class MemberState
{
    public JsonNode? Settings { get; set; }
    public string StudyCastKey { get; set; } = "";
    public List<SubunitResult> SubunitResults { get; set; } = [];
    public List<ExamResult> ExamResults { get; set; } = [];
    public Dictionary<string, string> Kvs { get; set; } = [];
    public string? Nickname { get; set; }
    public List<JsonNode?> Logs { get; set; } = [];
    public JsonNode? Synchro { get; set; }
}

/// <summary>認証の状態（セッション、ワンタイムID）</summary>
public class AuthState
{
    public Dictionary<string, AuthSession> Sessions { get; set; } = [];
    public Dictionary<string, Onetime> Onetimes { get; set; } = [];
}
public record AuthSession(string UserId, string AuthId, DateTime Expires, DateTime AuthExpires);
public record Onetime(string UserId, DateTime Expires, bool Used);

/// <summary>StudyCast の状態（ユーザーキーごとの連携と日ごとの学習秒数）</summary>
public class StudyCastState
{
    public Dictionary<string, StudyCastKey> Keys { get; set; } = [];
}
public record StudyCastKey(bool Linked, Dictionary<string, int> Seconds);

#endregion

/// <summary>
/// シード（読み取り専用）と状態（state フォルダーの JSON）
/// </summary>
public class ServerStore
{
    //==============================================================================
    // 初期化
    //==============================================================================
    #region constructor

    /// <summary>JSON の設定（名前は camelCase、エスケープは最小限）</summary>
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    /// <summary>このプロジェクトのフォルダー（ビルド時に埋め込む）</summary>
    public static string ProjectDir => typeof(ServerStore).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
        .First(a => a.Key == "ProjectDir").Value!;

    public ServerStore(string dataDir, string stateDir, DateTime? today)
    {
        DataDir = dataDir;
        StateDir = stateDir;
        Directory.CreateDirectory(stateDir);
        clockOffset = today.HasValue ? today.Value.Date - DateTime.Today : TimeSpan.Zero;
        Settings = ReadSeed<Settings>("settings.json");
        Members = ReadSeed<List<Member>>("members.json");
        Subjects = ReadSeed<List<Subject>>("catalog.json");
        Questions = ReadSeed<List<Question>>("questions.json").ToDictionary(q => q.QuestionCd);
        Exams = ReadSeed<List<Exam>>("exams.json");
        Universities = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "universities.json")))!;
        membersByEncryptedId = Members.ToDictionary(m => EncryptMemberId(m.UserId));
    }

    public string DataDir { get; }
    public string StateDir { get; }
    public Settings Settings { get; }
    public List<Member> Members { get; }
    public List<Subject> Subjects { get; }
    public Dictionary<string, Question> Questions { get; }
    public List<Exam> Exams { get; }
    public JsonNode Universities { get; }

    /// <summary>承認済みの会員（テスト専用エンドポイントからのみ。メモリ上だけに持ち、起動ごとに空）</summary>
    public HashSet<string> Approved { get; } = [];

    /// <summary>サーバーの現在日時（--today で日付をずらせる）</summary>
    public DateTime Now => DateTime.Now + clockOffset;

    #endregion

    //==============================================================================
    // 会員
    //==============================================================================
    #region member

    public Member? FindMemberByLogin(string? loginId) => Members.Find(m => m.LoginId == loginId);

    public Member? FindMemberByUserId(string? userId) => Members.Find(m => m.UserId == userId);

    /// <summary>クライアントが送る暗号化会員ID（memberId）から会員を引く</summary>
    public Member? FindMemberByEncryptedId(string? memberId) =>
        memberId != null && membersByEncryptedId.TryGetValue(memberId, out var m) ? m : null;

    /// <summary>
    /// 会員IDの暗号化（クライアントの AwsApi.EncryptedMemberId と同じ: SHA-256 の大文字16進を AES-256-CBC-PKCS7 で暗号化し Base64）
    /// </summary>
    public string EncryptMemberId(string userId)
    {
        using var aes = Aes.Create();
        aes.Key = Encoding.UTF8.GetBytes(Settings.AesKey);
        aes.IV = Encoding.UTF8.GetBytes(Settings.AesIv);
        var plain = Encoding.UTF8.GetBytes(Sha256Hex(userId));
        return Convert.ToBase64String(aes.EncryptCbc(plain, aes.IV, PaddingMode.PKCS7));
    }

    public static string Sha256Hex(string value) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(value)));

    #endregion

    //==============================================================================
    // 状態の読み書き（1 つのロックで直列化）
    //==============================================================================
    #region state

    /// <summary>状態ファイルを読み、変更して書き戻す</summary>
    public TResult Update<TState, TResult>(string name, Func<TState, TResult> change) where TState : new()
    {
        lock (gate)
        {
            var state = Load<TState>(name);
            var result = change(state);
            File.WriteAllText(StatePath(name), JsonSerializer.Serialize(state, Json));
            return result;
        }
    }

    /// <summary>会員の状態を読み、変更して書き戻す</summary>
    public TResult UpdateMember<TResult>(Member member, Func<MemberState, TResult> change) =>
        Update("member-" + member.UserId, change);

    /// <summary>会員の状態を読む</summary>
    public MemberState ReadMember(Member member)
    {
        lock (gate)
        {
            return Load<MemberState>("member-" + member.UserId);
        }
    }

    private TState Load<TState>(string name) where TState : new() =>
        File.Exists(StatePath(name)) ? JsonSerializer.Deserialize<TState>(File.ReadAllText(StatePath(name)), Json)! : new TState();

    private string StatePath(string name) => Path.Combine(StateDir, name + ".json");

    private T ReadSeed<T>(string file) => JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(DataDir, file)), Json)!;

    private readonly Dictionary<string, Member> membersByEncryptedId;
    private readonly TimeSpan clockOffset;
    private readonly object gate = new();

    #endregion
}
