// 代替 (stand-in): 受験生応援 API（/juken/api/*、/exam/api/searchUniv、/api/getTime、/api/debug/hashAndEncrypt）の代わり。
// 会員は本文の暗号化会員ID（memberId）で見分ける。講座・単元・小単元・問題・テストはシード、
// ユーザー情報・小単元とテストの結果・StudyCast キーは会員の状態に保存し、
// 件数・進捗・次と復習の小単元・テスト結果・学習履歴の集計はその保存結果から計算する。
using System.Text.Json;
using System.Text.Json.Nodes;

namespace jp.co.zenvilia.JukenKisoApp.Stubs.Server;

/// <summary>
/// 受験生応援 API
/// </summary>
public class StudyApi(ServerStore store)
{
    //==============================================================================
    // ルート
    //==============================================================================
    #region map

    public void Map(WebApplication app)
    {
        app.MapGet("/api/getTime", () => Results.Text(store.Now.ToString("yyyy/MM/dd HH:mm:ss")));
        app.MapPost("/api/debug/hashAndEncrypt", async (HttpRequest request) =>
        {
            var id = (await request.ReadFormAsync())["bemorizeId"].ToString();
            return Program.Json(new { sha256 = ServerStore.Sha256Hex(id), aes256WithBase64 = store.EncryptMemberId(id) });
        });
        app.MapPost("/exam/api/searchUniv", async (HttpRequest request) => Program.Json(SearchUniv(await Program.ReadJsonAsync(request))));
        app.MapPost("/juken/api/{name}", async (string name, HttpRequest request) =>
        {
            var body = await Program.ReadJsonAsync(request);
            var member = store.FindMemberByEncryptedId(Program.Str(body, "memberId"));
            if (member == null)
            {
                return Program.Json(Error("E0001", "会員が見つかりません。"));
            }
            object? response = name switch
            {
                "getUserInfo" => GetUserInfo(member),
                "setUserInfo" => SetUserInfo(member, body!),
                "getHomeInfo" => GetHomeInfo(member, body!),
                "getCourses" => GetCourses(),
                "getUnits" => GetUnits(member, body!),
                "getSubunitInfo" => GetSubunitInfo(member, body!),
                "setSubunitResult" => SetSubunitResult(member, body!),
                "getExams" => GetExams(member),
                "getExamInfo" => GetExamInfo(member, body!),
                "setExamResult" => SetExamResult(member, body!),
                "setStudyCastKey" => SetStudyCastKey(member, Program.Str(body, "userKey") ?? ""),
                "deleteStudyCastKey" => SetStudyCastKey(member, ""),
                "getHistoryData" => GetHistoryData(member),
                _ => null,
            };
            return response == null ? Results.NotFound() : Program.Json(response);
        });
    }

    #endregion

    //==============================================================================
    // ユーザー情報・大学
    //==============================================================================
    #region user info

    private object GetUserInfo(Member member)
    {
        var state = store.ReadMember(member);
        if (state.Settings is JsonObject settings)
        {
            settings["studyCastInfo"] = new JsonObject { ["userKey"] = state.StudyCastKey };
        }
        return new { settings = state.Settings };
    }

    private object SetUserInfo(Member member, JsonNode body) => store.UpdateMember(member, state =>
    {
        if (body["settings"] is not JsonObject settings)
        {
            return Error("E0002", "settings がありません。");
        }
        // StudyCast キーは setStudyCastKey / deleteStudyCastKey で管理する
        var copy = settings.DeepClone().AsObject();
        copy.Remove("studyCastInfo");
        state.Settings = copy;
        return Done();
    });

    private object SetStudyCastKey(Member member, string userKey) => store.UpdateMember(member, state =>
    {
        state.StudyCastKey = userKey;
        return Done();
    });

    /// <summary>大学検索（mode "1" 完全一致 / "2" 部分一致。版が違えば該当なし）</summary>
    private object SearchUniv(JsonNode? body)
    {
        var name = Program.Str(body, "univName") ?? "";
        var exact = Program.Str(body, "mode") == "1";
        List<JsonNode?> list = Program.Str(body, "univVer") != Program.Str(store.Universities, "univVer")
            ? []
            : store.Universities["univList"]!.AsArray()
                .Where(u => exact ? Program.Str(u, "univShortName") == name : Program.Str(u, "univShortName")!.Contains(name))
                .Select(u => u?.DeepClone()).ToList();
        return new { univList = list };
    }

