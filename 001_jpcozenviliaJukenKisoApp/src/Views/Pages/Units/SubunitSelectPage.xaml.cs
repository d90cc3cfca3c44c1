/*
 * Shows the subunits of one unit within the chosen course and opens a lesson for the subunit the
 * user taps, with a switch that limits the list to nigate subunits. On resume it loads the units
 * master and user settings in parallel, restores the switch saved for the course and builds the
 * list. Flipping the switch triggers OnPropertyChanged, which either removes the non-nigate
 * subunits or rebuilds the full list, then saves the switch state. A tap loads that subunit's
 * details, sends analytics and a pooled log, then pushes a LessonPage modally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.ViewModels;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Lesson;
using jp.co.zenvilia.KzemiApiClient.Utils;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using System.Threading.Tasks;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Units
{
    public partial class SubunitSelectPage : BasePage
    {
        /// <summary>
        /// Bindable properties let the XAML bind to this page, because the constructor sets
        /// BindingContext to the page itself.
        /// </summary>
        public static readonly BindableProperty SelectedCourseProperty = ExBindableProperty.Create<SubunitSelectPage, CoursesMasterCourseInfo>(nameof(SelectedCourse), null);
        public static readonly BindableProperty SubunitListProperty = ExBindableProperty.Create<SubunitSelectPage, ObservableCollection<SubunitInfo>>(nameof(SubunitList), new ObservableCollection<SubunitInfo> { });
        public static readonly BindableProperty SubunitGroupProperty = ExBindableProperty.Create<SubunitSelectPage, DispSubunitGroup>(nameof(SubunitGroup), null);
        /// <summary>
        /// Every change to this value runs through OnPropertyChanged, which refilters the list and
        /// saves the setting for the course.
        /// </summary>
        public static readonly BindableProperty NigateSwitchOnProperty = ExBindableProperty.Create<SubunitSelectPage, bool>(nameof(NigateSwitchOn), false);
        public static readonly BindableProperty SubunitCommandProperty = ExBindableProperty.Create<SubunitSelectPage, ICommand>(nameof(SubunitCommand), null);
        /// <summary>
        /// Starts true and is recomputed after each list rebuild, so an empty unit hides the list.
        /// </summary>
        public static readonly BindableProperty IsVisibleUnitListProperty = ExBindableProperty.Create<SubunitSelectPage, bool>(nameof(IsVisibleUnitList), true);

        /// <summary>
        /// Supplies SubjectCd for the master request, the subunit request, the pooled logs and the
        /// analytics parameters.
        /// </summary>
        private CoursesMasterSubjectInfo SubjectInfo;

        public CoursesMasterCourseInfo SelectedCourse
        {
            get { return (CoursesMasterCourseInfo)GetValue(SelectedCourseProperty); }
            set { SetValue(SelectedCourseProperty, value); }
        }
        public ObservableCollection<SubunitInfo> SubunitList
        {
            get { return (ObservableCollection<SubunitInfo>)GetValue(SubunitListProperty); }
            set { SetValue(SubunitListProperty, value); }
        }
        public DispSubunitGroup SubunitGroup
        {
            get { return (DispSubunitGroup)GetValue(SubunitGroupProperty); }
            set { SetValue(SubunitGroupProperty, value); }
        }
        public bool NigateSwitchOn
        {
            get { return (bool)GetValue(NigateSwitchOnProperty); }
            set { SetValue(NigateSwitchOnProperty, value); }
        }
        public ICommand SubunitCommand
        {
            get { return (ICommand)GetValue(SubunitCommandProperty); }
            set { SetValue(SubunitCommandProperty, value); }
        }
        public bool IsVisibleUnitList
        {
            get { return (bool)GetValue(IsVisibleUnitListProperty); }
            set { SetValue(IsVisibleUnitListProperty, value); }
        }
        /// <summary>
        /// The same JK203 id is passed explicitly to every log and analytics call below.
        /// </summary>
        public override string ScreenId => LogModel.ScreenIdEn.JK203;

        public SubunitSelectPage(CoursesMasterSubjectInfo subjectInfo, CoursesMasterCourseInfo selectedCourse, DispSubunitGroup subunitGroup)
        {
            InitializeComponent();

            // Binding to the page itself is what lets the properties below drive the XAML.
            BindingContext = this;
            SubjectInfo = subjectInfo;
            SelectedCourse = selectedCourse;
            SubunitGroup = subunitGroup;
            // The XAML's list items invoke this command with the tapped SubunitInfo as the
            // parameter.
            SubunitCommand = new Command((obj) => SubunitTapCommand(obj));
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so every back action goes through
            // the same PopAsync path.
            BackBtn_Tapped(this, EventArgs.Empty);
            return true;
        }

        protected override void OnResume()
        {
            base.OnResume();

            TryInvoke(async () =>
            {
                // The manager builds its request from these codes, so they must be set before
                // LoadParallel runs.
                UnitsMasterManager.Instance.SetRequestParameter(SubjectInfo.SubjectCd, SelectedCourse.CourseCd);

                await DataManagerLoader.LoadParallel(UnitsMasterManager.Instance, UserSettingManager.Instance);

                // The saved switch is applied before InitSubunitList, so the first build is
                // already filtered. If the value changes here, OnPropertyChanged also schedules
                // the filter or reset routine.
                LoadNigateFilterSetting();
                InitSubunitList();
                // A null list gives a lifted comparison of null with 0, which is false, so the
                // list is hidden.
                IsVisibleUnitList = SubunitList?.Count > 0;

                SendGA_DispSubunitPage();
                PoolLog_DispSubunitPage();
            }, new TryInvokeOption(true, true, false, false, null, null, null, null));
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only the switch property triggers refiltering. Other property changes just pass to
            // the base class.
            if (string.Equals(NigateSwitchOnProperty.PropertyName, propertyName))
            {
                if (NigateSwitchOn)
                {
                    ShowOnlyNigateContent();
                }
                else
                {
                    ResetUnitsGroup();
                }
            }
        }

        private void InitSubunitList()
        {
            // With no master response the current list stays as it is.
            if (UnitsMasterManager.Instance.Response == null) return;

            var subunits = new List<SubunitInfo> { };

            foreach (var unit in UnitsMasterManager.Instance.Response.Units)
            {
                // Only the unit matching the group passed to the constructor is used. With no
                // match the list ends up empty.
                if (!unit.UnitCd.Equals(SubunitGroup.UnitCd)) continue;
                // With the switch on, a unit with no nigate subunit is skipped, so the list stays
                // empty. For example, subunits A (nigate), B and C (nigate) give [A, C].
                if (NigateSwitchOn && !IncludeNigateUnit(unit)) continue;

                foreach (var subunit in unit.Subunits)
                {
                    if (NigateSwitchOn && !subunit.IncludeNigate) continue;
                    subunits.Add(subunit);
                }
                // Stops after the first matching unit whose subunits were added.
                break;
            }

            SubunitList = new ObservableCollection<SubunitInfo>(subunits);
        }

        private void PoolLog_DispSubunitPage()
        {
            var eventInfo = new Dictionary<string, string>
            {
                { LogModel.EventInfoKeyEn.unit_cd, SubunitGroup.UnitCd },
            };
            // Pools a DISP log for this screen, with the unit code as the only event detail.
            LogModel.Instance.Pool(LogModel.ScreenIdEn.JK203, LogModel.ActionTypeEn.DISP, null, SubjectInfo.SubjectCd, null, null, null, null, null, null, eventInfo);
        }
        private void PoolLog_SubunitBtnTapped(SubunitInfo subunitInfo)
        {
            // A null or empty last-done date counts as the first attempt at this subunit.
            bool firstTrial = string.IsNullOrEmpty(subunitInfo.LastDoneDate);
            // The switch state is logged as "1" or "0", matching the format used when it is saved.
            var eventInfo = new Dictionary<string, string>
            {
                { LogModel.EventInfoKeyEn.subunit_cd, subunitInfo.SubunitCd },
                { LogModel.EventInfoKeyEn.nigate, NigateSwitchOn ? "1" : "0" }
            };
            LogModel.Instance.Pool(LogModel.ScreenIdEn.JK203, LogModel.ActionTypeEn.BTDW, LogModel.ObjectTypeEn.subunit, SubjectInfo.SubjectCd, firstTrial, null, null, null, null, null, eventInfo);
        }

        private void SendGA_DispSubunitPage()
        {
            // Sends the page-display event with subject, course, unit code and unit name.
            GoogleAnalyticsUtil.TrackEvent(GoogleAnalyticsUtil.EVENT_DISPLAY_PAGE, GoogleAnalyticsUtil.AppendSubunitInfoParams(GoogleAnalyticsUtil.CreateParams(LogModel.ScreenIdEn.JK203, 1), SubjectInfo.SubjectCd, SelectedCourse.CourseCd, SubunitGroup.UnitCd, SubunitGroup.UnitName));
        }

        private void SendGA_SubunitBtnTapped(SubunitInfo subunitInfo)
        {
            bool firstTrial = string.IsNullOrEmpty(subunitInfo.LastDoneDate);
            // Parameters are built from the inside out: the base params, then the first-trial
            // flag, the unit-select referer, the subunit details and finally the switch state.
            GoogleAnalyticsUtil.TrackEvent(
                "start_subunit", 
                GoogleAnalyticsUtil.AppendNigateParams(
                    GoogleAnalyticsUtil.AppendSubunitInfoParams(
                        GoogleAnalyticsUtil.AppendRefererParams(
                            GoogleAnalyticsUtil.AppendFirstTrialParams(
                                GoogleAnalyticsUtil.CreateParams(LogModel.ScreenIdEn.JK203, 1), firstTrial),
                            GoogleAnalyticsUtil.REFERER_UNIT_SELECT
                        ),
                        SubjectInfo.SubjectCd, SelectedCourse.CourseCd, SubunitGroup.UnitCd, SubunitGroup.UnitName, subunitInfo.SubunitCd, subunitInfo.SubunitName),
                    NigateSwitchOn
                )
            );
        }

        private void SubunitTapCommand(object obj)
        {
            TryInvoke(async () =>
            {
                var subunit = obj as SubunitInfo;
                // The switch value is captured before any await, so the lesson gets the state at
                // tap time even if the switch changes while data loads.
                bool onlyNigate = NigateSwitchOn;

                // The app config is refreshed before the subunit request is prepared.
                await AppStateModel.Instance.UpdateAppConfigAsync(false);
                // The request is keyed by subject, course, unit and the tapped subunit code.
                SubunitInfoManager.Instance.SetRequestParameter(this.SubjectInfo.SubjectCd, this.SelectedCourse.CourseCd, this.SubunitGroup.UnitCd, subunit.SubunitCd);
                await DataManagerLoader.LoadParallel(SubunitInfoManager.Instance);

                // When loading yields no response, the user sees an alert with code
                // AE01-0203-0001. In that case nothing is logged and no page is opened.
                if (SubunitInfoManager.Instance.Response == null)
                {
                    await DisplayAlert("エラー", StringUtil.ToMultiLine(
                        "大変申し訳ありません。エラーが発生しました。",
                        string.Format("（エラーコード：{0}）", "AE01-0203-0001")),
                        "閉じる");
                    return;
                }

                // Analytics and the pooled log are sent only after the subunit data loaded
                // successfully.
                SendGA_SubunitBtnTapped(subunit);
                PoolLog_SubunitBtnTapped(subunit);

                // The lesson opens modally inside its own navigation page. Its view model comes
                // from the loaded subunit details and the captured switch value.
                await Navigation.PushModalAsync(new BaseNavigationPage(new LessonPage()
                {
                    ViewModel = LessonDataViewModel.CreateForLesson(SubunitInfoManager.Instance.Response.SubunitInfo, onlyNigate)
                }));
            }, new TryInvokeOption(true, true, false, true, null, null, null, null));
        }

        private void BackBtn_Tapped(object sender, EventArgs e)
        {
            TryInvoke(async () =>
            {
                await Navigation.PopAsync();
            }, new TryInvokeOption(true, true, false, false, null, null, null, null));
        }

        private bool IncludeNigateUnit(UnitInfo unitInfo)
        {
            // The unit counts as containing nigate content when at least one subunit has
            // IncludeNigate set.
            var wwwList = unitInfo.Subunits.Where((x) => x.IncludeNigate).ToList();
            return wwwList != null && wwwList.Count > 0;
        }

        /// <summary>
        /// WWW対象外コンテンツを除外
        /// </summary>
        private void ShowOnlyNigateContent()
        {
            TryInvoke(async () =>
            {
                // The list is read and changed only after a 200 ms wait, so the code works on
                // whatever SubunitList holds at that point.
                await Task.Delay(200);

                // With an empty or null list nothing is removed and the setting is not saved.
                if (SubunitList == null || SubunitList.Count <= 0)
                {
                    return;
                }

                foreach (var unit in UnitsMasterManager.Instance.Response.Units)
                {
                    if (!unit.UnitCd.Equals(SubunitGroup.UnitCd))
                    {
                        continue;
                    }

                    // Collects the matching unit's subunits without the nigate flag. If there are
                    // none, the list is left as is.
                    var exclusion_sns = unit.Subunits.Where(x => !x.IncludeNigate).ToList();
                    if (exclusion_sns == null || exclusion_sns.Count <= 0)
                    {
                        break;
                    }

                    // When every subunit is excluded, a new empty collection replaces the list
                    // instead of removing items one by one.
                    if (exclusion_sns.Count == unit.Subunits.Count)
                    {
                        SubunitList = new ObservableCollection<SubunitInfo>();
                    }
                    else
                    {
                        foreach (var val in exclusion_sns)
                        {
                            // Remove uses the collection's equality check, and an item not in the
                            // list is ignored. For example, [A, B, C] with B excluded becomes [A,
                            // C].
                            SubunitList.Remove(val);
                        }
                    }

                    break;
                }

                // Visibility follows the filtered count, so filtering out every subunit hides the
                // list.
                IsVisibleUnitList = SubunitList?.Count > 0;

                // The switch state is saved only after a filter pass that reached this point.
                await SaveNigateFilterSettingAsync();

            }, new TryInvokeOption(true, false, false, true, null, null, null, null));
        }

        /// <summary>
        /// ユニットグループの情報で再描画
        /// </summary>
        private void ResetUnitsGroup()
        {
            TryInvoke(async () =>
            {
                // Waits 200 ms, like the filter routine, before rebuilding the list.
                await Task.Delay(200);

                foreach (var unit in UnitsMasterManager.Instance.Response.Units)
                {
                    if (!unit.UnitCd.Equals(SubunitGroup.UnitCd))
                    {
                        continue;
                    }

                    // Restores every subunit of the matching unit without the nigate filter. If no
                    // unit matches, the list is left unchanged.
                    SubunitList = new ObservableCollection<SubunitInfo>(unit.Subunits);
                    break;
                }

                IsVisibleUnitList = SubunitList?.Count > 0;

                // Saves the switch state, now off, for the selected course.
                await SaveNigateFilterSettingAsync();
            }, new TryInvokeOption(true, false, false, true, null, null, null, null));
        }

        private void LoadNigateFilterSetting()
        {
            // The filter setting is stored per course, so each course keeps its own switch state.
            this.NigateSwitchOn = UserSettingModel.Instance.GetNigateFilterSetting(SelectedCourse.CourseCd);
        }

        private async Task SaveNigateFilterSettingAsync()
        {
            // The setting is written as the string "1" or "0" under the course code.
            await UserSettingModel.Instance.UpdateNigateFilterSettingAsync(SelectedCourse.CourseCd, NigateSwitchOn ? "1" : "0");
        }
    }
}
