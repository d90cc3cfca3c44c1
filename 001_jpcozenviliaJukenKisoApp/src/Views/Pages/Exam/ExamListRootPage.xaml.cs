/*
 * Lists the exams of each subject under tabs, and from a tab's panel either starts an exam or
 * opens its result. Each OnResume refreshes the app config, reloads the exam info list and
 * rebuilds the tab collection on the ExamInfoViewModel that serves as BindingContext, keeping the
 * chosen subject when its SubjectCd is still present. The start and result commands are created
 * anew on every rebuild and handed to each tab, whose panels pass back the tapped item. Both
 * commands fetch the exam detail, refuse exams without questions, build an ExamDataViewModel, log
 * it and push a modal page.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Layouts;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Exam;

/// <summary>
/// テスト一覧画面（ルート）
/// </summary>
public partial class ExamListRootPage : BasePage
{
    /// <summary>
    /// 画面ID
    /// </summary>
    public override string ScreenId => "JK401";




    /// <summary>
    /// Set as BindingContext in the constructor; its Subjects collection is replaced on every
    /// resume.
    /// </summary>
    private ExamInfoViewModel viewModel = new ExamInfoViewModel();
    private ExamPageModel model = new ExamPageModel();
    /// <summary>
    /// Null until InitCommand runs, which SetSubjects calls before building the tabs that receive
    /// these commands.
    /// </summary>
    private Command? startExamCommand;
    private Command? checkResultCommand;

    public ExamListRootPage()
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    protected override void OnResume()
    {
        base.OnResume();

        this.TryInvoke(
            async () =>
            {
                // 教科情報設定
                await this.SetSubjects();
                // Because the collection was just replaced, the earlier selection is matched by
                // SubjectCd rather than by reference; either way, Subjects[0] needs the loaded
                // list to hold at least one subject.
                if (viewModel.SelectedSubject == null)
                {
                    viewModel.SelectedSubject = viewModel.Subjects[0];
                }
                else
                {
                    // タブを維持する対応
                    var beforeSubjectCd = viewModel.SelectedSubject.SubjectCd;
                    // Falls back to the first tab if the previously selected subject is no longer
                    // in the new list.
                    viewModel.SelectedSubject = viewModel.Subjects.FirstOrDefault(x => string.Equals(x.SubjectCd, beforeSubjectCd)) ?? viewModel.Subjects[0];
                }

                // ログ送信、GA送信
                PoolLog_DisplayPage();
                SendGA_DisplayPage();
            },
            new TryInvokeOption()
            {
                ShowLoading = true,
                PreventOtherInvoke = true
            }
        );
    }

    private async Task SetSubjects()
    {
        // アプリ設定・テスト情報取得
        InitCommand();
        await AppStateModel.Instance.UpdateAppConfigAsync();
        // Both fetches are awaited before any tab is built, so the tabs reflect the freshly loaded
        // list.
        await DataManagerLoader.LoadParallel(
            ExamInfoListManager.Instance
        );

        // 表示用のView情報を生成する。
        viewModel.Subjects = new System.Collections.ObjectModel.ObservableCollection<ExamListPageSubjectTabData>();
        // The width is computed once from the subject count and shared by every tab; for three
        // subjects, each tab gets the single value of CalcSubjectTabWidth(3).
        var width = model.CalcSubjectTabWidth(ExamInfoListManager.Instance.Subjects.Count());
        foreach (var subject in ExamInfoListManager.Instance.Subjects)
        {
            // 1教科分のViewModel生成
            var item = new ExamListPageSubjectTabData(subject, startExamCommand!, checkResultCommand!)
            {
                // 1教科の幅
                SubjectItemWidth = width
            };
            // Tabs are added in the order of ExamInfoListManager.Subjects.
            viewModel.Subjects.Add(item);
        }
    }

    /// <summary>
    /// 内部コマンド初期化
    /// </summary>
    private void InitCommand()
    {
        // Creates fresh Command instances on each call; tabs built earlier keep the previous
        // instances.
        startExamCommand = new Command(StartExamCommand);
        checkResultCommand = new Command(CheckResultCommand);
    }

    /// <summary>
    /// 教科タブの選択が変更されたときの処理
    /// </summary>
    private void SubjectTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        viewModel.SelectedSubject = e.CurrentSelection.FirstOrDefault() as ExamListPageSubjectTabData;

        // A null Exams counts as no exams, because null?.Count > 0 evaluates to false; with no
        // exams the second message is shown in TextBlack, otherwise the first note in the gray
        // color.
        CollectionViewHeaderText.Text = viewModel.SelectedSubject.Exams?.Count > 0
            ? "配信終了したテストは表示されません。"
            : "配信中のテストはありません。";
        CollectionViewHeaderText.TextColor = viewModel.SelectedSubject.Exams?.Count > 0
            ? Color.FromArgb("#989ab1")
            : AppColor.TextBlack;
    }

    /// <summary>
    /// テスト開始ボタンの処理
    /// </summary>
    private void StartExamCommand(object sender)
    {
        this.TryInvoke(
            async () =>
            {
                // The config is refreshed again right before the fetch, as it is on resume.
                await AppStateModel.Instance.UpdateAppConfigAsync();
                // A sender that is not a panel item gets nothing beyond the config refresh.
                if (sender is ExamListPanelDislpayData item)
                {
                    // 1.テスト詳細情報取得（設問も取得して判定する必要がある）
                    var detail = await model.GetExamInfoDetail(viewModel.SelectedSubject.SubjectCd, item.ExamCd);
                    // A null detail, null Questions or zero questions all fail this check and
                    // throw a business AppException, which TryInvoke receives, so no page is
                    // opened.
                    if (!(detail?.Questions?.Count > 0))
                    {
                        throw new KzemiApiClient.Exceptions.AppException("テストの配信期限を過ぎています。", KzemiApiClient.Exceptions.AppExceptionType.BusinessError, "AE01-0401-0001", "none");
                    }

                    // 2.ViewModel作成
                    var vm = ExamDataViewModel.CreateForExam(detail, AppStateModel.Instance.BizDate);
                    // 3.ログ・GA送信
                    PoolLog_StartExam(vm);
                    // Logging happens before the modal push, so the start stays recorded even if
                    // the push fails.
                    SendGA_StartExam(vm);
                    // 4.ExamPageへ遷移
                    await Navigation.PushModalAsync(new BaseNavigationPage(new ExamPage()
                    { ViewModel = vm }));
                }
            },
            new TryInvokeOption()
            {
                ShowLoading = true,
                PreventOtherInvoke = true,
            }
        );
    }

    /// <summary>
    /// 結果ボタン押下時の処理
    /// </summary>
    private void CheckResultCommand(object sender)
    {
        this.TryInvoke(
            async () =>
            {
                await AppStateModel.Instance.UpdateAppConfigAsync();
                // Follows the same flow as StartExamCommand, except that the view model comes from
                // CreateForResult without BizDate and ExamResultPage receives this ScreenId as
                // Referer.
                if (sender is ExamListPanelDislpayData item)
                {
                    // 1.テスト詳細情報取得（設問も取得して判定する必要がある）
                    var detail = await model.GetExamInfoDetail(viewModel.SelectedSubject.SubjectCd, item.ExamCd);
                    if (!(detail?.Questions?.Count > 0))
                    {
                        throw new KzemiApiClient.Exceptions.AppException("テストの配信期限を過ぎています。", KzemiApiClient.Exceptions.AppExceptionType.BusinessError, "AE01-0401-0001", "none");
                    }

                    // 2.ViewModel作成
                    var vm = ExamDataViewModel.CreateForResult(detail);
                    // 3.ログ・GA送信
                    PoolLog_SelectExamResult(vm);
                    SendGA_SelectExamResult(vm);
                    // 4.ExamResultPageへ遷移
                    await Navigation.PushModalAsync(new BaseNavigationPage(new ExamResultPage()
                    { ViewModel = vm, Referer = ScreenId }));
                }
            },
            new TryInvokeOption()
            {
                ShowLoading = true,
                PreventOtherInvoke = true,
            }
        );
    }


    /// <summary>
    /// ページ表示時のログ送信
    /// </summary>
    private void PoolLog_DisplayPage()
    {
        var detailLogParam = new Dictionary<string, string>()
        {
            { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
        };
        // The display log carries only the course setting, with no subject or exam.
        LogModel.Instance.Pool(ScreenId, "DISP", tags: detailLogParam);
    }

    /// <summary>
    /// テスト開始ボタン操作時のログ送信
    /// </summary>
    private void PoolLog_StartExam(ExamDataViewModel vm)
    {
        var detailLogParam = new Dictionary<string, string>()
        {
            { "exam_cd", vm.ExamCd },
            { "exam_name", vm.ExamName },
            { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
        };
        // Unlike the result log, the start log also carries IsFirstTrial.
        LogModel.Instance.Pool(ScreenId, "BTDW", "start", vm.SubjectCd, vm.IsFirstTrial, tags: detailLogParam);
    }

    /// <summary>
    /// 結果ボタン操作時のログ送信
    /// </summary>
    private void PoolLog_SelectExamResult(ExamDataViewModel vm)
    {
        var detailLogParam = new Dictionary<string, string>()
        {
            { "exam_cd", vm.ExamCd },
            { "exam_name", vm.ExamName },
            { "univ_course_cd", UserSettingModel.Instance.UnivCourseCd },
        };
        LogModel.Instance.Pool(ScreenId, "BTDW", "result", vm.SubjectCd, tags: detailLogParam);
    }


    /// <summary>
    /// ページ表示時のGoogleAnalyticsイベント送信を行う
    /// </summary>
    private void SendGA_DisplayPage()
    {
        GoogleAnalyticsUtil.TrackEvent("display_page", GoogleAnalyticsUtil.CreateParams(ScreenId, 1));
    }

    /// <summary>
    /// 「テスト開始」ボタン操作時のGoogleAnalyticsイベント送信を行う
    /// </summary>
    private void SendGA_StartExam(ExamDataViewModel vm)
    {
        // The first-trial flag is appended to the base set before the exam fields.
        GoogleAnalyticsUtil.TrackEvent(
            "start_exam",
            GoogleAnalyticsUtil.AppendExamParams(
                GoogleAnalyticsUtil.AppendFirstTrialParams(GoogleAnalyticsUtil.CreateParams(ScreenId, 1), vm.IsFirstTrial),
                vm.SubjectCd, vm.ExamCd, vm.ExamName)
        );
    }

    /// <summary>
    /// 「結果を見る」ボタン操作時のGoogleAnalyticsイベント送信を行う
    /// </summary>
    private void SendGA_SelectExamResult(ExamDataViewModel vm)
    {
        // Sends the same exam fields as start_exam, but without the first-trial flag.
        GoogleAnalyticsUtil.TrackEvent(
            "select_exam_result",
            GoogleAnalyticsUtil.AppendExamParams(
                GoogleAnalyticsUtil.CreateParams(ScreenId, 1),
                vm.SubjectCd, vm.ExamCd, vm.ExamName)
        );
    }
}