    #endregion

    //==============================================================================
    // 講座・単元・小単元
    //==============================================================================
    #region courses / units / subunits

    private object GetCourses() => new
    {
        subjects = store.Subjects.Select(s => new
        {
            s.SubjectCd,
            s.SubjectName,
            courses = s.Courses.Select(c => new { c.CourseCd, c.CourseName, c.MonthlyGoal, c.MonthlyGoalLabel, c.FinalGoal, c.FinalGoalLabel }),
        }),
    };

    private object GetUnits(Member member, JsonNode body)
    {
        var subject = store.Subjects.Find(s => s.SubjectCd == Program.Str(body, "subjectCd"));
        var course = subject?.Courses.Find(c => c.CourseCd == Program.Str(body, "courseCd"));
        if (course == null)
        {
            return Error("E0002", "講座が見つかりません。");
        }
        var results = store.ReadMember(member).SubunitResults;
        return new
        {
            subject!.SubjectCd, subject.SubjectName, course.CourseCd, course.CourseName,
            course.MonthlyGoal, course.MonthlyGoalLabel, course.FinalGoal, course.FinalGoalLabel,
            units = course.Units.Select(u => new
            {
                u.UnitCd,
                u.UnitName,
                subunits = u.Subunits.Select(su => SubunitInfo(su, Progress.Of(results, su))),
            }),
        };
    }

    private object GetSubunitInfo(Member member, JsonNode body)
    {
        var place = FindSubunit(body);
        if (place == null)
        {
            return new { subunitInfo = (object?)null };
        }
        var (subject, course, unit, subunit) = place.Value;
        var progress = Progress.Of(store.ReadMember(member).SubunitResults, subunit);
        return new
        {
            subunitInfo = new
            {
                subject.SubjectCd, subject.SubjectName, course.CourseCd, course.CourseName,
                unit.UnitCd, unit.UnitName, subunit.SubunitCd, subunit.SubunitName, subject.StudyCastSubject,
                questions = subunit.Questions.Select((q, i) =>
                {
                    var latest = progress.Latest.GetValueOrDefault(q);
                    return new
                    {
                        questionCd = q,
                        questionOrder = i + 1,
                        filePath = $"/questions/{q}.html",
                        timeLimit = store.Questions[q].TimeLimit,
                        result = latest?.Result.Result,
                        timeUpFlg = latest?.Result.TimeUpFlg,
                        anxietyFlg = latest?.Result.AnxietyFlg,
                        clearFlg = latest?.Result.ClearFlg,
                        lastDoneDate = Day(latest?.Date),
                        clearExpFlg = latest == null ? (int?)null : progress.FirstClear.ContainsKey(q) ? 1 : 0,
                        clearDate = progress.FirstClear.TryGetValue(q, out var cleared) ? Day(cleared) : null,
                    };
                }),
            },
        };
    }

    private object SetSubunitResult(Member member, JsonNode body)
    {
        var place = FindSubunit(body);
        var questions = body["questions"]?.Deserialize<List<QuestionResult>>(ServerStore.Json);
        if (place == null || questions == null || questions.Count == 0 || questions.Any(q => !place.Value.Subunit.Questions.Contains(q.QuestionCd)))
        {
            return Error("E0002", "小単元または問題が見つかりません。");
        }
        var (subject, course, unit, subunit) = place.Value;
        var results = store.UpdateMember(member, state =>
        {
            state.SubunitResults.Add(new SubunitResult(subject.SubjectCd, course.CourseCd, unit.UnitCd, subunit.SubunitCd, store.Now, questions));
            return state.SubunitResults;
        });
        var progress = Progress.Of(results, subunit);
        return new
        {
            completeFlg = progress.CompleteFlg,
            complateDate = Day(progress.CompleteDate),
            nextUnit = NextInCourse(subunit.SubunitCd) is { } next ? DisplayInfo(next, results) : null,
        };
    }

