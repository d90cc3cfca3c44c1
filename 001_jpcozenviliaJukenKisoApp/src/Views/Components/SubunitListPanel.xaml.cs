/*
 * Shows one subunit row. Assigning Subunit fills in the display properties: name, count texts,
 * achievement rate and its colour pair. SubjectCd and CourseName drive an optional course display
 * with its own colours. All derivation happens in OnPropertyChanged, keyed on the name of the
 * property that changed. Derived properties can be set directly, but the next Subunit assignment
 * overwrites them. A tap on the clickable border is forwarded to TapCommand with that border's
 * CommandParameter.
 */
using System.Runtime.CompilerServices;
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.JukenKisoApp.Views.Components.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;

namespace jp.co.zenvilia.JukenKisoApp.Views.Components
{
    public partial class SubunitListPanel
    {
        /// <summary>
        /// Subunit is the input; the name, count texts, rate, worked flag and rate colours below
        /// are outputs derived from it.
        /// </summary>
        public static readonly BindableProperty SubunitProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, SubunitInfo>(nameof(Subunit));
        public static readonly BindableProperty SubunitNameProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, string>(nameof(SubunitName), string.Empty);
        /// <summary>
        /// AchievementRate is a whole-number percentage of cleared questions, truncated toward
        /// zero.
        /// </summary>
        public static readonly BindableProperty AchievementRateProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, int>(nameof(AchievementRate), 0);
        public static readonly BindableProperty AchievementRatePanelColorProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, Color>(nameof(AchievementRatePanelColor), defaultValue: AppColor.SubunitPanelProgressLightRed); //default：未解答時のピンク
        public static readonly BindableProperty AchievementRatePanelTextColorProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, Color>(nameof(AchievementRatePanelTextColor), defaultValue: AppColor.SubunitPanelProgressRed); //default:未解答時の赤
        public static readonly BindableProperty QuestionCountTextProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, string>(nameof(QuestionCountText));
        public static readonly BindableProperty CorrectCountTextProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, string>(nameof(CorrectCountText));
        public static readonly BindableProperty AnxietyCountTextProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, string>(nameof(AnxietyCountText));
        public static readonly BindableProperty TimeUpCountTextProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, string>(nameof(TimeUpCountText));
        public static readonly BindableProperty UncorrectCountTextProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, string>(nameof(UncorrectCountText));
        public static readonly BindableProperty AlreadyWorkedFlgProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, bool>(nameof(AlreadyWorkedFlg), false);
        /// <summary>
        /// TapCommand receives the tapped border's CommandParameter, not the Subunit.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, Command>(nameof(TapCommand));

        // コースを表示するか
        public static readonly BindableProperty SubjectCdProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, string>(nameof(SubjectCd));
        /// <summary>
        /// CourseName combines with SubjectCd to decide IsCourseVisible. The two course colours
        /// stay transparent until a non-empty SubjectCd is set.
        /// </summary>
        public static readonly BindableProperty CourseNameProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, string>(nameof(CourseName));
        public static readonly BindableProperty IsCourseVisibleProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, bool>(nameof(IsCourseVisible), false);
        public static readonly BindableProperty CourseDispColorProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, Color>(nameof(CourseDispColor), Colors.Transparent);
        public static readonly BindableProperty CourseDispLightColorProperty = Extensions.ExBindableProperty.Create<SubunitListPanel, Color>(nameof(CourseDispLightColor), Colors.Transparent);

        /// <summary>
        /// サブユニット情報
        /// </summary>
        public SubunitInfo? Subunit
        {
            get { return (SubunitInfo?)GetValue(SubunitProperty); }
            set { SetValue(SubunitProperty, value); }
        }
        public string? SubunitName
        {
            get { return (string?)GetValue(SubunitNameProperty); }
            set { SetValue(SubunitNameProperty, value); }
        }
        public int AchievementRate
        {
            get { return (int)GetValue(AchievementRateProperty); }
            set { SetValue(AchievementRateProperty, value); }
        }
        public Color AchievementRatePanelColor
        {
            get { return (Color)GetValue(AchievementRatePanelColorProperty); }
            set { SetValue(AchievementRatePanelColorProperty, value); }
        }
        public Color AchievementRatePanelTextColor
        {
            get { return (Color)GetValue(AchievementRatePanelTextColorProperty); }
            set { SetValue(AchievementRatePanelTextColorProperty, value); }
        }
        public string? QuestionCountText
        {
            get { return (string?)GetValue(QuestionCountTextProperty); }
            set { SetValue(QuestionCountTextProperty, value); }
        }
        public string? CorrectCountText
        {
            get { return (string?)GetValue(CorrectCountTextProperty); }
            set { SetValue(CorrectCountTextProperty, value); }
        }
        public string? AnxietyCountText
        {
            get { return (string?)GetValue(AnxietyCountTextProperty); }
            set { SetValue(AnxietyCountTextProperty, value); }
        }
        public string? TimeUpCountText
        {
            get { return (string?)GetValue(TimeUpCountTextProperty); }
            set { SetValue(TimeUpCountTextProperty, value); }
        }
        public string? UncorrectCountText
        {
            get { return (string?)GetValue(UncorrectCountTextProperty); }
            set { SetValue(UncorrectCountTextProperty, value); }
        }
        public bool AlreadyWorkedFlg
        {
            get { return (bool)GetValue(AlreadyWorkedFlgProperty); }
            set { SetValue(AlreadyWorkedFlgProperty, value); }
        }

