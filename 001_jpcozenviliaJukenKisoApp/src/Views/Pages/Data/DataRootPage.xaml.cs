/*
 * Shows the learner's study record: problem counts, clear counts and study time for today, the
 * last 7 days and in total, plus total and consecutive study days and a bar graph of recent data.
 * Each time the page resumes, it awaits a refresh of the app config and of the shared
 * HistoryDataModel singleton. It then copies those values into named XAML controls and into this
 * page's bindable properties, redraws the graph, pools a display log entry and sends analytics
 * events. Every step after the refresh reads HistoryDataModel.Instance, so the refresh must finish
 * before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using jp.co.zenvilia.JukenKisoApp.Models;
using jp.co.zenvilia.JukenKisoApp.Utils;
using jp.co.zenvilia.JukenKisoApp.Views.Drawable;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Layouts;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;

namespace jp.co.zenvilia.JukenKisoApp.Views.Pages.Data
{
    /// <summary>
    /// きろくページ
    /// </summary>
    public partial class DataRootPage : BasePage
    {

        // 学習時間表示の閾値
        private readonly int WORKTIME_THRESHOLD = 10;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataRootPage()
        {
            // InitializeComponent creates the named controls (DoneCountToday, BarGraph and the
            // others) that SetData and SetBarGraph write to, so it must run first; setting
            // BindingContext to the page itself lets the XAML bind directly to the bindable
            // properties declared below.
            InitializeComponent();
            BindingContext = this;
        }

        /// <summary>
        /// 総学習日数
        /// </summary>
        public static readonly BindableProperty TotalStudyDaysProperty =
            ExBindableProperty.Create<DataRootPage, int>(propertyName: nameof(TotalStudyDays), defaultValue: 0);
        /// <summary>
        /// CLR wrapper over TotalStudyDaysProperty; SetData writes it on each resume, and until
        /// then bindings see the default of 0.
        /// </summary>
        public int TotalStudyDays
        {
            get { return (int)GetValue(TotalStudyDaysProperty); }
            set { SetValue(TotalStudyDaysProperty, value); }
        }

        /// <summary>
        /// 総学習日数矢印の表示
        /// </summary>
        public static readonly BindableProperty IsShowDirectionTotalStudyDaysProperty =
            ExBindableProperty.Create<DataRootPage, bool>(propertyName: nameof(IsShowDirectionTotalStudyDays), defaultValue: false);
        /// <summary>
        /// Arrow flag for total study days; SetData sets it to the same value it gives
        /// TotalStudyDaysDirectionImage.IsVisible, so bound XAML and the named image agree.
        /// </summary>
        public bool IsShowDirectionTotalStudyDays
        {
            get { return (bool)GetValue(IsShowDirectionTotalStudyDaysProperty); }
            set { SetValue(IsShowDirectionTotalStudyDaysProperty, value); }
        }

        /// <summary>
        /// 連続日数
        /// </summary>
        public static readonly BindableProperty ContinuousDayCountProperty =
            ExBindableProperty.Create<DataRootPage, int>(propertyName: nameof(ContinuousDayCount), defaultValue: 0);
        /// <summary>
        /// Consecutive study day count, written by SetData from HistoryDataModel and shown through
        /// the page's binding; it is 0 before the first resume.
        /// </summary>
        public int ContinuousDayCount
        {
            get { return (int)GetValue(ContinuousDayCountProperty); }
            set { SetValue(ContinuousDayCountProperty, value); }
        }

        /// <summary>
        /// 連続日数矢印の表示
        /// </summary>
        public static readonly BindableProperty IsShowDirectionContinuousDayCountProperty =
            ExBindableProperty.Create<DataRootPage, bool>(propertyName: nameof(IsShowDirectionContinuousDayCount), defaultValue: false);
        /// <summary>
        /// Arrow flag for consecutive days, set from DayCount.ContinuousAchievement together with
        /// ContinuousDayCountDirectionImage.IsVisible.
        /// </summary>
        public bool IsShowDirectionContinuousDayCount
        {
            get { return (bool)GetValue(IsShowDirectionContinuousDayCountProperty); }
            set { SetValue(IsShowDirectionContinuousDayCountProperty, value); }
        }

        /// <summary>
        /// 受験基礎アプリ画面ID
        /// </summary>
        public override string ScreenId => "JK301";

        /// <summary>
        /// 復帰時
        /// </summary>
        protected override void OnResume()
        {
            // The base resume logic runs before this page starts its own asynchronous refresh.
            base.OnResume();
            // 再描画
            TryInvoke(async () =>
            {
                // アプリ設定
                await AppStateModel.Instance.UpdateAppConfigAsync(false);

                // 履歴データ更新
                await HistoryDataModel.Instance.UpdateAsync();

                // These four calls come after both awaits because each reads
                // HistoryDataModel.Instance. Called earlier, they would show and log the previous
                // data.
                SetData();          // UI設定
                SetBarGraph();      // グラフ設定
                PoolLog_DisplayPage();  // プールログ送信設定
                SendGA_DisplayPage();   // GA送信設定
            }, new TryInvokeOption(true, true, false, true, null, null, async () => await Task.FromResult(true), null));
            return;
        }

        /// <summary>
        /// データの設定
        /// </summary>
        void SetData()
        {
            // Each metric follows the same pattern: for the today, week and total tiles, the
            // achievement flag sets the tile's arrow and the count or time sets its value.
            var model = HistoryDataModel.Instance;

            // 達成表示
            DoneCountToday.IsShowDirection = model.DoneCount.TodayAchievement;
            // The week tile is fed from the Recent7Days achievement flag, so "week" here means the
            // last 7 days.
            DoneCountWeek.IsShowDirection = model.DoneCount.Recent7DaysAchievement;
            DoneCountTotal.IsShowDirection = model.DoneCount.TotalAchievement;
            // 問題数
            DoneCountToday.DoneCount = model.DoneCountToday;
            DoneCountWeek.DoneCount = model.DoneCountWeek;
            DoneCountTotal.DoneCount = model.DoneCountTotal;

            // 達成表示
            ClearCountToday.IsShowDirection = model.ClearCount.TodayAchievement;
            ClearCountWeek.IsShowDirection = model.ClearCount.Recent7DaysAchievement;
            ClearCountTotal.IsShowDirection = model.ClearCount.TotalAchievement;
            // クリア数
            ClearCountToday.ClearCount = model.ClearCountToday;
            // Clear counts follow the same three-tile layout as the problem counts above.
            ClearCountWeek.ClearCount = model.ClearCountWeek;
            ClearCountTotal.ClearCount = model.ClearCountTotal;

            // 達成表示
            StudyTimeToday.IsShowDirection = model.WorkingTime.TodayAchievement;
            StudyTimeWeek.IsShowDirection = model.WorkingTime.Recent7DaysAchievement;
            StudyTimeTotal.IsShowDirection = model.WorkingTime.TotalAchievement;
            // 学習時間
            StudyTimeToday.StudyTimeLabel = GenStudyTimeLabel(model.WorkingTimeTodayHour,  model.WorkingTimeTodayMin);
            StudyTimeWeek.StudyTimeLabel = GenStudyTimeLabel(model.WorkingTimeWeekHour,  model.WorkingTimeWeekMin);
            StudyTimeTotal.StudyTimeLabel = GenStudyTimeLabel(model.WorkingTimeTotalHour,  model.WorkingTimeTotalMin);

            // 総学習日数 達成表示
            TotalStudyDaysDirectionImage.IsVisible = model.DayCount.TotalAchievement;

            // 総学習日数 達成表示
            IsShowDirectionTotalStudyDays = model.DayCount.TotalAchievement;

            // 総学習日数
            TotalStudyDays = HistoryDataModel.Instance.TotalStudyDays;


            // 連続日数 達成表示
            ContinuousDayCountDirectionImage.IsVisible = model.DayCount.ContinuousAchievement;

            // 連続日数 達成表示
            IsShowDirectionContinuousDayCount = model.DayCount.ContinuousAchievement;

            // 連続日数
            ContinuousDayCount = HistoryDataModel.Instance.ContinuousDayCount;

        }

        /// <summary>
        /// 学習時間ラベルの生成
        /// </summary>
        /// <param name="hour">学習時間（時間）</param>
        /// <param name="min">学習時間（分）</param>
        /// <returns>FormattedString</returns>
        FormattedString GenStudyTimeLabel(int hour, int min)
        {
            // Builds a rich label with each number in 18pt bold and its unit in 12pt bold. For
            // example, hour 3 and min 25 give "3時間25分".
            var ret = new FormattedString();

            // Concatenating with an empty string turns the int into text; a negative hour would be
            // shown as is.
            ret.Spans.Add(new Span() { Text = "" + hour, FontAttributes = FontAttributes.Bold, FontSize = 18 });
            ret.Spans.Add(new Span() { Text = "時間", FontAttributes = FontAttributes.Bold, FontSize = 12 });

            // Minutes are added only when hour is below WORKTIME_THRESHOLD (10). So hour 9 and min
            // 59 gives "9時間59分", while hour 10 and min 30 gives just "10時間", since 10 > 10 is
            // false.
            if(WORKTIME_THRESHOLD > hour)
            {
                ret.Spans.Add(new Span() { Text = "" + min, FontAttributes = FontAttributes.Bold, FontSize = 18 });
                ret.Spans.Add(new Span() { Text = "分", FontAttributes = FontAttributes.Bold, FontSize = 12 });
            }
            // The returned FormattedString is always non-empty, because the hour and "時間" spans
            // are added unconditionally.
            return ret;
        }

        /// <summary>
        /// バー
        /// </summary>
        void SetBarGraph()
        {
            // The graph reads RecentData only when it draws, so Invalidate is needed to redraw it
            // with the new data after the assignment.
            BarGraph.RecentData = HistoryDataModel.Instance.RecentData;
            BarGraph.Invalidate();
        }

        /// <summary>
        /// プールログ送信（DISP）
        /// </summary>
        void PoolLog_DisplayPage()
        {

            // 以下の項目を送信する

            /* 
             * カスタム項目
             * univ_course_cd
             * done_count           : (本日の問題数):(達成判定フラグ)_(1週間の問題数):(達成判定フラグ)_(累計の問題数):(達成判定フラグ)
             * clear_count          : (本日のクリア数):(達成判定フラグ)_(1週間のクリア数):(達成判定フラグ)_(累計のクリア数):(達成判定フラグ)
             * working_time         : (本日の学習秒数):(達成判定フラグ)_(1週間の学習秒数):(達成判定フラグ)_(累計の学習秒数):(達成判定フラグ)
             * learning_day_count   : (総学習日数):(達成判定フラグ)
             * continuous_day_count : (連続日数):(達成判定フラグ)
             * 
             *  */
            var keyValues = new Dictionary<string, string>();
            // Each tag value packs a figure and its achievement flag (as 1 or 0) into value:flag,
            // and joins periods with underscores. For example, 5 problems today (achieved), 30
            // this week (not) and 200 in total (achieved) give "5:1_30:0_200:1".
            keyValues.Add("univ_course_cd", UserSettingModel.Instance.UnivCourseCd);
            keyValues.Add("done_count", $"{HistoryDataModel.Instance.DoneCount.Today}:{(HistoryDataModel.Instance.DoneCount.TodayAchievement?1:0)}_{HistoryDataModel.Instance.DoneCount.Recent7Days}:{(HistoryDataModel.Instance.DoneCount.Recent7DaysAchievement?1:0)}_{HistoryDataModel.Instance.DoneCount.Total}:{(HistoryDataModel.Instance.DoneCount.TotalAchievement?1:0)}");
            keyValues.Add("clear_count", $"{HistoryDataModel.Instance.ClearCount.Today}:{(HistoryDataModel.Instance.ClearCount.TodayAchievement?1:0)}_{HistoryDataModel.Instance.ClearCount.Recent7Days}:{(HistoryDataModel.Instance.ClearCount.Recent7DaysAchievement?1:0)}_{HistoryDataModel.Instance.ClearCount.Total}:{(HistoryDataModel.Instance.ClearCount.TotalAchievement?1:0)}");
            // Working time is logged in whole seconds: the cast drops the fraction of
            // TimeSpan.TotalSeconds, so 90.7 seconds becomes 90.
            keyValues.Add("working_time", $"{(int)HistoryDataModel.Instance.WorkingTime.Today.TotalSeconds}:{(HistoryDataModel.Instance.WorkingTime.TodayAchievement?1:0)}_{(int)HistoryDataModel.Instance.WorkingTime.Recent7Days.TotalSeconds}:{(HistoryDataModel.Instance.WorkingTime.Recent7DaysAchievement?1:0)}_{(int)HistoryDataModel.Instance.WorkingTime.Total.TotalSeconds}:{(HistoryDataModel.Instance.WorkingTime.TotalAchievement?1:0)}");
            // Day counts are a single value:flag pair with no period split, such as "42:1".
            keyValues.Add("learning_day_count", $"{HistoryDataModel.Instance.DayCount.Total}:{(HistoryDataModel.Instance.DayCount.TotalAchievement?1:0)}");
            keyValues.Add("continuous_day_count", $"{HistoryDataModel.Instance.DayCount.Continuous}:{(HistoryDataModel.Instance.DayCount.ContinuousAchievement?1:0)}");

            // The screen id is passed as a literal that matches the ScreenId override, so changing
            // one means changing the other.
            LogModel.Instance.Pool(screenId: "JK301", action: "DISP", tags: keyValues);
        }

        /// <summary>
        /// Googleアナリティクス送信（DISPLAY_PAGE）
        /// </summary>
        void SendGA_DisplayPage()
        {
            // Sends one display_page event, then one event per metric. Each event builds its own
            // fresh parameter set from CreateParams, so no event's parameters carry over into
            // another.
            GoogleAnalyticsUtil.TrackEvent("display_page", GoogleAnalyticsUtil.CreateParams("JK301", 1));
            GoogleAnalyticsUtil.TrackEvent("done_count", GoogleAnalyticsUtil.AppendDoneCountParams(GoogleAnalyticsUtil.CreateParams("JK301", 1)
                                                                                                , HistoryDataModel.Instance.DoneCount.Today, HistoryDataModel.Instance.DoneCount.Recent7Days, HistoryDataModel.Instance.DoneCount.Total
                                                                                                , HistoryDataModel.Instance.DoneCount.TodayAchievement, HistoryDataModel.Instance.DoneCount.Recent7DaysAchievement, HistoryDataModel.Instance.DoneCount.TotalAchievement));
            GoogleAnalyticsUtil.TrackEvent("clear_count", GoogleAnalyticsUtil.AppendClearCountParams(GoogleAnalyticsUtil.CreateParams("JK301", 1)
                                                                                                , HistoryDataModel.Instance.ClearCount.Today, HistoryDataModel.Instance.ClearCount.Recent7Days, HistoryDataModel.Instance.ClearCount.Total
                                                                                                , HistoryDataModel.Instance.ClearCount.TodayAchievement, HistoryDataModel.Instance.ClearCount.Recent7DaysAchievement, HistoryDataModel.Instance.ClearCount.TotalAchievement));
            // As in the pooled log, study times are cast to whole seconds before they are sent.
            GoogleAnalyticsUtil.TrackEvent("working_time", GoogleAnalyticsUtil.AppendWorkingTimeParams(GoogleAnalyticsUtil.CreateParams("JK301", 1)
                                                                                                , (int)HistoryDataModel.Instance.WorkingTime.Today.TotalSeconds, (int)HistoryDataModel.Instance.WorkingTime.Recent7Days.TotalSeconds, (int)HistoryDataModel.Instance.WorkingTime.Total.TotalSeconds
                                                                                                , HistoryDataModel.Instance.WorkingTime.TodayAchievement, HistoryDataModel.Instance.WorkingTime.Recent7DaysAchievement, HistoryDataModel.Instance.WorkingTime.TotalAchievement));
            // Unlike the log, which uses separate learning_day_count and continuous_day_count
            // tags, this single learning_days event carries both day counts and both of their
            // achievement flags.
            GoogleAnalyticsUtil.TrackEvent("learning_days", GoogleAnalyticsUtil.AppendLearningDaysParams(GoogleAnalyticsUtil.CreateParams("JK301", 1)
                                                                                                , HistoryDataModel.Instance.DayCount.Total, HistoryDataModel.Instance.DayCount.Continuous
                                                                                                , HistoryDataModel.Instance.DayCount.TotalAchievement, HistoryDataModel.Instance.DayCount.ContinuousAchievement));
        }
    }
}
