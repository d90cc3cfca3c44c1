/*
 * Shows a subject tab strip with course panels and opens the unit list (UnitSelectPage) for a
 * chosen course. Each time the page resumes, it loads the course master data if the subject list
 * is still empty and selects the first subject if none is selected. It then records a display
 * event to analytics and the pooled log. If the app launcher holds unit-list or subunit-list
 * parameters and no reboot is running, it navigates straight to the matching course. Course taps
 * and the resume work run through TryInvoke with preventOtherInvoke, and the tab width is computed
 * once from the main display in the constructor.
 */
using System.Collections.ObjectModel;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Microsoft.Maui.Controls.Xaml;
using IDataLoadable = jp.co.zenvilia.KzemiApiClient.Models.DataManagers.IDataLoadable;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Units;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UnitSelectRootPage : BasePage
{
    #region プロパティ
    /// <summary>
    /// 科目リスト
    /// </summary>
    public ObservableCollection<CoursesMasterSubjectInfo> Subjects
    {
        get { return (ObservableCollection<CoursesMasterSubjectInfo>)GetValue(SubjectsProperty); }
        set { SetValue(SubjectsProperty, value); }
    }
    /// <summary>
    /// Stays null until MightSetSubjects fills it from CoursesMasterManager.
    /// </summary>
    public static readonly BindableProperty SubjectsProperty =
        ExBindableProperty.Create<UnitSelectRootPage, ObservableCollection<CoursesMasterSubjectInfo>>(
        nameof(Subjects), null);

    /// <summary>
    /// 科目項目の幅
    /// </summary>
    public double SubjectItemWidth
    {
        get { return (double)GetValue(SubjectItemWidthProperty); }
        set { SetValue(SubjectItemWidthProperty, value); }
    }
    /// <summary>
    /// Holds -1 until the constructor replaces it with the computed tab width.
    /// </summary>
    public static readonly BindableProperty SubjectItemWidthProperty = ExBindableProperty.Create<UnitSelectRootPage, double>(
        nameof(SubjectItemWidth), -1d);

    public CoursesMasterSubjectInfo SelectedSubject
    {
        get { return (CoursesMasterSubjectInfo)GetValue(SelectedSubjectProperty); }
        set { SetValue(SelectedSubjectProperty, value); }
    }
    /// <summary>
    /// Starts null; OnResume picks the first subject only while it is still null, so a selection
    /// survives later resumes.
    /// </summary>
    public static readonly BindableProperty SelectedSubjectProperty = ExBindableProperty.Create<UnitSelectRootPage, CoursesMasterSubjectInfo>(
        nameof(SelectedSubject), null);


    public override string ScreenId
    {
        get
        {
            // The same screen id is passed to the pooled log and to the analytics parameters
            // below.
            return "JK201";
        }
    }
    #endregion

    #region コンストラクタ
    public UnitSelectRootPage()
    {
        InitializeComponent();
        BindingContext = this;
        // Width comes in physical pixels, so the 20-unit margin is scaled by density before
        // subtracting. For example, width 1080 and density 3 give 1080 - 60 = 1020 pixels, then
        // 340 units, and 340 / 6 ≈ 56.7 per tab.
        var resourceDisplayInfo =  Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo;
        // コンテンツ内の横の空き幅(コンテンツ外の空き幅を引いた幅 / 密度)からタブ幅を計算(6科目)
        var paddingWidth = resourceDisplayInfo.Width - 20d * resourceDisplayInfo.Density;
        var tabSpaceWidth = paddingWidth / resourceDisplayInfo.Density;
        // The divisor is a fixed 6 and does not depend on how many subjects were loaded.
        SubjectItemWidth = tabSpaceWidth / 6;
    }
    #endregion

    #region オーバーライドメソッド
    /// <summary>
    /// ページが表示された
    /// </summary>
    protected override void OnResume()
    {
        base.OnResume();
        TryInvoke(async () =>
        {
            // Must finish before Subjects[0] is read below.
            await MightSetSubjects();
            if (SelectedSubject == null)
            {
                SelectedSubject = Subjects[0];
            }

            SendGA_DispSubjetCourseListPage();
            PoolLog_DispSubjetCourseListPage();

            if (!AppLauncherModel.Instance.IsRebootRunning)
            {
                // Unit-list parameters are cleared before navigating, so a later resume does not
                // repeat the jump. The subunit branch leaves its parameters in place.
                if (AppLauncherModel.Instance.HasUnitListLaunchParams(out var subjectCd, out var courseCd))
                {
                    AppLauncherModel.Instance.ClearParam();
                    await GoToUnitList(subjectCd, courseCd);
                }
                else if (AppLauncherModel.Instance.HasSubunitListLaunchParams(out subjectCd, out courseCd, out _))
                {
                    await GoToUnitList(subjectCd, courseCd);
                }
            }
        }, new TryInvokeOption(
             preventOtherInvoke: true));
    }
    #endregion

    #region イベントハンドラ
    async Task MightSetSubjects()
    {
        // Loads only when the list is null or empty, so later resumes reuse the list already
        // loaded.
        if (Subjects == null || Subjects.Count <= 0)
        {
            await DataManagerLoader.LoadParallel(new IDataLoadable[] { CoursesMasterManager.Instance });
            // Assigns a whole new collection, so bindings see the property change rather than item
            // additions.
            Subjects = new ObservableCollection<CoursesMasterSubjectInfo>(CoursesMasterManager.Instance.Courses);
        }
    }

    async Task GoToUnitList(string? subjectCd, string? courseCd)
    {
        // Ordinal comparison; a null code matches only an item whose SubjectCd is also null.
        var subject = Subjects.FirstOrDefault(item => string.Equals(subjectCd, item.SubjectCd));
        if (subject == null)
        {
            return;
        }
        // The tab switches to the found subject even if the course lookup below fails.
        SelectedSubject = subject;
        var courseInfo = subject.Courses.Find(course => string.Equals(courseCd, course.CourseCd));
        if (courseInfo == null)
        {
            return;
        }

        // Awaited before the push, so the config update completes before the unit list opens.
        await AppStateModel.Instance.UpdateAppConfigAsync(false);

        await Navigation.PushAsync(new UnitSelectPage(subject, courseInfo));
    }

    #region ログ出力
    /// <summary>
    /// 一覧閲覧画面：表示
    /// </summary>
    void PoolLog_DispSubjetCourseListPage()
    {
        LogModel.Instance.Pool(
            "JK201"
            , "DISP"
            , null
            , null
        );
    }

    /// <summary>
    /// 一覧閲覧画面：コース選択
    /// </summary>
    void PoolLog_CoursePanelTapped(string courseCd)
    {
        // Sent as extra tags alongside the subject code in the pooled log entry.
        var customParam = new Dictionary<string, string>
            {
                    {"course_cd", courseCd }
            };

        LogModel.Instance.Pool(
            "JK201"
            , "BTDW"
            , "course"
            , SelectedSubject.SubjectCd
            , tags: customParam
        );
    }
    #endregion
    #region GA
    /// <summary>
    /// 一覧閲覧画面：表示
    /// </summary>
    void SendGA_DispSubjetCourseListPage()
    {
        GoogleAnalyticsUtil.TrackEvent(
                "display_page",
                GoogleAnalyticsUtil.CreateParams("JK201", 1)
            );
    }

    /// <summary>
    /// 一覧閲覧画面：コース選択
    /// </summary>
    void SendGA_CoursePanelTapped(string courseCd)
    {
        GoogleAnalyticsUtil.TrackEvent(
            "select_course",
            GoogleAnalyticsUtil.AppendSubunitInfoParams(
                GoogleAnalyticsUtil.CreateParams("JK201", 1),
                SelectedSubject.SubjectCd, courseCd)
        );
    }
    #endregion

    /// <summary>
    /// 科目リスト・選択変更イベント
    /// </summary>
    void SubjectTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Becomes null if the selection is cleared or the item is not a CoursesMasterSubjectInfo.
        SelectedSubject = e.CurrentSelection.FirstOrDefault() as CoursesMasterSubjectInfo;
    }

    /// <summary>
    /// タップで単元一覧へ
    /// </summary>
    void CoursePanel_Tapped(object sender, TappedEventArgs e)
    {
        TryInvoke(async () =>
        {
            // The tapped panel passes its course through the tap parameter.
            var courseInfo = e.Parameter as CoursesMasterCourseInfo;
            // Looks the subject up again in Subjects by the selected subject's code, and the
            // matched item is passed to the next page.
            var subject = Subjects.FirstOrDefault(item => string.Equals(SelectedSubject.SubjectCd, item.SubjectCd));

            SendGA_CoursePanelTapped(courseInfo.CourseCd);
            PoolLog_CoursePanelTapped(courseInfo.CourseCd);

            await AppStateModel.Instance.UpdateAppConfigAsync(false);

            await Navigation.PushAsync(new UnitSelectPage(subject, courseInfo));
        }, new TryInvokeOption(preventOtherInvoke: true));
    }
    #endregion
}
