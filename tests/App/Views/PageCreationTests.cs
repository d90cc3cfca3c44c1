/*
 * Checks that every XAML-backed page and component in the app can be constructed. Construction
 * runs InitializeComponent, so the test fails if the XAML does not load or its names, handlers and
 * types disagree with the code-behind. Constructors are held as delegates and called one at a
 * time. The test then checks the order of the five MainTabbedPage child page types and where
 * DataRootPage puts its content within its layout.
 */
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Components;
using jp.co.zenvilia.JukenKisoApp.Views.Layouts;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Common;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Exam;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Home;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Lesson;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Setting;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Units;
using Xunit;

namespace jp.co.zenvilia.Tests.App;

/// <summary>
/// XAML を持つ画面・コンポーネント: 生成時に XAML が読み込め、名前・ハンドラー・型が分離コードと合う
/// </summary>
[Collection(ViewTestPlatform.Name)]
public class PageCreationTests
{
    [Fact]
    public void EveryXamlView_InitializesFromItsXaml()
    {
        // Installs the dispatcher and essentials before any constructor needs them.
        ViewTestPlatform.Init();

        // 画面とコンポーネントの生成（InitializeComponent で XAML を読み込む）
        var views = new Func<object>[]
        {
            () => new jp.co.zenvilia.JukenKisoApp.App(),
            () => new SplashPage(), () => new LoginPage(),
            () => new TermsOfUseAgreePage(), () => new WebViewPage(),
            () => new ExamPage(), () => new ExamExplanationPage(), () => new ExamResultPage(), () => new ExamReviewPage(),
            () => new LessonPage(), () => new LessonResultPage(LessonDataViewModel.CreateForDebug(new(), false), true, null),
            () => new DebugPage(), () => new StudyCastSettingPage(), () => new UserSettingPage(),
            () => new UnitSelectPage(null, null), () => new SubunitSelectPage(null, null, null),
            () => new ClearCountPanel(), () => new DoneCountPanel(), () => new StudyTimePanel(), () => new EntryView(),
            () => new ExamInfoPanel(), () => new ExamProgressOverlay(), () => new GoalPanel(), () => new IconLabel(),
            () => new LoadingOverlay(), () => new LoadingPopup(), () => new PickerView(), () => new RadioGroupView(),
            () => new SettingListItemView(), () => new SubunitListPanel(), () => new UnitListPanel(),
            () => new UnitProgressArea(), () => new UnitSelectProgressHelpOverlay(),
        };
        foreach (var create in views)
        {
            // Construction is the check: any XAML failure throws from the constructor and fails
            // the test.
            Assert.NotNull(create());
        }

        // タブの子ページ（TAB_INDEX_UNIT_SELECT = 1 が単元選択）
        var tabs = new MainTabbedPage();
        // Order matters: index 1 is UnitSelectRootPage, and index 2 is the DataRootPage inspected
        // below.
        Assert.Equal(new[] { typeof(HomeRootPage), typeof(UnitSelectRootPage), typeof(DataRootPage), typeof(ExamListRootPage), typeof(SettingRootPage) },
            tabs.Children.Select(page => page.GetType()));

        // ページの中身はレイアウトのコンテンツ領域に入り、オーバーレイ層には入らない
        var layout = Assert.IsType<ScrollNoHeaderTabChildPageLayout>(((DataRootPage)tabs.Children[2]).Content);
        // The layout's Content is the page's own VerticalStackLayout, so the page body went into
        // the content area.
        Assert.IsType<VerticalStackLayout>(layout.Content);
        // PageOverlay holds exactly one element, so the page body was not added to the overlay
        // layer.
        Assert.Single(layout.PageOverlay);
    }
}
