/*
 * Backs a diagnostics screen. Each time the screen resumes, it fills text cells with environment,
 * build, device, authentication, member, operation-log and StudyCast values. Its tap handlers
 * reset stored read-state, rewrite credentials, raise test errors, send or clear logs, open
 * lessons and result pages built from dummy data, and call StudyCast operations. Every handler
 * runs its work as a delegate passed to the base page's TryInvoke, so exceptions thrown inside,
 * including the deliberate ones from the error test, are left to TryInvoke. Values come from
 * shared singletons such as AppConfigManager, KzemiApi, UserSettingModel, StudyCastModel and
 * LogRecordManager, and handlers that edit them persist them through
 * DataManagerLoader.SaveParallel.
 */
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Exam;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Lesson;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Setting;
public partial class DebugPage : BasePage
{
    /// <summary>
    /// Fixed label shown in the environment cell, where OnResume appends a suffix, giving "本番商用環境
    /// (rel/A)".
    /// </summary>
    public static string EnvDisplayName => "本番商用環境";

    /// <summary>
    /// Screen identifier for this page; LaunchExamResultPage also passes it to ExamResultPage as
    /// its Referer.
    /// </summary>
    public override string ScreenId => "JK999";

    public DebugPage()
    {
        InitializeComponent();

        EnableAndroidBackButtonPressed = true;
    }

    /// <summary>
    /// Refreshes every cell on each resume, so values changed elsewhere (session keys, user
    /// settings, StudyCast link) show up when the user comes back. The async part inside TryInvoke
    /// is not awaited here, so the assignments after that call can run before the business date,
    /// hash and token cells are filled.
    /// </summary>
    protected override void OnResume()
    {
        base.OnResume();

        // Each config value goes through a null-conditional chain, so a missing TargetVersion, Api
        // or StudyCast section shows "(none)" in the cell instead of throwing.
        AppEnv.Detail                   = $"{EnvDisplayName} (rel/A)";
        Version.Detail                  = Microsoft.Maui.ApplicationModel.AppInfo.Current.VersionString ?? "(none)";
        BuildNumber.Detail              = Microsoft.Maui.ApplicationModel.AppInfo.Current.BuildString ?? "(none)";
        AuthUrl.Detail                  = AppConfigManager.Instance.TargetVersion?.AuthUrl ?? "(none)";
        CdnUrl.Detail                   = AppConfigManager.Instance.TargetVersion?.CdnUrl ?? "(none)";
        ApiUrl.Detail                   = AppConfigManager.Instance.TargetVersion?.Api?.Url ?? "(none)";
        LogUrl.Detail                   = AppConfigManager.Instance.TargetVersion?.LogUrl ?? "(none)";
        StudyCastApiUrl.Detail          = AppConfigManager.Instance.TargetVersion?.StudyCast?.ApiUrl ?? "(none)";
        StudyCastDeepLink.Detail        = AppConfigManager.Instance.TargetVersion?.StudyCast?.DeepLink ?? "(none)";
        // Device facts come from MAUI's DeviceInfo and are converted to text for display.
        DeviceIdiom.Detail              = Microsoft.Maui.Devices.DeviceInfo.Current.Idiom.ToString() ?? "(none)";
        DeviceManufacturer.Detail       = Microsoft.Maui.Devices.DeviceInfo.Current.Manufacturer.ToString() ?? "(none)";
        DeviceModel.Detail              = Microsoft.Maui.Devices.DeviceInfo.Current.Model.ToString() ?? "(none)";
        DeviceName.Detail               = Microsoft.Maui.Devices.DeviceInfo.Current.Name.ToString() ?? "(none)";
        DevicePlatform.Detail           = Microsoft.Maui.Devices.DeviceInfo.Current.Platform.ToString() ?? "(none)";
        DeviceVersionString.Detail      = Microsoft.Maui.Devices.DeviceInfo.Current.VersionString.ToString() ?? "(none)";

        TryInvoke(
            async () =>
            {
                // Passes false here, whereas the business-date tap handler passes true; that
                // argument is the only difference between the two refresh paths. The "s" format
                // renders the date as yyyy-MM-ddTHH:mm:ss.
                await jp.co.zenvilia.JukenKisoApp.Models.AppStateModel.Instance.UpdateBizDateAsync(false);
                BizDate.Detail = jp.co.zenvilia.JukenKisoApp.Models.AppStateModel.Instance.BizDate.ToString("s");

                // AWS暗号化APIの結果
                var result = await KzemiApi.Aws.HashAndEncryptAsync();
                // Each field of the hash/encrypt result falls back to "(none)" separately, so one
                // missing value does not blank the other cell.
                AES256WithBase64.Detail = result.AES256WithBase64 ?? "(none)";
                Sha256.Detail = result.Sha256 ?? "(none)";

                // The token fetch has its own catch, so a failure is recorded through
                // AppCenterUtil.TrackError and shown in the cell as a failure text. The exception
                // then does not reach TryInvoke, and the cells assigned earlier in this delegate
                // keep their values.
                try
                {
                    FirebaseToken.Detail = await Plugin.Firebase.CloudMessaging.CrossFirebaseCloudMessaging.Current.GetTokenAsync();
                }
                catch (Exception e)
                {
                    AppCenterUtil.TrackError(e);
                    FirebaseToken.Detail = "(取得失敗)";
                }
            });

        // The handler is attached once, on the first resume.
        if (IsInit)
        {
            // Without the IsInit guard, every resume would add another subscription, and one tap
            // would refresh the business date once per earlier resume.
            BizDate.Tapped += TextCellBizDate_Clicked;
        }
        MemberId.Detail = KzemiApi.Auth.UserId ?? "(none)";
        SessionId.Detail = KzemiApi.Auth.SessionId ?? "(none)";
        AuthId.Detail = KzemiApi.Auth.AuthId ?? "(none)";
        BemorizeId.Detail = KzemiApi.Aws.EncryptedMemberId ?? "(none)";
        LearnSessionId.Detail = LogModel.Instance.LearnSessionId ?? "(none)";
        // Model, an underscore, then platform and version with no separator between them: model X
        // on Android 14 shows "X_Android14".
        LogDeviceInfo.Detail =
            $@"{DeviceInfo.Current.Model}_{DeviceInfo.Current.Platform}{DeviceInfo.Current.VersionString}";

        // The raw referer from AppLauncherModel is turned into a labelled string by
        // GetAppLaunchRefererExpression.
        AppLaunchReferer.Detail = GetAppLaunchRefererExpression(AppLauncherModel.Instance.Referer);

        Line.Detail = MemberAuthStateModel.Instance.Line ?? "(none)";
        Grade.Detail = MemberAuthStateModel.Instance.Grade ?? "(none)";
        // Code and name are joined as "code: name"; when both are null the cell shows just ": ".
        UnivInfo.Detail = $"{UserSettingModel.Instance.UnivCd}: {UserSettingModel.Instance.UnivName}";
        GakubuInfo.Detail = $"{UserSettingModel.Instance.GakubuCd}: {UserSettingModel.Instance.GakubuName}";
        UnivCourseInfo.Detail = $"{UserSettingModel.Instance.UnivCourseCd}: {UserSettingModel.Instance.UnivCourseName}";
        BunriInfo.Detail = $"{UserSettingModel.Instance.BunriCd}: {UserSettingModel.Instance.BunriName}";

        // The user key is shown only while StudyCastModel reports a connection; otherwise the cell
        // shows the not-linked text, whatever UserKey holds.
        if (StudyCastModel.Instance.IsConnecting)
        {
            StudyCastUserKey.Detail = StudyCastModel.Instance.UserKey;
        }
        else
        {
            StudyCastUserKey.Detail = "未連携";
        }
    }