    #endregion

    //==============================================================================
    // ホーム・学習履歴
    //==============================================================================
    #region home / history

    private object GetHomeInfo(Member member, JsonNode body)
    {
        var state = store.ReadMember(member);
        var results = state.SubunitResults;
        var days = DailyTotals(state);
        // 次の小単元: 最後に学習した小単元の講座内の次。無ければ最初の未完了の小単元
        var last = results.MaxBy(r => r.Date);
        var next = (last == null ? null : NextInCourse(last.SubunitCd))
            ?? AllSubunits().Cast<Place?>().FirstOrDefault(p => Progress.Of(results, p!.Value.Subunit).CompleteFlg == 0);
        // 復習: 学習済みで未クリアの問題が残る小単元（新しい順に 5 件まで）
        var review = AllSubunits()
            .Select(p => (Place: p, Progress: Progress.Of(results, p.Subunit)))
            .Where(x => x.Progress.LastDone != null && x.Progress.ClearCount < x.Place.Subunit.Questions.Count)
            .OrderByDescending(x => x.Progress.LastDone)
            .Take(5)
            .Select(x => DisplayInfo(x.Place, results));
        var breakSubunit = body["breakSubunit"];
        return new
        {
            summary = new { learningDayCount = days.Count, learningQuestionCount = days.Values.Sum(d => d.Done) },
            breakSubunitExists = breakSubunit != null && FindSubunit(breakSubunit) != null ? "1" : "0",
            nextUnit = next is { } n ? DisplayInfo(n, results) : null,
            reviewUnits = review,
        };
    }

    private object GetHistoryData(Member member)
    {
        var days = DailyTotals(store.ReadMember(member));
        var today = store.Now.Date;
        // 連続日数: 今日（今日が未学習なら昨日）からさかのぼって学習した日が続く日数
        var streakEnd = days.ContainsKey(today) ? today : today.AddDays(-1);
        var streak = 0;
        while (days.ContainsKey(streakEnd.AddDays(-streak)))
        {
            streak++;
        }
        return new
        {
            summary = new
            {
                recently = Enumerable.Range(0, 7).Select(i => today.AddDays(i - 6)).Select(d =>
                {
                    var total = days.GetValueOrDefault(d);
                    return new { date = Day(d), doneCount = total.Done, clearCount = total.Clear, workingTime = total.Time };
                }),
                total = new
                {
                    doneCount = days.Values.Sum(d => d.Done),
                    clearCount = days.Values.Sum(d => d.Clear),
                    workingTime = days.Values.Sum(d => d.Time),
                    dayCount = days.Count,
                },
                continuousEfforts = new { dayCount = streak },
            },
        };
    }

    /// <summary>日ごとの解答数・クリア数・学習秒数（小単元とテストの結果から）</summary>
    private static Dictionary<DateTime, (int Done, int Clear, int Time)> DailyTotals(MemberState state)
    {
        var days = new Dictionary<DateTime, (int Done, int Clear, int Time)>();
        void Add(DateTime date, int done, int clear, int time)
        {
            var d = days.GetValueOrDefault(date.Date);
            days[date.Date] = (d.Done + done, d.Clear + clear, d.Time + time);
        }
        state.SubunitResults.ForEach(r => Add(r.Date, r.Questions.Count, r.Questions.Sum(q => q.ClearFlg), r.Questions.Sum(q => q.WorkingTime)));
        state.ExamResults.ForEach(r => Add(r.Date, r.Questions.Count, 0, r.WorkingTime));
        return days;
    }

    #endregion

    //==============================================================================
    // テスト
    //==============================================================================
    #region exams

    private object GetExams(Member member)
    {
        var results = store.ReadMember(member).ExamResults;
        return new
        {
            subjects = store.Subjects
                .Select(s => (Subject: s, Exams: store.Exams.Where(e => e.SubjectCd == s.SubjectCd && InTerm(e)).ToList()))
                .Where(x => x.Exams.Count > 0)
                .Select(x => new
                {
                    x.Subject.SubjectCd,
                    x.Subject.SubjectName,
                    exams = x.Exams.Select(e =>
                    {
                        var latest = LatestExam(results, e);
                        return new
                        {
                            e.ExamCd, e.ExamName, e.TimeLimit,
                            lastDoneDate = Day(latest?.Date),
                            workingTime = latest?.WorkingTime,
                            e.TermFrom, e.TermTo,
                            questionCount = e.Questions.Count,
                            correctCount = latest?.Questions.Sum(q => q.Result),
                        };
                    }),
                }),
        };
    }

