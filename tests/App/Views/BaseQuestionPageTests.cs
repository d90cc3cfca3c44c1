/*
 * Tests how BaseQuestionPage routes JSON messages posted by a WebView page script. Known methods
 * raise the matching event and reply through receiveMessage, a missing params object gets an error
 * code, and an unknown method gets no reply. A nested QuestionPage supplies the WebView and screen
 * id, exposes protected members and records raised events as strings. Each test calls Init before
 * building the page and attaches the WebView, so evaluated scripts land in
 * ViewTestPlatform.Scripts and receive ScriptReply. One test covers the other direction, reading
 * an answer the page returns through ExecJsAppAnswerGet.
 */
using System.Text.Json;
using jp.co.zenvilia.JukenKisoApp.Models.Data.JSInterfaces.Responses;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using Xunit;

namespace jp.co.zenvilia.Tests.App;

/// <summary>
/// BaseQuestionPage: ページのスクリプトからのメッセージの振り分けと返答
/// </summary>
[Collection(ViewTestPlatform.Name)]
public class BaseQuestionPageTests
{
    /// <summary>
    /// 問題ページ（画面ID JK211、WebView を 1 つ持つ）
    /// </summary>
    private sealed class QuestionPage : BaseQuestionPage
    {
        /// <summary>
        /// Public so the test can attach a handler to it and post messages into it.
        /// </summary>
        public readonly ExWebView WebView = new();
        public readonly List<string> Events = new();

        public override string ScreenId => "JK211";
        protected override ExWebView ContentWebView => WebView;
        /// <summary>
        /// Exposes the protected running flag, so a test can wait on a message that produces no
        /// script.
        /// </summary>
        public bool IsBusy => IsMessageReceivedRunning;
        public Task<AppAnswerGetResponse> AnswerGet() => ExecJsAppAnswerGet();

        public QuestionPage()
        {
            // Each event is stored as its name plus the question code, so a test compares a single
            // list of strings.
            SubmitAnswerRequested += (_, e) => Events.Add("submitAnswer " + e.QuestionCd);
            NextRequested += (_, e) => Events.Add("next " + e.QuestionCd);
            // 最初の表示（OnResume でメッセージの受信を始める）
            OnAppearing();
        }
    }

    /// <summary>
    /// Two valid params payloads, then the same two methods without params, each expecting its own
    /// error code.
    /// </summary>
    [Theory]
    [InlineData("question.submitAnswer", """{"questionCd":"Q1","result":1,"userAnswer":["a"]}""", "submitAnswer Q1", null)]
    [InlineData("question.next", """{"questionCd":"Q2","anxietyFlg":0}""", "next Q2", null)]
    [InlineData("question.submitAnswer", null, null, "AE01-0211-1101")]
    [InlineData("question.next", null, null, "AE01-0211-1102")]
    public void KnownMethod_RaisesEventAndReplies(string method, string @params, string expectedEvent, string expectedError)
    {
        ViewTestPlatform.Init();
        var page = new QuestionPage();
        ViewTestPlatform.Attach(page.WebView);
        // When params is null, the "params" key is left out of the message entirely rather than
        // sent as null.
        var paramsJson = @params == null ? "" : $""","params":{@params}""";

        // The message id "7" must come back unchanged in the reply.
        page.WebView.OnMessagePosted($$"""{"id":"7","method":"{{method}}"{{paramsJson}}}""");
        ViewTestPlatform.WaitUntil(() => ViewTestPlatform.Scripts.Count == 1);

        // 返答は receiveMessage('{JSON}') で、成功なら execResult "1"、引数が無ければエラーコード
        var script = ViewTestPlatform.Scripts[0];
        Assert.StartsWith("receiveMessage('", script);
        // Strips the leading receiveMessage(' and the closing two characters ') to leave the JSON;
        // ^2 drops those last two.
        using var reply = JsonDocument.Parse(script["receiveMessage('".Length..^2]);
        Assert.Equal("7", reply.RootElement.GetProperty("id").GetString());
        if (expectedError == null)
        {
            Assert.Equal("1", reply.RootElement.GetProperty("result").GetProperty("execResult").GetString());
            Assert.Equal(new[] { expectedEvent }, page.Events);
        }
        else
        {
            Assert.Equal(expectedError, reply.RootElement.GetProperty("error").GetProperty("message").GetString());
            Assert.Empty(page.Events);
        }
    }

    [Fact]
    public async Task AnswerGet_ReadsAnAnswerWithAQuote()
    {
        ViewTestPlatform.Init();
        var page = new QuestionPage();
        ViewTestPlatform.Attach(page.WebView);
        // ページは JSON 文字列を返し、Android はそれをエスケープして渡す（解答 I"m の引用符は \\\" になる）
        ViewTestPlatform.ScriptReply = """{\"result\":{\"questionCd\":\"Q1\",\"result\":1,\"userAnswer\":[\"I\\\"m\"]}}""";

        // ExecJsAppAnswerGet evaluates a script, which the test handler records and answers with
        // ScriptReply.
        var response = await page.AnswerGet();

        Assert.Equal(("Q1", 1), (response.Result.QuestionCd, response.Result.Result));
        // Both levels of escaping must be undone for the answer to come back as I"m.
        Assert.Equal(new[] { "I\"m" }, response.Result.UserAnswer);
    }

    [Fact]
    public void UnknownMethod_GetsNoReply()
    {
        ViewTestPlatform.Init();
        var page = new QuestionPage();
        ViewTestPlatform.Attach(page.WebView);

        page.WebView.OnMessagePosted("""{"id":"8","method":"question.unknown","params":{}}""");
        // With no reply to wait for, the test waits on the busy flag instead of the script count,
        // then checks that nothing was sent.
        ViewTestPlatform.WaitUntil(() => !page.IsBusy);

        Assert.Empty(ViewTestPlatform.Scripts);
        Assert.Empty(page.Events);
    }
}