    /// <summary>
    /// Maps the three recognised referer values to "value: label" strings. Any other value, null
    /// included, falls to the default branch, which embeds the raw value, so null yields a string
    /// starting with ":".
    /// </summary>
    private string GetAppLaunchRefererExpression(string referer)
    {
        switch (referer)
        {
            case "app":
                return "app: 通常起動";
            case "url_scheme":
                return "url_scheme: URLスキーム";
            case "notification":
                return "notification: リモート通知";
            default:
                return $"{referer}: その他)";
        }
    }

    /// <summary>
    /// Shared copy handler: it reads the tapped cell from sender, so any TextCell wired to it
    /// copies its own Detail. Cells with an empty Detail, or a sender that is not a TextCell, do
    /// nothing and show no alert.
    /// </summary>
    private void TextCellForCopy_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            if (sender is TextCell cell && !string.IsNullOrEmpty(cell.Detail))
            {
                await Clipboard.Default.SetTextAsync(cell.Detail);

                await DisplayAlert("デバッグ機能", $"クリップボードに{cell.Text}をコピーしました。", "OK");
            }
        });
    }

    /// <summary>
    /// Empties the terms-of-use read version and saves the whole user setting through SaveParallel
    /// before confirming; the alert appears only after the save completes.
    /// </summary>
    private void DeleteTermsOfUse_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            UserSettingManager.Instance.UserSetting.TermsOfUse.ReadVersion = string.Empty;
            await DataManagerLoader.SaveParallel(UserSettingManager.Instance);
            await DisplayAlert("デバッグ機能", "利用規約既読情報をクリアしました。", "OK");
        });
    }

    /// <summary>
    /// Re-fetches the business date with true, unlike OnResume's false. It passes ignoreError and
    /// showLoading options so the tap runs without the loading display.
    /// </summary>
    private void TextCellBizDate_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            await jp.co.zenvilia.JukenKisoApp.Models.AppStateModel.Instance.UpdateBizDateAsync(true);
            BizDate.Detail = jp.co.zenvilia.JukenKisoApp.Models.AppStateModel.Instance.BizDate.ToString("s");
        }, new TryInvokeOption(ignoreError: true, showLoading: false));
    }

    /// <summary>
    /// Builds a map from labels to URL arrays. The chosen array becomes the lesson's question list,
    /// one LessonQuestionItem per URL with a 15 time limit; every entry here holds one URL, so each
    /// lesson has one question.
    /// </summary>
    private void TestLessonButton_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            var urlList = new Dictionary<string, string[]>(){
                { "問題コンテンツ一覧",         new[] { "https://contents.example/test2/B/sp_434/questions/index.html" } },
                { "確認テストコンテンツ一覧",    new[] { "https://contents.example/test2/B/sp_434/questions/checktests/index.html" } },
                { "問題コンテンツ一覧（サンプル）", new[] { "https://contents.example/test2/B/sp_434/questions/sample/index.html" } },
                { "確認テストコンテンツ一覧（サンプル）", new[] { "https://contents.example/test2/B/sp_434/questions/sample/checktests/index.html" } },
                { "装飾テスト（横書き）",         new[] { "https://contents.example/test2/B/sp_434/questions/sample/subjectId/courseId/template_ch_sample_decoration.html" } },
                { "装飾テスト（縦書き）",         new[] { "https://contents.example/test2/B/sp_434/questions/sample/subjectId/courseId/template_cv_sample_decoration.html" } },
                { "ネイティブ連携確認用ページ",   new[] { "https://contents.example/test2/B/sp_434/dev_test/nativehtml/index.html" } },
            };

            var actionResult = await DisplayActionSheet("起動する問題コンテンツを選択", "キャンセル", null, urlList.Keys.ToArray());
            // Any result that is not a key, including the cancel button's text, takes the
            // error-alert branch, so the lookups below only run on a listed label.
            if (!urlList.ContainsKey(actionResult) || urlList[actionResult] == null || urlList[actionResult].Length == 0)
            {
                await DisplayAlert("エラー", "問題コンテンツの起動に失敗しました", "OK");
                return;
            }

            var optionList = urlList[actionResult].Select(url => new LessonQuestionItem { Url = url, TimeLimit = 15 }).ToList();
            // The selected label becomes the lesson title, and the page is pushed modally inside a
            // BaseNavigationPage.
            var viewModel = LessonDataViewModel.CreateForDebug(optionList, false);
            viewModel.Title = actionResult;
            await Navigation.PushModalAsync(
                new BaseNavigationPage(
                        new LessonPage
                        {
                            ViewModel = viewModel,
                        }));
        });
    }

    /// <summary>
    /// Opens a fixed boot-test URL through the base page's OpenUrlAsync with all three flags set to
    /// "0". It uses the same ignoreError/showLoading options as the business-date tap.
    /// </summary>
    private void LaunchBootTestPage_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            await base.OpenUrlAsync(new OpenUrlOption
            {
                Url = $"https://staging.example/test/skst/boot-test.html?p=juken-kiso-t",
                SsoFlg = "0",
                SwitchFlg = "0",
                OpenType = "0",
            });
        }, new TryInvokeOption(ignoreError: true, showLoading: false));
    }

    /// <summary>
    /// Same pattern as the terms-of-use reset: empty the notice read version, save the user
    /// setting, then confirm.
    /// </summary>
    private void DeleteNotice_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            UserSettingManager.Instance.UserSetting.Notice.ReadVersion = string.Empty;
            await DataManagerLoader.SaveParallel(UserSettingManager.Instance);
            await DisplayAlert("デバッグ機能", "お知らせ既読情報をクリアしました。", "OK");
        });
    }

    /// <summary>
    /// Besides the read version, this also empties the study method's BunriCd and UnivCourseCd, so
    /// all three are reset in one save.
    /// </summary>
    private void DeleteStudyMethod_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            UserSettingManager.Instance.UserSetting.StudyMethod.ReadVersion = string.Empty;
            UserSettingManager.Instance.UserSetting.StudyMethod.BunriCd = string.Empty;
            UserSettingManager.Instance.UserSetting.StudyMethod.UnivCourseCd = string.Empty;
            await DataManagerLoader.SaveParallel(UserSettingManager.Instance);
            await DisplayAlert("デバッグ機能", "学習法既読情報をクリアしました。", "OK");
        });
    }

    private void PopToSplashPage_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            // This runs without requiring a network connection and blocks other taps while it runs.
            await PopToSplashPageAsync(false);
        }, new TryInvokeOption(preventOtherInvoke: true, checkNetwork: false, showLoading: false));
    }

    /// <summary>
    /// Registers dummy sub-unit results through HomeModel; the confirmation shows only after that
    /// call completes.
    /// </summary>
    private void SetSubunitResultDummy_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            await HomeModel.Instance.SetSubUnitresultDummy();
            await DisplayAlert("デバッグ機能", "小単元取組結果のダミーデータを登録しました。", "OK");
        });
    }

    /// <summary>
    /// Builds a 20-question dummy sub-unit and opens its result page. Questions are numbered 1–20,
    /// and QuestionCd appends the two-digit number to the sub-unit code, so i=0 gives E100100101
    /// and i=19 gives E100100120.
    /// </summary>
    private void LaunchResultPage_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            var dummyDataLessonResult = new GetSubunitInfoApiResponseSubunitInfo()
            {
                SubjectCd = "E",
                SubjectName = "英語",
                CourseCd = "E1",
                CourseName = "語い",
                UnitCd = "E1001",
                UnitName = "語いの単元①",
                SubunitCd = "E1001001",
                SubunitName = "語い①の小単元①",
                Questions = new List<SubunitQuestion>(),
            };

            for (var i = 0; i < 20; i++)
            {
                // For i from 10 to 19, Result is 1 (ten correct). TimeUpFlg is set for the even
                // ones (10, 12, 14, 16, 18), AnxietyFlg for even multiples of 3 (12, 18), and
                // ClearFlg for odd non-multiples of 3 (11, 13, 17, 19).
                dummyDataLessonResult.Questions.Add(
                    new SubunitQuestion()
                    {
                        QuestionCd = $"E1001001{(i + 1):00}",
                        QuestionOrder = i + 1,
                        Result = i > 9 ? 1 : 0,
                        FilePath = "dummyPath",
                        TimeUpFlg = i > 9 && i % 2 == 0 ? 1 : 0,
                        TimeLimit = 30,
                        AnxietyFlg = i > 9 && i % 2 == 0 && i % 3 == 0 ? 1 : 0,
                        ClearFlg = i > 9 && i % 2 != 0 && i % 3 != 0 ? 1 : 0,
                        LastDoneDate = "2023-10-16",
                        ClearExpFlg = 0,
                        ClearDate = null,
                    });
            }

            var vm = LessonDataViewModel.CreateForLesson(dummyDataLessonResult, false, null);
            // j counts in the order vm.Questions is enumerated and overwrites the view-model
            // flags. Positions 10–19 become correct, even positions 10–18 time up, and only
            // position 15 (odd and a multiple of 3) anxious. This differs from the AnxietyFlg set
            // on the source data.
            var j = 0;
            foreach (var question in vm.Questions)
            {
                question.IsCorrect = j > 9 ? true : false;
                question.IsTimeUp = j > 9 && j % 2 == 0 ? true : false;
                question.IsAnxiety = j > 9 && j % 2 != 0 && j % 3 == 0 ? true : false;
                j++;
            }

            var isVisibleNextSubunit = false;
            SubunitDisplayInfo? nextSubunit = null;
            // Only "次の単元あり" builds the next sub-unit. Any other result, cancel included, opens the
            // result page without one, and only "StudyCast連携済み" adds toast text before pushing.
            var checkResult = await DisplayActionSheet("次の単元有無を選択", "キャンセル", null, "次の単元あり", "次の単元なし", "StudyCast連携済み");
            if (string.Equals(checkResult, "次の単元あり"))
            {
                isVisibleNextSubunit = true;
                nextSubunit = new SubunitDisplayInfo
                {
                    SubjectCd = "E",
                    SubjectName = "英語",
                    CourseCd = "E1",
                    CourseName = "語い",
                    UnitCd = "E1001",
                    UnitName = "語いの単元①",
                    SubunitCd = "E1001002",
                    SubunitName = "語い①の小単元②",
                    QuestionNum = 20,
                    CorrectCount = 0,
                    TimeUpCount = 0,
                    AnxietyCount = 0,
                    ClearCount = 0,
                    LastDoneDate = null,
                };
            }

            if (!string.Equals(checkResult, "StudyCast連携済み"))
            {
                await Navigation.PushModalAsync(new BaseNavigationPage(new LessonResultPage(vm, isVisibleNextSubunit, nextSubunit)));
            }
            else
            {
                vm.ToastText = $@"StudyCastに学習時間を連携しましたテスト.";
                await Navigation.PushModalAsync(new BaseNavigationPage(new LessonResultPage(vm, isVisibleNextSubunit, nextSubunit)));
            }
        });
    }

    /// <summary>
    /// The button's own text holds the state: text containing "ON" switches verbose logging off and
    /// relabels the button, and any other text switches it on. The two stay in step only while the
    /// label is changed solely here.
    /// </summary>
    private void TryInvokeDebug_Clicked(object sender, EventArgs e)
    {
        TryInvoke(() =>
        {
            if (TryInvokeDebug.Text.Contains("ON"))
            {
                BasePage.UseVerboseLog = false;
                TryInvokeDebug.Text = "TryInvoke実行詳細出力: OFF";
            }
            else
            {
                BasePage.UseVerboseLog = true;
                TryInvokeDebug.Text = "TryInvoke実行詳細出力: ON";
            }
        });
    }

    private void SendLog_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            await LogModel.Instance.SendRemainingLogAsync();

            await DisplayAlert("操作ログテスト", "操作ログを送信しました。", "OK");
        });
    }

    /// <summary>
    /// Records?.Count &gt; 0 is false for both a null and an empty list, so either case shows the
    /// no-logs alert.
    /// </summary>
    private void CheckLog_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            if (LogRecordManager.Instance.Records?.Count > 0)
            {
                // Records are serialised indented with null values skipped. A line with the
                // current time and a line with the record count are then placed above the JSON,
                // and the same text is what gets copied.
                var logText = JsonUtil.SerializeObject(LogRecordManager.Instance.Records, writeIndented: true, ignoreNullValue: true);
                logText = StringUtil.ToMultiLine(new[] { "確認日時: " + DateTimeUtil.NowToString("s"), $"レコード数: {LogRecordManager.Instance.Records.Count}件", logText });
                // The two-button DisplayAlert returns true for the copy button, so the clipboard
                // is written only on that choice.
                if (await DisplayAlert("未送信の操作ログ", logText, "クリップボードにコピー", "閉じる"))
                {
                    await Clipboard.Default.SetTextAsync(logText);
                    await DisplayAlert("デバッグ機能", "クリップボードに未送信の操作ログ情報をコピーしました。", "OK");
                }
            }
            else
            {
                await DisplayAlert("未送信の操作ログ", "未送信の操作ログはありません。", "閉じる");
            }
        });
    }

    private void ClearLog_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            // Clears the in-memory records and then saves the manager, so the empty state is
            // persisted before the alert.
            LogRecordManager.Instance.Clear();
            await DataManagerLoader.SaveParallel(LogRecordManager.Instance);

            await DisplayAlert("操作ログテスト", "操作ログをクリアしました。", "OK");
        });
    }

    /// <summary>
    /// Each entry raises an AppException with a distinct code and a final value such as "none",
    /// "update_session", "login", "retry", "update_app" or "reboot". These exceptions are thrown
    /// inside the TryInvoke delegate, so the page's shared handling reacts to them. The retry entry
    /// passes an extra cancel-button text, and the network entry calls CheckNetwork(true) instead
    /// of throwing.
    /// </summary>
    private void ErrorHandlingTest_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            var actionList = new Dictionary<string, Action>(){
                { "通常エラー", () => { throw new AppException("エラーハンドリングテスト", "通常エラーハンドリングテストです", "OK", default(AppExceptionType), "AE00-0000-0001", "none"); } },
                { "認証切れエラー", () => { throw new AppException("エラーハンドリングテスト", "認証切れエラーハンドリングテストです", "OK", default(AppExceptionType), "AE00-0000-0002", "update_session"); } },
                { "再ログイン要求エラー", () => { throw new AppException("エラーハンドリングテスト", "再ログイン要求エラーハンドリングテストです", "OK", default(AppExceptionType), "AE00-0000-0003", "login"); } },
                { "リトライ可能エラー", () => { throw new AppException("エラーハンドリングテスト", "リトライ可能エラーハンドリングテストです", "リトライ", "キャンセル", default(AppExceptionType), "AE00-0000-0004", "retry"); } },
                { "アプリのアップデート要求", () => { throw new AppException("エラーハンドリングテスト", "アプリのアップデート要求ハンドリングテストです", "OK", default(AppExceptionType), "AE00-0000-0005", "update_app"); } },
                { "ネットワーク接続チェック", () => { BaseModel.CheckNetwork(true); } },
                { "メンテナンスエラー", () => { throw new AppException("メンテナンスのお知らせ", AppConfigManager.Instance.TargetVersion.Maintenance.Message, "閉じる", default(AppExceptionType), null, "reboot"); } },
            };

            var result = await DisplayActionSheet("発火するエラーを選択", "キャンセル", null, actionList.Keys.ToArray());
            // Cancel returns its button text, which is not a key, so nothing runs.
            if (!actionList.ContainsKey(result) || actionList[result] == null)
            {
                return;
            }

            actionList[result].Invoke();
        });
    }

    // 認証情報を手動で書き換え
    private void RewriteAuthData_Clicked(object sender, EventArgs e)
    {
        // Each choice maps to a mode string. The combined "sessionid:authid" contains both
        // markers, so it triggers both prompts.
        TryInvoke(async () =>
        {
            var actionList = new Dictionary<string, string>(){
                { "セッションキーのみ", "sessionid" },
                { "認証キーのみ", "authid" },
                { "セッションキー・認証キー", "sessionid:authid" },
            };

            var result = await DisplayActionSheet("認証情報書き換え", "キャンセル", null, actionList.Keys.ToArray());
            if (!actionList.ContainsKey(result) || actionList[result] == null)
            {
                return;
            }

            // Both values start as the current ones, so a prompt that is skipped or cancelled
            // (DisplayPromptAsync returning null) leaves that value unchanged.
            var newSessionId = KzemiApi.Auth.SessionId;
            var newAuthId = KzemiApi.Auth.AuthId;

            if (actionList[result].Contains("sessionid"))
            {

                newSessionId = await DisplayPromptAsync("セッションキー書き換え", "新しい値を入力してください", "OK", "キャンセル", keyboard: Keyboard.Url, initialValue: KzemiApi.Auth.SessionId) ?? KzemiApi.Auth.SessionId;
            }

            if (actionList[result].Contains("authid"))
            {
                newAuthId = await DisplayPromptAsync("認証キー書き換え", "新しい値を入力してください", "OK", "キャンセル", keyboard: Keyboard.Url, initialValue: KzemiApi.Auth.AuthId) ?? KzemiApi.Auth.AuthId;
            }

            // Nothing is restored or saved unless at least one value actually differs from the
            // current session.
            if (!string.Equals(KzemiApi.Auth.SessionId, newSessionId) || !string.Equals(KzemiApi.Auth.AuthId, newAuthId))
            {
                // 認証情報を上書き
                BaseModel.CheckNetwork(true);
                // The user ID is passed through unchanged. The secure-storage values are then read
                // back from KzemiApi.Auth, so storage receives whatever RestoreSession kept, and
                // SaveParallel persists them.
                KzemiApi.Auth.RestoreSession(KzemiApi.Auth.UserId, newSessionId, newAuthId);
                SecureStorageManager.Instance.MemberId = KzemiApi.Auth.UserId;
                SecureStorageManager.Instance.SessionId = KzemiApi.Auth.SessionId;
                SecureStorageManager.Instance.AuthId = KzemiApi.Auth.AuthId;
                await DataManagerLoader.SaveParallel(SecureStorageManager.Instance);
            }
        });
    }

    // StudyCast時間加算テスト
    private void StudyCastTimeAdd_Clicked(object sender, EventArgs e)
    {
        // Maps Japanese subject labels to the subject keys sent to StudyCast. Both maps are
        // rebuilt on every tap, before TryInvoke runs.
        var actionCategoryList = new Dictionary<string, string>(){
                { "英語", "english" },
                { "数学", "math" },
                { "国語", "japanese" },
                { "物理", "physics" },
                { "化学", "chemistry" },
                { "生物", "biology" },
                { "地学", "earth_science" },
                { "日本史", "japanese_history" },
                { "世界史", "world_history" },
                { "地理", "geography" },
                { "現代社会", "contemporary_sociery" },
                { "政治経済", "politics_and_economics" },
                { "倫理", "ehics" },
                { "公民", "civics" },
                { "その他", "other" },
                { "理科", "science" },
                { "社会(地歴公民)", "social_studies" },
            };

        // Time values are seconds: "1分" is 60 and "20時間" is 72000.
        var actionTimeList = new Dictionary<string, int>(){
                { "1分", 60 },
                { "5分", 300 },
                { "10分", 600 },
                { "30分", 1800 },
                { "1時間", 3600 },
                { "5時間", 18000 },
                { "10時間", 36000 },
                { "15時間", 54000 },
                { "20時間", 72000 },
        };

        TryInvoke(async () =>
        {
            if (!StudyCastModel.Instance.IsConnecting)
            {
                await DisplayAlert("StudyCast未連携", "userKeyがありません。StudyCast連携後、再度実行してください。", "閉じる");
                return;
            }

            var resultCategory = await DisplayActionSheet("連携する教科・科目を選択", "キャンセル", null, actionCategoryList.Keys.ToArray());
            // Both a null result and the cancel text return; any other result is a key, so the
            // lookups at the call below succeed.
            if (resultCategory == null || resultCategory.Equals("キャンセル"))
            {
                return;
            }

            var result = await DisplayActionSheet("連携する勉強時間を選択", "キャンセル", null, actionTimeList.Keys.ToArray());
            if (result == null || result.Equals("キャンセル"))
            {
                return;
            }

            // Sends the chosen subject key and seconds, for example "数学" with "30分" sends "math"
            // and 1800, then shows the message returned by StudyCastModel.
            var timeAddResult = await StudyCastModel.Instance.TimeAddAsync(actionCategoryList[resultCategory], actionTimeList[result]);
            await DisplayAlert("連携完了", timeAddResult.Message, "閉じる");
        });
    }

    // StudyCast連携解除テスト
    private void StudyCastSynchronize_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            if (!StudyCastModel.Instance.IsConnecting)
            {
                await DisplayAlert("StudyCast未連携", "userKeyがありません。StudyCast連携後、再度実行してください。", "閉じる");
                return;
            }

            // Runs only while linked; the confirmation shows after SynchronizeAsync completes.
            await StudyCastModel.Instance.SynchronizeAsync();
            await DisplayAlert("連携解除", "StudyCast連携を解除しました。", "閉じる");
        });
    }

    // StudyCast UserKey削除テスト
    private void DeleteUserKey_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            if (!StudyCastModel.Instance.IsConnecting)
            {
                await DisplayAlert("StudyCast未連携", "userKeyがありません。StudyCast連携後、再度実行してください。", "閉じる");
                return;
            }

            await StudyCastModel.Instance.DeleteUserKeyAsync();
            // The cell is set to the not-linked text directly rather than re-read from
            // StudyCastModel.
            StudyCastUserKey.Detail = "未連携";
            await DisplayAlert("UserKey削除", "AWSからUserKeyを削除しました。", "閉じる");
        });
    }

    // StudyCast 不正なuserKeyを設定する
    private void SetBadUserKey_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            if (!StudyCastModel.Instance.IsConnecting)
            {
                await DisplayAlert("StudyCast未連携", "userKeyがありません。StudyCast連携後、再度実行してください。", "閉じる");
                return;
            }

            // Appending "A" changes the held key so it no longer equals the issued one; the cell
            // shows the altered value immediately.
            StudyCastModel.Instance.UserKey = StudyCastModel.Instance.UserKey + "A";
            StudyCastUserKey.Detail = StudyCastModel.Instance.UserKey;
            await DisplayAlert("不正UserKeyの設定", "アプリで保持しているUserKeyを不正なUserKeyに変更しました。", "閉じる");
        });
    }

    // StudyCast 不正なApikeyを設定する
    private void SetBadApiKey_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            // Unlike the user-key handlers, this one does not check the StudyCast connection; it
            // appends "A" to the stored ApiKey unconditionally.
            KzemiApi.StudyCast.Preference.ApiKey = KzemiApi.StudyCast.Preference.ApiKey + "A";
            await DisplayAlert("不正ApiKeyの設定", "アプリで保持しているApiKeyを不正なApiKeyに変更しました。", "閉じる");
        });
    }

    // StudyCast設定のリフレッシュを行う
    private void RefreshStudyCastSetting_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            // 環境情報をリフレッシュ
            await AppStateModel.Instance.UpdateAppConfigAsync(false);

            // 会員情報をリフレッシュ
            await UserSettingModel.Instance.IsAlreadySetUserInfoAsync();

            // userKeyの表示を更新
            if (!StudyCastModel.Instance.IsConnecting)
            {
                // Re-evaluated after both refreshes, so the cell reflects the connection state
                // those calls leave behind.
                StudyCastUserKey.Detail = "未連携";
            }
            else
            {
                StudyCastUserKey.Detail = StudyCastModel.Instance.UserKey;
            }
            await DisplayAlert("StudyCast連携設定のリフレッシュ", "StudyCast連携に関する設定値をリフレッシュしました。", "閉じる");
        });
    }
    /// <summary>
    /// Each entry is a three-item array: message text, "top" or "bottom", and an icon file name or
    /// null for a plain toast.
    /// </summary>
    private void ShowToast_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            const string CANCEL_STRING = "キャンセル";
            var selection = new Dictionary<string, string[]>(){
                { "通常テキスト　上", new[] { "トーストサンプルです。トーストサンプルです。", "top", null } },
                { "通常テキスト　下", new[] { "トーストサンプルです。トーストサンプルです。", "bottom", null } },
                { "アイコン付テキスト　上", new[] { "トーストサンプルです。トーストサンプルです。", "top", "icon_tabbar_units.png" } },
                { "アイコン付テキスト　下", new[] { "トーストサンプルです。トーストサンプルです。", "bottom", "icon_tabbar_units.png" } },
            };

            var result = await DisplayActionSheet("どのようにトーストを表示しますか？", CANCEL_STRING, null, selection.Keys.ToArray());
            if (string.Equals(result, CANCEL_STRING) || !selection.ContainsKey(result))
            {
                return;
            }

            // Position defaults to Top and switches to Bottom only when the second item equals
            // "bottom".
            var position = Controls.UserDialogs.Maui.ToastPosition.Top;
            if (string.Equals(selection[result][1], "bottom"))
            {
                position = Controls.UserDialogs.Maui.ToastPosition.Bottom;
            }

            // Passes the text, the chosen position, 2000 and the icon name (possibly null) to
            // LoadingUtil.ShowToast.
            LoadingUtil.ShowToast(selection[result][0], position, 2000, selection[result][2]);
        });
    }

    /// <summary>
    /// Builds a ten-question dummy exam and opens its result page with the chosen correct count and
    /// time offset.
    /// </summary>
    private void LaunchExamResultPage_Clicked(object sender, EventArgs e)
    {
        TryInvoke(async () =>
        {
            const string CANCEL_STRING = "キャンセル";
            var selectCorrectCount = new Dictionary<string, int>(){
                { "全問正解", 10 },
                { "9問正解", 9 },
                { "8問正解", 8 },
                { "7問正解", 7 },
                { "6問正解", 6 },
                { "5問正解", 5 },
                { "4問正解", 4 },
                { "3問正解", 3 },
                { "2問正解", 2 },
                { "1問正解", 1 },
                { "0問正解", 0 },
            };

            var selectedCorrectCount = await DisplayActionSheet("正答数を選択", CANCEL_STRING, null, selectCorrectCount.Keys.ToArray());
            // Only the cancel text is rejected; every other returned value is one of the listed
            // keys.
            if (string.Equals(selectedCorrectCount, CANCEL_STRING))
            {
                return;
            }

            var selectTimeUp = new Dictionary<string, int>(){
                { "10分1秒超過", 601 },
                { "10分超過", 600 },
                { "9分59秒超過", 599 },
                { "5分1秒超過", 301 },
                { "5分超過", 300 },
                { "4分59秒超過", 299 },
                { "1秒超過", +1 },
                { "制限時間ちょうど", 0 },
                { "1秒余り", -1 },
                { "1分余り", -60 },
            };

            var result = await DisplayActionSheet("時間切れ有無を選択", CANCEL_STRING, null, selectTimeUp.Keys.ToArray());
            if (string.Equals(result, CANCEL_STRING))
            {
                return;
            }

            // WorkingTime is the 600 time limit plus the chosen offset in seconds: "10分1秒超過" gives
            // 1201, "制限時間ちょうど" gives 600, and "1分余り" gives 540.
            var examInfo = new ExamInfoDetailData
            {
                SubjectCd = "E",
                SubjectName = "英語",
                ExamCd = "EE12024001",
                ExamName = "ダミー確認テスト",
                TimeLimit = 600,
                WorkingTime = 600 + selectTimeUp[result],
                LastDoneDate = DateTime.Now.ToString("yyyy-MM-dd"),
                StudyCastSubject = "english",
                Questions = new List<ExamQuestionDetail>(),
            };
            // The first correctCount questions get Result 1 and answer "1", the rest 0 and "0";
            // with 7 chosen, questions 1–7 are correct.
            var correctCount = selectCorrectCount[selectedCorrectCount];
            for (var i = 0; i < 10; i++)
            {
                // CorrectRate falls by 10 per question, from 100 for the first to 10 for the
                // tenth. QuestionCd appends the two-digit number to the exam code, giving
                // EE1202400101 through EE1202400110.
                examInfo.Questions.Add(new ExamQuestionDetail()
                {
                    QuestionCd = $"{examInfo.ExamCd}{(i + 1):00}",
                    QuestionTitle = $"ダミー問題{examInfo.ExamCd}{(i + 1):00}",
                    QuestionOrder = i + 1,
                    CorrectRate = 100 - ((double)10 * i),
                    FilePath = "/questions/sample/E/E2/E200100101_sample.html",
                    Result = i < correctCount ? 1 : 0,
                    UserAnswer = i < correctCount ? "1" : "0",
                    LastDoneDate = DateTime.Now.ToString("yyyy-MM-dd"),
                });
            }

            var vm = ExamDataViewModel.CreateForResult(examInfo);
            // The two-button alert returns true for "表示する", which sets a long toast text before
            // pushing. Both branches push the same page with ScreenId as its Referer.
            if (await DisplayAlert("", "StudyCast連携時のToast表示有無を選択", "表示する", "表示しない"))
            {
                vm.ToastText = $"StudyCastに学習時間を連携しましたテスト.テキスト量多い状態の表示テスト テストテストテストテストテストテストテストテストテストテストテストテスト";
                await Navigation.PushModalAsync(new BaseNavigationPage(new ExamResultPage { ViewModel = vm, Referer = ScreenId }));
            }
            else
            {
                await Navigation.PushModalAsync(new BaseNavigationPage(new ExamResultPage { ViewModel = vm, Referer = ScreenId }));
            }
        });
    }

}