        public Command? TapCommand
        {
            get { return (Command?)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }

        public string? SubjectCd
        {
            get { return (string?)GetValue(SubjectCdProperty); }
            set { SetValue(SubjectCdProperty, value); }
        }

        public string? CourseName
        {
            get { return (string?)GetValue(CourseNameProperty); }
            set { SetValue(CourseNameProperty, value); }
        }

        public bool IsCourseVisible
        {
            get { return (bool)GetValue(IsCourseVisibleProperty); }
            set { SetValue(IsCourseVisibleProperty, value); }
        }

        public Color CourseDispColor
        {
            get { return (Color)GetValue(CourseDispColorProperty); }
            set { SetValue(CourseDispColorProperty, value); }
        }

        public Color CourseDispLightColor
        {
            get { return (Color)GetValue(CourseDispLightColorProperty); }
            set { SetValue(CourseDispLightColorProperty, value); }
        }
        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Setting Subunit to null skips this block, so the texts, rate and colours keep
            // whatever the previous subunit produced.
            if (string.Equals(SubunitProperty.PropertyName, propertyName) && Subunit != null)
            {
                SubunitName = Subunit.SubunitName;
                // Only the question count carries the 問中 suffix; the others are bare numbers. The
                // incorrect count is QuestionCount minus CorrectCount, whereas the displayed
                // correct count comes from ClearCount.
                QuestionCountText = $"{Subunit.QuestionCount}問中";
                CorrectCountText = $"{Subunit.ClearCount}";
                AnxietyCountText = $"{Subunit.AnxietyCount}";
                TimeUpCountText = $"{Subunit.TimeUpCount}";
                UncorrectCountText = $"{Subunit.QuestionCount - Subunit.CorrectCount}";

                //未実施の場合
                AlreadyWorkedFlg = Subunit.LastDoneDate != null;

                // The double cast keeps the fraction through the division, and the int cast then
                // truncates it. Example: ClearCount 7 of QuestionCount 9 gives 700 / 9 = 77.8,
                // stored as 77, which falls in the yellow band.
                AchievementRate = (int)((double)Subunit.ClearCount * 100 / Subunit.QuestionCount);
                // Must come after AchievementRate and AlreadyWorkedFlg are set, because the colour
                // choice reads the new rate and Subunit.LastDoneDate.
                SetAchievementRateColor(AchievementRate);
            }
            /*コースの設定*/
            if (string.Equals(SubjectCdProperty.PropertyName, propertyName))
            {
                // A null or empty SubjectCd leaves both course colours at their current values.
                if (!string.IsNullOrEmpty(SubjectCd))
                {
                    // A code found in SubjectColorMap is also indexed in SubjectLightColorMap, so
                    // every key of the first map needs an entry in the second. Codes missing from
                    // the map take the "E" entries.
                    if (SubjectCdDefinition.SubjectColorMap.ContainsKey(SubjectCd))
                    {
                        CourseDispColor = SubjectCdDefinition.SubjectColorMap[SubjectCd];
                        CourseDispLightColor = SubjectCdDefinition.SubjectLightColorMap[SubjectCd];
                    }
                    else
                    {
                        // ユニットテスト用(選択式)のカラーを設定
                        CourseDispColor = SubjectCdDefinition.SubjectColorMap["E"];
                        CourseDispLightColor = SubjectCdDefinition.SubjectLightColorMap["E"];
                    }

                }

            }

            // コースを表示するか
            if (string.Equals(SubjectCdProperty.PropertyName, propertyName) ||
                string.Equals(CourseNameProperty.PropertyName, propertyName))
            {
                // Re-evaluated when either SubjectCd or CourseName changes, so the course display
                // appears once both are non-empty, whichever order they are bound in.
                IsCourseVisible = !string.IsNullOrEmpty(SubjectCd) &&
                    !string.IsNullOrEmpty(CourseName);
            }
             
        }
        
        public SubunitListPanel()
        {
            InitializeComponent();
            // Being its own binding context lets the panel's internal bindings read these
            // properties. Bindings set on the panel from outside also resolve against the panel
            // unless they name a Source.
            BindingContext = this;
        }

        /// <summary>
        /// Chooses the rate's colour pair in three bands. It reads Subunit without a null check;
        /// its only caller is the Subunit branch above, where Subunit is non-null. A subunit never
        /// worked (LastDoneDate null) is red even with a high rate. Otherwise 49 gives red, 50 to
        /// 99 give yellow, and 100 or more gives blue with white text.
        /// </summary>
        private void SetAchievementRateColor(int achievementRate)
        {
            if (Subunit.LastDoneDate == null || achievementRate < 50)
            {
                AchievementRatePanelColor = AppColor.SubunitPanelProgressLightRed;
                AchievementRatePanelTextColor = AppColor.SubunitPanelProgressRed;
                
            }
            else if (50 <= achievementRate && achievementRate < 100)
            {
                AchievementRatePanelColor = AppColor.SubunitPanelProgressLightYellow;
                AchievementRatePanelTextColor = AppColor.SubunitPanelProgressYellow;

            }
            else
            {
                AchievementRatePanelColor = AppColor.SubunitPanelProgressLightBlue;
                AchievementRatePanelTextColor = Colors.White;
            }
        }
        #region listener
        /// <summary>
        /// Forwards the tap only when the sender is an ExClickableBorder. If no TapCommand is set,
        /// the tap does nothing.
        /// </summary>
        private void SubunitPanel_Clicked(object sender, EventArgs e)
        {
            if (sender is ExClickableBorder border)
            {
                TapCommand?.Execute(border.CommandParameter);
            }
        }
        #endregion
    }
}
