/*
 * End-to-end job tests for the exam flow, driven through the JobApp text host. They cover listing
 * exams, taking one and saving the score, viewing the stored result and its evaluation, reading
 * explanations, and redoing only the wrong question. The tests share one JobApp through the class
 * fixture and run in name order, so each one continues from the screen the previous one left: J1
 * logs in, J2 starts from the exam list, and so on. When the app calls into the question page's
 * script, the screen shows a "[js]" line, and the test answers as the page would, either with Done
 * or with an app.answer.get reply built by AnswerGet.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using Xunit;

namespace jp.co.zenvilia.Tests.Jobs;

/// <summary>
/// テスト一覧・テストの受験と採点・結果と評価・解説・まちがえた問題の復習
/// </summary>
public class ExamTests : IClassFixture<JobApp>
{
    private readonly JobApp app;

    public ExamTests(JobApp app) => this.app = app;

    /// <summary>ページが app.sleep などに返す応答</summary>
    private const string Done = "{\"result\":{\"execResult\":\"1\"}}";

    /// <summary>ページの応答を待つ呼び出し (app.sleep など) に、ページとして答えていく</summary>
    private string Settle()
    {
        while (app.Screen.Contains("[js]")) app.Do(Done);
        // Returns the screen once every pending script call has been answered.
        return app.Screen;
    }

    /// <summary>ページが app.answer.get に返す解答 (userAnswer "0" は未解答)</summary>
    private string AnswerGet(string questionCd, string answer, string correct)
    {
        // Checks that the pending call is app.answer.get before answering, so a mismatch fails
        // here rather than passing the wrong reply on.
        Assert.Contains("[js] receiveMessage('{\"method\":\"app.answer.get\"", app.Screen);
        // result is 1 when answer equals correct, otherwise 0; for example,
        // AnswerGet("E100100201", "0", "2") sends result 0 with userAnswer "0".
        return app.Do($"{{\"result\":{{\"questionCd\":\"{questionCd}\",\"questionPattern\":\"select\",\"shuffle\":0,\"result\":{(answer == correct ? 1 : 0)},"
            + $"\"userAnswer\":[\"{answer}\"],\"correctAnswer\":[\"{correct}\"]}}}}");
    }

    [Fact]
    public void J1_ExamListShowsOnlyExamsInTerm()
    {
        // J1 sorts first by name, so it performs the login that the later tests rely on.
        app.LoginToHome();
        // Tab 3 is the exam list, ExamListRootPage.
        app.Do("tab 3");
        Assert.Contains("== ExamListRootPage", app.Screen);
        Assert.Contains("配信終了したテストは表示されません。", app.Screen);
        Assert.Contains("英語確認テスト1", app.Screen);
        // An exam outside its delivery term is not listed.
        Assert.DoesNotContain("確認テスト0", app.Screen);
        Assert.Contains("数学確認テスト1", app.Tap("数学"));
        Assert.Contains("英語確認テスト1", app.Tap("英語"));
    }

    [Fact]
    public void J2_TakeExamAnswerAndScoreIsSaved()
    {
        // Starts from the exam list screen left by J1.
        app.Tap("[テストを受ける]");
        // userAnswer=0 in the URL marks the question as unanswered.
        Assert.Contains("E100100101.html?mode=exam&userAnswer=0", app.Screen);
        // Each [次へ] makes the app ask the page for its current answer; the four answers below give
        // results 1, 0, 1, 1.
        app.Tap("[次へ]");
        AnswerGet("E100100101", "1", "1");
        app.Tap("[次へ]");
        AnswerGet("E100100201", "0", "2");
        app.Tap("[次へ]");
        AnswerGet("E100200101", "2", "2");
        Assert.Contains("E100200201.html?mode=exam", app.Screen);
        // Opening the question list also reads the current question's answer first.
        app.Tap("[問題一覧]");
        AnswerGet("E100200201", "3", "3");
        // Splitting on "回答済" and subtracting one counts its occurrences: four answers were given,
        // but the second was "0" (unanswered), leaving 3.
        Assert.Equal(3, app.Screen.Split("回答済").Length - 1);

        app.Tap("[採点する]");
        Assert.Contains("採点しますか？", app.Screen);
        // Confirming the score triggers an app.sleep call, which must be answered before the final
        // answer read.
        Assert.Contains("app.sleep", app.Do("採点する"));
        app.Do(Done);
        AnswerGet("E100200201", "3", "3");
        Assert.Contains("== ExamResultPage", app.Screen);
        // Single fails unless exactly one exam result was stored.
        var saved = app.Stored()["examResults"].AsArray().Single();
        Assert.Equal("EX0001", (string)saved["examCd"]);
        Assert.Equal("1,0,1,1", string.Join(",", saved["questions"].AsArray().Select(q => (int)q["result"])));
        Assert.Equal("1,0,2,3", string.Join(",", saved["questions"].AsArray().Select(q => (string)q["userAnswer"])));
    }

    [Fact]
    public void J3_StoredResultIsEvaluatedByCourseCriteria()
    {
        // Closes back to the list, from which [結果を見る] reopens the stored result.
        app.Tap("[×]");
        app.Tap("[結果を見る]");
        // 3/4 = 75%: 国公立大コース (high 80, middle 60) で星 2、時間内なので総合 A
        Assert.Contains("== ExamResultPage", app.Screen);
        Assert.Contains("正答数 3", app.Screen);
        Assert.Contains("illust_exam_total_evaluation_a", app.Screen);
        Assert.Contains("icon_exam_star_2", app.Screen);
        Assert.Contains("間違えた問題を解き直して", app.Screen);
        Assert.Contains("/cdn/images/evaluation_criteria.png", app.Tap("[評価基準]"));
        app.Tap("[閉じる]");

        // 結果画面の利用ログ (テスト名のタグ付き) がサーバーに届いている
        app.Host.Loop.Invoke(() => LogModel.Instance.SendRemainingLogAsync()).GetAwaiter().GetResult();
        // The logs are flushed through the host loop first, then looked up in the stored state by
        // screen JK412 and the exam-name tag.
        Assert.Contains(app.Stored()["logs"].AsArray(), l => (string)l["screen_id"] == "JK412" && ((string)l["tags"]).Contains("exam_name=英語確認テスト1"));
    }

    [Fact]
    public void J4_ExplanationOfAQuestion()
    {
        // Opens the explanation of the second question, the one answered "0", so it shows
        // userAnswer=0 and the incorrect icon.
        app.Tap("一般動詞 (1)");
        Assert.Contains("== ExamExplanationPage", app.Screen);
        Assert.Contains("E100100201.html?mode=explanation&userAnswer=0", app.Screen);
        Assert.Contains("icon_incorrect_24", app.Screen);
        // [次へ] moves to the third question, whose stored answer was 2.
        Assert.Contains("E100200101.html?mode=explanation&userAnswer=2", app.Tap("[次へ]"));
        app.Tap("[×]");
        // Closing leaves script calls pending, which must be settled before the result page shows.
        Assert.Contains("== ExamResultPage", Settle());
    }

    [Fact]
    public void J5_ReviewRedoesOnlyTheWrongQuestion()
    {
        // Review loads only the question marked wrong, E100100201.
        app.Tap("[まちがえた問題を復習する]");
        Assert.Contains("== ExamReviewPage", app.Screen);
        Assert.Contains("E100100201.html?mode=review", app.Screen);
        // The test plays the page script, posting submitAnswer with the correct answer "2".
        app.Do("js {\"id\":\"E100100201-1\",\"method\":\"question.submitAnswer\",\"params\":{\"questionCd\":\"E100100201\",\"questionPattern\":\"select\","
            + "\"shuffle\":0,\"result\":1,\"userAnswer\":[\"2\"],\"correctAnswer\":[\"2\"]}}");
        // アプリはページの要求 id に成功を返す
        Assert.Contains("\"result\":{\"execResult\":\"1\"},\"id\":\"E100100201-1\"", app.Screen);
        Settle();
        // question.next on the only review question ends the review and returns to the result
        // page.
        app.Do("js {\"id\":\"E100100201-2\",\"method\":\"question.next\",\"params\":{\"questionCd\":\"E100100201\",\"anxietyFlg\":0}}");
        Assert.Contains("== ExamResultPage", Settle());
        // The review does not add a second stored result.
        Assert.Single(app.Stored()["examResults"].AsArray());
    }
}
