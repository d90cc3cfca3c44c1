/*
 * Shows the units of one course as bindable groups, filters them by the NigateSwitchOn switch, and
 * opens the subunit page for a chosen unit. The constructor only stores the subject and course.
 * OnResume loads the units master data and user settings, fills the progress gauge and overlay,
 * reads the saved switch state and builds UnitsGroupList. Later changes to the switch go through
 * OnPropertyChanged to either the filtering path or the rebuild path, and both paths save the new
 * switch state. Almost every method reads UnitsMasterManager.Instance.Response, so they depend on
 * OnResume having loaded it first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Models.Data;
using jp.co.zenvilia.JukenKisoApp.Models.Data.Extensions;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Units
{
    public partial class UnitSelectPage : BasePage
    {
        #region Properties

        /// <summary>
        /// Set once in the constructor; its SubjectCd is used as the request parameter and in every
        /// log and analytics call.
        /// </summary>
        private CoursesMasterSubjectInfo SubjectInfo;

        /// <summary>
        /// Its CourseCd is the key for the units request, for the saved switch state and for the
        /// logs.
        /// </summary>
        public static readonly BindableProperty SelectedCourseProperty = ExBindableProperty.Create<UnitSelectPage, CoursesMasterCourseInfo>(nameof(SelectedCourse));
        public CoursesMasterCourseInfo SelectedCourse
        {
            get => (CoursesMasterCourseInfo)GetValue(SelectedCourseProperty);
            set => SetValue(SelectedCourseProperty, value);
        }

        /// <summary>
        /// Starts as an empty collection. Most updates assign a whole new collection instead of
        /// editing this one in place.
        /// </summary>
        public static readonly BindableProperty UnitsGroupListProperty = ExBindableProperty.Create<UnitSelectPage, ObservableCollection<DispSubunitGroup>>(nameof(UnitsGroupList), new ObservableCollection<DispSubunitGroup>());
        public ObservableCollection<DispSubunitGroup> UnitsGroupList
        {
            get => (ObservableCollection<DispSubunitGroup>)GetValue(UnitsGroupListProperty);
            set => SetValue(UnitsGroupListProperty, value);
        }

        /// <summary>
        /// Starts false. Each change that reaches OnPropertyChanged either filters the list or
        /// rebuilds it.
        /// </summary>
        public static readonly BindableProperty NigateSwitchOnProperty = ExBindableProperty.Create<UnitSelectPage, bool>(nameof(NigateSwitchOn), false);
        public bool NigateSwitchOn
        {
            get => (bool)GetValue(NigateSwitchOnProperty);
            set => SetValue(NigateSwitchOnProperty, value);
        }

        /// <summary>
        /// Built in the constructor. The command parameter goes to UnitPanel_Tapped, which expects
        /// a DispSubunitGroup.
        /// </summary>
        public static readonly BindableProperty UnitCommandProperty = ExBindableProperty.Create<UnitSelectPage, Command>(nameof(UnitCommand));
        public Command UnitCommand
        {
            get => (Command)GetValue(UnitCommandProperty);
            set => SetValue(UnitCommandProperty, value);
        }
        
        /// <summary>
        /// Starts true. OnResume sets it from whether any group exists, filtering sets it false
        /// when every unit is removed, and a rebuild sets it true when groups remain.
        /// </summary>
        public static readonly BindableProperty IsVisibleUnitListProperty = ExBindableProperty.Create<UnitSelectPage, bool>(nameof(IsVisibleUnitList), true);
        public bool IsVisibleUnitList
        {
            get => (bool)GetValue(IsVisibleUnitListProperty);
            set => SetValue(IsVisibleUnitListProperty, value);
        }

        /// <summary>
        /// The same "JK202" string is passed directly to the pool log and analytics calls below.
        /// </summary>
        public override string ScreenId => "JK202";

        #endregion Properties

        #region View Events

        /// <summary>
        /// BindingContext is the page itself, so the XAML binds to the bindable properties declared
        /// above. No data is loaded here; that waits for OnResume.
        /// </summary>
        public UnitSelectPage(CoursesMasterSubjectInfo subjectInfo, CoursesMasterCourseInfo selectedCourse)
        {
            InitializeComponent();
            BindingContext = this;

            SubjectInfo = subjectInfo;
            SelectedCourse = selectedCourse;
            UnitCommand = new Command((obj) => UnitPanel_Tapped(obj));
        }

        /// <summary>
        /// When the help overlay is open, the back button closes it instead of leaving the page.
        /// Returning true stops the platform's default back handling in both cases.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            TryInvoke(async () =>
                {
                    if (TargetOverlay.IsVisible)
                    {
                        PageOverlayArea.IsVisible = false;
                        TargetOverlay.IsVisible = false;
                    }
                    else
                    {
                        await Navigation.PopAsync();
                    }
                },
                new TryInvokeOption(
                    preventOtherInvoke: false,
                    showLoading: true
                )
            );

            return true;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The request parameters are set before the parallel load. Response is then read by
            // every step below, including both logging calls.
            TryInvoke(async () =>
                {
                    // 画面の表示に必要な情報を保持しておく
                    UnitsMasterManager.Instance.SetRequestParameter(SubjectInfo.SubjectCd, SelectedCourse.CourseCd);

                    // 他の画面で使うマスタデータを同時にロードしておく
                    // それは、ローディング画面の表示時間を短くして、かっこよく見せようという魂胆だ。
                    await DataManagerLoader.LoadParallel(
                        UnitsMasterManager.Instance,
                        UserSettingManager.Instance
                    );

                    // 進捗ゲージの更新
                    UnitProgress.UnitsInfo = UnitsMasterManager.Instance.Response;
                    // オーバーレイ表示の更新
                    TargetOverlay.UnitsInfo = UnitsMasterManager.Instance.Response;

                    // niiタブのOn/Offスイッチの状態を更新
                    LoadNigateFilterSetting();

                    // 単元グループの初期化
                    InitUnitGroup();

                    // For example, if the switch is on and no unit has any subunit with
                    // IncludeNigate, the list is empty and gets hidden.
                    IsVisibleUnitList = UnitsGroupList != null && UnitsGroupList.Count > 0;

                    // The flags keep each resume from subscribing the same handlers again. Without
                    // them, one tap would run a handler once for every time the page had resumed.
                    if (!TargetOverlay.IsSetOverlayOkBtnTappedEvent)
                    {
                        TargetOverlay.OverlayOkBtnTappedEvent += HelpOverlayOKBtn_Clicked;
                    }

                    if (!UnitProgress.IsSetGoalHelpTapEvent)
                    {
                        UnitProgress.GoalHelpTapEvent += ExClickableBorder_Clicked;
                    }

                    // GAトラッキング送信
                    SendGA_DispUnitPage();

                    // プールログの送信
                    PoolLog_DispUnitPage();

                    // Launch parameters that name a unit skip the manual tap. They are cleared
                    // before navigating, so a later resume of this page does not navigate a second
                    // time.
                    if (!AppLauncherModel.Instance.IsRebootRunning &&
                        AppLauncherModel.Instance.HasSubunitListLaunchParams(out _, out _, out var unitCd)
                    )
                    {
                        AppLauncherModel.Instance.ClearParam();
                        await GoToSubunitList(unitCd);
                    }
                },
                new TryInvokeOption(
                    preventOtherInvoke: true,
                    showLoading: true
                )
            );
        }

        #endregion View Events

        #region Event Handling

        /// <summary>
        /// If the stored value differs from the current one, this assignment raises a property
        /// change. That also runs the OnPropertyChanged handler, which saves the setting again.
        /// </summary>
        private void LoadNigateFilterSetting()
        {
            NigateSwitchOn = UserSettingModel.Instance.GetNigateFilterSetting(SelectedCourse.CourseCd);
        }

        /// <summary>
        /// The setting is stored per course as the string "1" for on and "0" for off.
        /// </summary>
        private async Task SaveNigateFilterSettingAsync()
        {
            await UserSettingModel.Instance.UpdateNigateFilterSettingAsync(SelectedCourse.CourseCd, NigateSwitchOn ? "1" : "0");
        }

        /// <summary>
        /// Each group is created with an empty subunit collection. When the switch is on, only
        /// units that pass IncludeNigateUnit are kept. For example, unit A with subunit flags
        /// [false, true] is kept and unit B with [false, false] is dropped. If Response is null,
        /// the method returns and leaves UnitsGroupList as it was.
        /// </summary>
        private void InitUnitGroup()
        {
            List<DispSubunitGroup> groupList = new List<DispSubunitGroup>();

            if (UnitsMasterManager.Instance.Response == null)
            {
                return;
            }

            foreach (var unitInfo in UnitsMasterManager.Instance.Response.Units)
            {
                if (!NigateSwitchOn)
                {
                    // グループで表す項目を追加（現時点は単元名）
                    groupList.Add(new DispSubunitGroup(unitInfo, new ObservableCollection<SubunitInfo>()));
                }
                else
                {
                    if (IncludeNigateUnit(unitInfo))
                    {
                        // グループで表す項目を追加（現時点は単元名）
                        groupList.Add(new DispSubunitGroup(unitInfo, new ObservableCollection<SubunitInfo>()));
                    }
                }
            }

            UnitsGroupList = new ObservableCollection<DispSubunitGroup>(groupList);
        }

        /// <summary>
        /// Returns true when at least one subunit has IncludeNigate set. A unit with no subunits
        /// returns false.
        /// </summary>
        private bool IncludeNigateUnit(UnitInfo unitInfo)
        {
            var nigateSubunit = unitInfo.Subunits.Where(x => x.IncludeNigate).ToList();
            return nigateSubunit != null && nigateSubunit.Count > 0;
        }

        /// <summary>
        /// Works on the current UnitsGroupList. Each unit whose subunits all lack IncludeNigate is
        /// removed as a whole. When only some subunits lack it, those subunits are removed from
        /// every group. For example, with three units of which one has no IncludeNigate subunit, a
        /// copy of the list without that unit is assigned. If all three lack it, the list becomes
        /// empty and is hidden.
        /// </summary>
        private void ShowOnlyNigateContent()
        {
            TryInvoke(async () =>
                {
                    // An empty list returns here, before the switch state is saved at the end.
                    if (UnitsGroupList == null || UnitsGroupList.Count <= 0)
                    {
                        return;
                    }

                    List<UnitInfo> excludeUnits = new List<UnitInfo>();

                    // まずはニーが利用できない問題の単元を抜く
                    foreach (var unit in UnitsMasterManager.Instance.Response.Units)
                    {
                        var nigateSubunit = unit.Subunits.Where(x => !x.IncludeNigate).ToList();

                        // The ToList result is never null, so only the count decides this branch.
                        if (nigateSubunit != null && 0 < nigateSubunit.Count)
                        {
                            // ニーが利用できない問題の数とユニットの単元数が同じ場合
                            // つまり、ユニット下のすべての単元IncludeNigate=falseの場合はまるまる省く
                            if (nigateSubunit.Count == unit.Subunits.Count)
                            {
                                excludeUnits.Add(unit);
                            }
                            else
                            {
                                // ユニット下に１つでもニーが利用できる単元がある場合は、ニー利用不可の単元のみ消す
                                foreach (var grp in UnitsGroupList)
                                {
                                    foreach (var item in nigateSubunit)
                                    {
                                        grp.Remove(item);
                                    }
                                }
                            }
                        }
                    }

                    if (excludeUnits != null && 0 < excludeUnits.Count)
                    {
                        if (excludeUnits.Count == UnitsMasterManager.Instance.Response.Units.Count)
                        {
                            UnitsGroupList = new ObservableCollection<DispSubunitGroup>();
                            IsVisibleUnitList = false;
                        }
                        else
                        {
                            // The removals are made on a copy, which is then assigned, so the
                            // bound property changes once with the final list.
                            var clone = new ObservableCollection<DispSubunitGroup>(UnitsGroupList);

                            // 引っ掛かった単元を１つずつ抜く
                            if (clone != null)
                            {
                                foreach (var excludeUnit in excludeUnits)
                                {
                                    // Each excluded unit is expected to have a group with the same
                                    // UnitCd in the list.
                                    var removeItem = clone.First(x => string.Equals(x.UnitCd, excludeUnit.UnitCd));
                                    clone.Remove(removeItem);
                                }
                            }

                            UnitsGroupList = clone;
                        }
                    }

                    // SwitchをONにしてニーの利用不可の教材をUIから抜いたタイミングでON状態を保存
                    await SaveNigateFilterSettingAsync();
                },
                new TryInvokeOption(
                    preventOtherInvoke: false,
                    showLoading: true
                )
            );
        }

        /// <summary>
        /// Runs the rebuild through TryInvoke with the loading indicator option turned on.
        /// </summary>
        private void ResetUnitsGroup()
        {
            TryInvoke(ResetUnitsGroupTask,
                new TryInvokeOption(
                    preventOtherInvoke: false,
                    showLoading: true
                )
            );
        }

        /// <summary>
        /// Restores the full unit list after the switch is turned off. Unit codes that are in the
        /// master data but not in the current groups, or the other way round, are appended to a
        /// copy. For example, with master units A, B and C and current groups A and C, B is
        /// appended and the result is A, B, C.
        /// </summary>
        private async Task ResetUnitsGroupTask()
        {
            var unitsInfoList = UnitsMasterManager.Instance.Response.Units;
            var unitList = new ObservableCollection<DispSubunitGroup>();
            var tmpUnitsGroup = new ObservableCollection<DispSubunitGroup>(UnitsGroupList);

            foreach (var unitInfo in unitsInfoList)
            {
                unitList.Add(new DispSubunitGroup(unitInfo, new ObservableCollection<SubunitInfo>()));
            }

            var appendGroup = unitList.Where(list => !tmpUnitsGroup.Any(group => string.Equals(group.UnitCd, list.UnitCd)))
                .Concat(tmpUnitsGroup.Where(group => !unitList.Any(list => string.Equals(list.UnitCd, group.UnitCd))));

            foreach (var item in appendGroup.ToList())
            {
                tmpUnitsGroup.Add(item);
                // The list is reassigned inside the loop, so it ends up sorted by UnitCd after the
                // last append. If nothing was appended, the current order is kept.
                UnitsGroupList = new ObservableCollection<DispSubunitGroup>(tmpUnitsGroup.OrderBy(n => n.UnitCd));
            }

            var len = UnitsGroupList.Count;

            // Groups that are non-empty are replaced by a group holding all of the unit's
            // subunits. This brings back subunits the filter removed, and sets a gray background
            // when the unit has subunits.
            for (int i = 0; i < len; i++)
            {
                if (UnitsGroupList[i] != null && UnitsGroupList[i].Count > 0)
                {
                    var unitInfo = unitsInfoList.First(x => string.Equals(x.UnitCd, UnitsGroupList[i].UnitCd));

                    if (unitInfo != null)
                    {
                        UnitsGroupList[i] = new DispSubunitGroup(unitInfo, new ObservableCollection<SubunitInfo>(unitInfo.Subunits));

                        if (unitInfo.Subunits?.Count() > 0)
                        {
                            UnitsGroupList[i].BackColor = AppColor.BackgroundGray;
                        }
                    }
                }
            }

            // This is the only place in the rebuild that sets visibility, and it only ever sets it
            // to true.
            if (UnitsGroupList != null && 0 < UnitsGroupList.Count)
            {
                IsVisibleUnitList = true;
            }

            // SwitchをOFFにしたタイミングでON状態を保存
            await SaveNigateFilterSettingAsync();
        }

        /// <summary>
        /// Writes a "DISP" pool log. Its tags carry the course code and the total clear and Nigate
        /// counts as strings, and the total question count is passed separately.
        /// </summary>
        private void PoolLog_DispUnitPage()
        {
            var unitsInfo = UnitsMasterManager.Instance.Response.Units;
            var param = new Dictionary<string, string>
                        {
                            { "course_cd", SelectedCourse.CourseCd },
                            { "clear_count", unitsInfo.GetTotalClearCount().ToString() },
                            { "nigate_count", unitsInfo.GetTotalNigateCount().ToString() }
                        };

            LogModel.Instance.Pool(
                screenId: "JK202",
                action: "DISP",
                subject: SubjectInfo.SubjectCd,
                questionCount: unitsInfo.GetTotalQuestionCount(),
                tags: param
            );
        }

        /// <summary>
        /// Sends a "display_page" event with the subject, the course and the three totals taken
        /// from the loaded units.
        /// </summary>
        private void SendGA_DispUnitPage()
        {
            var unitsInfo = UnitsMasterManager.Instance.Response.Units;
            var eventParams = GoogleAnalyticsUtil.CreateParams("JK202", 1);
            eventParams = GoogleAnalyticsUtil.AppendUnitInfoParams(eventParams,
                                                     SubjectInfo.SubjectCd,
                                                     SelectedCourse.CourseCd,
                                                     unitsInfo.GetTotalQuestionCount(),
                                                     unitsInfo.GetTotalClearCount(),
                                                     unitsInfo.GetTotalNigateCount()
                                                     );
            GoogleAnalyticsUtil.TrackEvent("display_page", eventParams);
        }

        /// <summary>
        /// Sends "select_unit" with the tapped unit's code and name. The last two subunit fields
        /// are left null.
        /// </summary>
        private void SendGA_UnitPanelTapped(CoursesMasterSubjectInfo subjectInfo, CoursesMasterCourseInfo selectedCourse, DispSubunitGroup subunitGroup)
        {
            var eventParams = GoogleAnalyticsUtil.CreateParams("JK202", 1);
            eventParams = GoogleAnalyticsUtil.AppendSubunitInfoParams(eventParams,
                                                        subjectInfo.SubjectCd,
                                                        selectedCourse.CourseCd,
                                                        subunitGroup.UnitCd,
                                                        subunitGroup.UnitName,
                                                        null,
                                                        null
                                                        );
            GoogleAnalyticsUtil.TrackEvent("select_unit", eventParams);
        }

        /// <summary>
        /// Sends "display_tutorial" with only the subject and course filled in.
        /// </summary>
        private void SendGA_DispHelpOverlay()
        {
            var eventParams = GoogleAnalyticsUtil.CreateParams("JK202", 1);
            eventParams = GoogleAnalyticsUtil.AppendSubunitInfoParams(eventParams,
                                                        SubjectInfo.SubjectCd,
                                                        SelectedCourse.CourseCd,
                                                        null,
                                                        null,
                                                        null,
                                                        null
                                                        );
            GoogleAnalyticsUtil.TrackEvent("display_tutorial", eventParams);
        }

        #endregion Event Handling

        #region UI Action

        /// <summary>
        /// The unit is looked up in the current, possibly filtered, UnitsGroupList. A code that is
        /// not there, for example a unit hidden by the switch, leaves the page without navigating.
        /// </summary>
        private async Task GoToSubunitList(string unitCd)
        {
            var unitGroup = UnitsGroupList.FirstOrDefault(grp => string.Equals(unitCd, grp.UnitCd));

            if (unitGroup == null)
            {
                return;
            }

            await AppStateModel.Instance.UpdateAppConfigAsync(false);
            await Navigation.PushAsync(new SubunitSelectPage(SubjectInfo, SelectedCourse, unitGroup));
        }

        #endregion UI Action

        #region Parent override methods

        /// <summary>
        /// Reacts only to changes of NigateSwitchOn: on runs the filtering path, and off runs the
        /// rebuild path.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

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

        #endregion Parent override methods

        #region Button Tapped

        private void BackBtn_Tapped(object sender, EventArgs e)
        {
            TryInvoke(async () =>
                {
                    await Navigation.PopAsync();
                },
                new TryInvokeOption(
                    preventOtherInvoke: false,
                    showLoading: true
                )
            );
        }

        /// <summary>
        /// The parameter is cast with "as", so anything that is not a DispSubunitGroup reaches the
        /// analytics call and the new page as null.
        /// </summary>
        private void UnitPanel_Tapped(object commandParameter)
        {
            TryInvoke(async () =>
                {
                    var unitGroup = commandParameter as DispSubunitGroup;

                    // GAイベントの送信
                    SendGA_UnitPanelTapped(SubjectInfo, SelectedCourse, unitGroup);

                    // アプリの状態を更新し問題解答後に再起動した時に適切な画面を開けるように処理しておく
                    await AppStateModel.Instance.UpdateAppConfigAsync(false);
                    await Navigation.PushAsync(new SubunitSelectPage(SubjectInfo, SelectedCourse, unitGroup));
                },
                new TryInvokeOption(
                    preventOtherInvoke: false,
                    showLoading: true
                )
            );
        }

        /// <summary>
        /// The analytics event is sent before the overlay is shown, outside TryInvoke.
        /// </summary>
        private void ExClickableBorder_Clicked(object sender, EventArgs e)
        {
            SendGA_DispHelpOverlay();

            TryInvoke(() =>
                {
                    PageOverlayArea.IsVisible = true;
                    TargetOverlay.IsVisible = true;
                },
                new TryInvokeOption(
                    preventOtherInvoke: false,
                    showLoading: true
                )
            );
        }

        /// <summary>
        /// Hides the same two elements that the back button hides when the overlay is open.
        /// </summary>
        private void HelpOverlayOKBtn_Clicked(object sender, EventArgs e)
        {
            TryInvoke(() =>
                {
                    PageOverlayArea.IsVisible = false;
                    TargetOverlay.IsVisible = false;
                },
                new TryInvokeOption(
                    preventOtherInvoke: false,
                    showLoading: true
                )
            );
        }

        #endregion

        private void OverlayTapped(object sender, TappedEventArgs e)
        {
        }
    }
}