    private object GetExamInfo(Member member, JsonNode body)
    {
        var exam = FindExam(body);
        if (exam == null)
        {
            return Error("E0002", "テストが見つかりません。");
        }
        var subject = store.Subjects.Find(s => s.SubjectCd == exam.SubjectCd)!;
        var latest = LatestExam(store.ReadMember(member).ExamResults, exam);
        // 全会員の解答から問題ごとの正答率（%）
        var answers = store.Members.Select(store.ReadMember).SelectMany(s => s.ExamResults)
            .Where(r => r.ExamCd == exam.ExamCd).SelectMany(r => r.Questions).ToList();
        return new
        {
            examInfo = new
            {
                exam.ExamCd, exam.ExamName, exam.TimeLimit,
                lastDoneDate = Day(latest?.Date),
                workingTime = latest?.WorkingTime,
                subject.SubjectCd, subject.SubjectName, subject.StudyCastSubject,
                // 配信期間外は問題を返さない（アプリは「配信期限を過ぎています」を表示する）
                questions = !InTerm(exam) ? new List<object>() : exam.Questions.Select((q, i) =>
                {
                    var mine = latest?.Questions.Find(a => a.QuestionCd == q);
                    var all = answers.Where(a => a.QuestionCd == q).ToList();
                    return (object)new
                    {
                        questionCd = q,
                        questionTitle = store.Questions[q].QuestionTitle,
                        questionOrder = i + 1,
                        filePath = $"/questions/{q}.html",
                        correctRate = all.Count == 0 ? 0.0 : Math.Round(100.0 * all.Count(a => a.Result == 1) / all.Count, 1),
                        result = mine?.Result,
                        userAnswer = mine?.UserAnswer,
                        lastDoneDate = mine == null ? null : Day(latest!.Date),
                    };
                }).ToList(),
            },
        };
    }

    private object SetExamResult(Member member, JsonNode body)
    {
        var exam = FindExam(body);
        var questions = body["questions"]?.Deserialize<List<ExamAnswer>>(ServerStore.Json);
        if (exam == null || !InTerm(exam) || questions == null || questions.Any(q => !exam.Questions.Contains(q.QuestionCd)))
        {
            return Error("E0002", "テストまたは問題が見つかりません。");
        }
        var workingTime = body["workingTime"]?.GetValue<int>() ?? 0;
        return store.UpdateMember(member, state =>
        {
            state.ExamResults.Add(new ExamResult(exam.SubjectCd, exam.ExamCd, store.Now, workingTime, questions));
            return Done();
        });
    }

    private Exam? FindExam(JsonNode body) =>
        store.Exams.Find(e => e.SubjectCd == Program.Str(body, "subjectCd") && e.ExamCd == Program.Str(body, "examCd"));

    private bool InTerm(Exam exam) =>
        DateTime.Parse(exam.TermFrom) <= store.Now && store.Now <= DateTime.Parse(exam.TermTo);

    private static ExamResult? LatestExam(List<ExamResult> results, Exam exam) =>
        results.Where(r => r.ExamCd == exam.ExamCd).MaxBy(r => r.Date);

    #endregion

    //==============================================================================
    // 小単元の位置と進捗
    //==============================================================================
    #region progress

    /// <summary>小単元の位置（教科・講座・単元・小単元）</summary>
    private record struct Place(Subject Subject, Course Course, Unit Unit, Subunit Subunit);

    /// <summary>
    /// 小単元の進捗: 問題ごとの最新の結果、初めてクリアした日、全問クリアになった日
    /// </summary>
    private record Attempt(QuestionResult Result, DateTime Date);

