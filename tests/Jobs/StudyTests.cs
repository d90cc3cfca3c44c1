/*
 * Follows one learner through studying on a shared JobApp. The steps are browsing subjects and
 * courses, opening a subunit lesson, answering by sending the messages the question page's script
 * would send, and then checking the results, home's suggestions and resuming after a relaunch. The
 * tests depend on J order: J2 taps a unit on the page J1 opened, and J4 reads the result page J3
 * reached. Assertions read the screen text, the results stored on the server, and UserSetting.json
 * on the device, which holds the interrupted subunit and the filter flags.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace jp.co.zenvilia.Tests.Jobs;

/// <summary>
/// 科目・講座・単元・小単元の選択、学習 (WebView)、学習結果、ホーム、中断した学習の再開・破棄
/// </summary>
public class StudyTests : IClassFixture<JobApp>
{
    private readonly JobApp app;

    public StudyTests(JobApp app) => this.app = app;

    [Fact]
    public void J1_BrowseSubjectsAndCourses()
    {
        app.LoginToHome();
        app.Do("tab 1");
        Assert.Contains("== UnitSelectRootPage", app.Screen);
        Assert.Contains("英語 基礎", app.Screen);
        app.Tap("数学");
        Assert.Contains("数学 基礎", app.Screen);
        // Choosing another subject replaces the course list instead of adding to it.
        Assert.DoesNotContain("英語 基礎", app.Screen);
        app.Tap("英語");
        app.Tap("英語 基礎");
        Assert.Contains("== UnitSelectPage", app.Screen);
        Assert.Contains("文の基本", app.Screen);
        Assert.Contains("時制", app.Screen);
    }

    [Fact]
    public void J2_BrowseSubunitsAndStartOne()
    {
        app.Tap("文の基本");
        Assert.Contains("== SubunitSelectPage", app.Screen);
        Assert.Contains("一般動詞", app.Screen);
        app.Tap("be動詞");
        Assert.Contains("== LessonPage", app.Screen);
        Assert.Contains("/cdn/questions/E100100101.html", app.Screen);
    }

    [Fact]
    public void J3_DoLessonAndSaveResult()
    {
        Answer("E100100101", "1", "1");
        Assert.Contains("/cdn/questions/E100100102.html", app.Screen);
        // After the first answer, the device records the next question as the point to resume
        // from.
        Assert.Equal("E100100102", (string)UserSetting()["break_subunit"]["current_question_cd"]);
        // 学習中にバックグラウンドへ行き来すると、ページに app.sleep / app.resume を知らせる
        Assert.Contains("\"method\":\"app.sleep\"", app.Do("sleep"));
        // An empty line lets the pending script message pass without a reply before the app is
        // resumed.
        app.Do("");
        Assert.Contains("\"method\":\"app.resume\"", app.Do("resume"));
        app.Do("");
        Answer("E100100102", "2", "3");
        Assert.Contains("== LessonResultPage", app.Screen);
        // Finishing the subunit clears the resume point. Exactly one result is stored, with the
        // first question cleared and the second not.
        Assert.Null(UserSetting()["break_subunit"]);
        var result = app.Stored()["subunitResults"].AsArray().Single();
        Assert.Equal("E1001001", (string)result["subunitCd"]);
        Assert.Equal([1, 0], result["questions"].AsArray().Select(q => (int)q["clearFlg"]));
    }

    [Fact]
    public void J4_LessonResultAndNextSubunit()
    {
        // One of the two answers was right, as sent in J3.
        Assert.Contains("正解 1\n/2問", app.Screen);
        Assert.Contains("次の単元", app.Screen);
        app.Tap("一般動詞");
        Assert.Contains("== LessonPage", app.Screen);
        Assert.Contains("/cdn/questions/E100100201.html", app.Screen);
        Answer("E100100201", "2", "2");
        // Closing with [×] and choosing 学習をやめる discards the answer: there is no resume point and
        // still only the one stored result.
        app.Tap("[×]");
        Do("学習をやめる");
        Assert.Contains("== SubunitSelectPage", app.Screen);
        Assert.Null(UserSetting()["break_subunit"]);
        Assert.Single(app.Stored()["subunitResults"].AsArray());
    }

    [Fact]
    public void J5_UnitsAndSubunitsWithNigateFilter()
    {
        // With the filter on, only be動詞 stays listed and the saved flag for E1 becomes "1". Going
        // back shows that the unit list is filtered as well.
        app.Do("toggle", "スイッチ");
        Assert.Contains("be動詞", app.Screen);
        Assert.DoesNotContain("一般動詞", app.Screen);
        Assert.Equal("1", NigateFilter());
        app.Do("back");
        Assert.Contains("文の基本", app.Screen);
        Assert.DoesNotContain("時制", app.Screen);
        app.Do("toggle", "スイッチ");
        Assert.Contains("時制", app.Screen);
        Assert.Equal("0", NigateFilter());
        app.Do("back");
    }

    [Fact]
    public void J6_HomeNextAndReviewUnitsNoticeAndStudyMethod()
    {
        // 最初のホーム表示 (LoginToHome) でブラウザーに開いたお知らせは既読になり、もう開かない
        app.Do("tab 0");
        Assert.DoesNotContain("[browser]", app.Screen);
        Assert.Equal("2", (string)UserSetting()["notice"]["read_version"]);
        Assert.Contains("総学習問題数 2問", app.Screen);
        // The screen text is sliced between the two headings, so each list is checked only within
        // its own section.
        var next = app.Screen[app.Screen.IndexOf("次につづける単元")..app.Screen.IndexOf("復習に最適")];
        Assert.Contains("一般動詞", next);
        var review = app.Screen[app.Screen.IndexOf("復習に最適")..];
        Assert.Contains("be動詞", review);
        app.Tap("[学習法]");
        Assert.Contains("[browser]", app.Screen);
        Assert.Contains("study_method.html", app.Screen);
        app.Do("resume");
        Assert.Contains("== HomeRootPage", app.Screen);
        Assert.DoesNotContain("NEW", app.Screen);
    }

    /// <summary>
    /// 学習の途中でアプリが終わり、次の起動のホームで再開するか尋ねられる (アプリを起動し直す)
    /// </summary>
    [Fact]
    public void J7_ResumeOrDiscardInterruptedLesson()
    {
        app.Tap("一般動詞");
        Answer("E100100201", "2", "2");
        // Relaunching after answering only the first question leaves a resume point, so home asks
        // whether to resume, and resuming opens the second question.
        app.Relaunch();
        Assert.Contains("一般動詞", app.Screen);
        Assert.Contains("再開しますか", app.Screen);
        Do("再開する");
        Assert.Contains("== LessonPage", app.Screen);
        Assert.Contains("/cdn/questions/E100100202.html", app.Screen);

        app.Relaunch();
        // Declining to resume clears the stored resume point.
        Do("再開しない");
        Assert.Contains("== HomeRootPage", app.Screen);
        Assert.Null(UserSetting()["break_subunit"]);
    }

    //==============================================================================
    #region 補助

    /// <summary>
    /// 問題ページのスクリプトがすること: 解答を送り、解説の後に「次へ」を送る
    /// </summary>
    private void Answer(string questionCd, string answer, string correct)
    {
        // The result is 1 only when the answer equals the correct one, so ("1", "1") counts as
        // right and ("2", "3") as wrong.
        int result = answer == correct ? 1 : 0;
        // Submit is sent before next, and the ids end in -1 and -2 to tell them apart. In the $$$
        // raw strings, the JSON braces stay literal and only {{{ }}} is interpolated.
        Do("js " + $$$"""{"id":"{{{questionCd}}}-1","method":"question.submitAnswer","params":{"questionCd":"{{{questionCd}}}","questionPattern":"select","shuffle":0,"result":{{{result}}},"userAnswer":["{{{answer}}}"],"correctAnswer":["{{{correct}}}"]}}""");
        Do("js " + $$$"""{"id":"{{{questionCd}}}-2","method":"question.next","params":{"questionCd":"{{{questionCd}}}","anxietyFlg":0}}""");
    }

    /// <summary>
    /// 1 行を実行し、アプリからの receiveMessage (js) には何も返さない
    /// </summary>
    private void Do(string line)
    {
        app.Do(line);
        while (app.Screen.Contains("[js]")) app.Do("");
    }

    /// <summary>
    /// 端末に保存されたユーザー設定 (UserSetting.json)
    /// </summary>
    private JsonNode UserSetting()
    {
        // The search is recursive and uses Single, so it fails if the file is missing or appears
        // more than once.
        var file = Directory.GetFiles(app.Host.DataDirectory, "UserSetting.json", SearchOption.AllDirectories).Single();
        return JsonNode.Parse(File.ReadAllText(file));
    }

    /// <summary>
    /// 講座「英語 基礎」のニガテのみ表示の保存値
    /// </summary>
    private string NigateFilter()
        => (string)UserSetting()["course_nigate_config"].AsArray().Single(c => (string)c["course_cd"] == "E1")["nigate_filter_flg"];

    #endregion 補助
}