    private record Progress(Dictionary<string, Attempt> Latest, Dictionary<string, DateTime> FirstClear, DateTime? CompleteDate)
    {
        public int CorrectCount => Latest.Values.Count(l => l.Result.Result == 1);
        public int TimeUpCount => Latest.Values.Count(l => l.Result.TimeUpFlg == 1);
        public int AnxietyCount => Latest.Values.Count(l => l.Result.AnxietyFlg == 1);
        public int ClearCount => Latest.Values.Count(l => l.Result.ClearFlg == 1);
        public int CompleteFlg => CompleteDate == null ? 0 : 1;
        public DateTime? LastDone => Latest.Count == 0 ? null : Latest.Values.Max(l => l.Date);

        public static Progress Of(List<SubunitResult> results, Subunit subunit)
        {
            var latest = new Dictionary<string, Attempt>();
            var firstClear = new Dictionary<string, DateTime>();
            DateTime? complete = null;
            foreach (var result in results.Where(r => r.SubunitCd == subunit.SubunitCd).OrderBy(r => r.Date))
            {
                foreach (var q in result.Questions)
                {
                    latest[q.QuestionCd] = new Attempt(q, result.Date);
                    if (q.ClearFlg == 1)
                    {
                        firstClear.TryAdd(q.QuestionCd, result.Date);
                    }
                }
                if (complete == null && subunit.Questions.All(q => latest.TryGetValue(q, out var l) && l.Result.ClearFlg == 1))
                {
                    complete = result.Date;
                }
            }
            return new Progress(latest, firstClear, complete);
        }
    }

    private IEnumerable<Place> AllSubunits() =>
        from s in store.Subjects from c in s.Courses from u in c.Units from su in u.Subunits select new Place(s, c, u, su);

    private Place? FindSubunit(JsonNode body) => AllSubunits().Cast<Place?>().FirstOrDefault(p =>
        p!.Value.Subject.SubjectCd == Program.Str(body, "subjectCd") && p.Value.Course.CourseCd == Program.Str(body, "courseCd")
        && p.Value.Unit.UnitCd == Program.Str(body, "unitCd") && p.Value.Subunit.SubunitCd == Program.Str(body, "subunitCd"));

    /// <summary>同じ講座の中で次の小単元（講座の最後なら null）</summary>
    private Place? NextInCourse(string subunitCd)
    {
        var all = AllSubunits().ToList();
        var index = all.FindIndex(p => p.Subunit.SubunitCd == subunitCd);
        return index >= 0 && index + 1 < all.Count && all[index + 1].Course == all[index].Course ? all[index + 1] : null;
    }

    private static object SubunitInfo(Subunit subunit, Progress progress) => new
    {
        subunit.SubunitCd,
        subunit.SubunitName,
        questionCount = subunit.Questions.Count,
        progress.CorrectCount,
        progress.TimeUpCount,
        progress.AnxietyCount,
        progress.ClearCount,
        lastDoneDate = Day(progress.LastDone),
        completeFlg = progress.CompleteFlg,
        complateDate = Day(progress.CompleteDate),
    };

    private static object DisplayInfo(Place place, List<SubunitResult> results)
    {
        var progress = Progress.Of(results, place.Subunit);
        return new
        {
            place.Subject.SubjectCd, place.Subject.SubjectName, place.Course.CourseCd, place.Course.CourseName,
            place.Unit.UnitCd, place.Unit.UnitName, place.Subunit.SubunitCd, place.Subunit.SubunitName,
            questionNum = place.Subunit.Questions.Count,
            progress.CorrectCount,
            progress.TimeUpCount,
            progress.AnxietyCount,
            progress.ClearCount,
            lastDoneDate = Day(progress.LastDone),
        };
    }

    #endregion

    //==============================================================================
    // 応答の共通部
    //==============================================================================
    #region common

    private static string? Day(DateTime? date) => date?.ToString("yyyy-MM-dd");

    private static object Done() => new { resultCd = "1" };

    /// <summary>エラー応答（errorCd は "E" + 4 桁。クライアントは CE07-{API}-{4 桁} にする）</summary>
    private static object Error(string errorCd, string errorMsg) => new { errorCd, errorMsg };

    #endregion
}
