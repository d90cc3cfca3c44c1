/*
 * HistoryDataModel loads the study history and turns it into the counts and achievement flags the
 * study-data page reads. UpdateAsync loads HistoryDataManager, and EvaluationCriteriaManager too
 * when it has no data yet. It then picks today's entry by the business date and builds each
 * PeriodResult through CreatePeriodResult, which uses IsAchieved to compare every value with its
 * threshold. Until UpdateAsync has completed, every count is zero and RecentData is empty. The
 * flat properties such as WorkingTimeTodayHour only read the last computed results, so they change
 * only after another UpdateAsync.
 */
using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// 学習データ画面のModel
    /// </summary>
    public class HistoryDataModel : BaseModel
    {
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static HistoryDataModel singletonInstance;

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static HistoryDataModel Instance
        {
            get
            {
                // The instance is created on the first read and kept in the static field, so every
                // page reads the same aggregated values.
                if (singletonInstance == null)
                {
                    singletonInstance = new HistoryDataModel();
                }

                return singletonInstance;
            }
        }

        /// <summary>
        /// 本日・直近7日間・累計の値と、それぞれの達成有無
        /// </summary>
        public class PeriodResult<T>
        {
            /// <summary>
            /// 本日の値
            /// </summary>
            public T Today { get; set; }

            /// <summary>
            /// 直近7日間の値
            /// </summary>
            public T Recent7Days { get; set; }

            /// <summary>
            /// 累計の値
            /// </summary>
            public T Total { get; set; }

            /// <summary>
            /// 本日の値が閾値に達しているかどうか
            /// </summary>
            public bool TodayAchievement { get; set; }

            /// <summary>
            /// 直近7日間の値が閾値に達しているかどうか
            /// </summary>
            public bool Recent7DaysAchievement { get; set; }

            /// <summary>
            /// 累計の値が閾値に達しているかどうか
            /// </summary>
            public bool TotalAchievement { get; set; }
        }

        /// <summary>
        /// 学習日数と、それぞれの達成有無
        /// </summary>
        public class DayCountResult
        {
            /// <summary>
            /// 累計の学習日数
            /// </summary>
            public int Total { get; set; }

            /// <summary>
            /// 連続の学習日数
            /// </summary>
            public int Continuous { get; set; }

            /// <summary>
            /// 累計の学習日数が閾値に達しているかどうか
            /// </summary>
            public bool TotalAchievement { get; set; }

            /// <summary>
            /// 連続の学習日数が閾値に達しているかどうか
            /// </summary>
            public bool ContinuousAchievement { get; set; }
        }

        /// <summary>
        /// 問題数
        /// </summary>
        public PeriodResult<int> DoneCount { get; private set; } = new();

        /// <summary>
        /// クリア数
        /// </summary>
        public PeriodResult<int> ClearCount { get; private set; } = new();

        /// <summary>
        /// 学習時間
        /// </summary>
        public PeriodResult<TimeSpan> WorkingTime { get; private set; } = new();

        /// <summary>
        /// 学習日数
        /// </summary>
        public DayCountResult DayCount { get; private set; } = new();

        /// <summary>
        /// 直近の日別データ（グラフ用）
        /// </summary>
        public List<GetHistoryDataApiResponseRecentData> RecentData { get; private set; } = new();

        /// <summary>
        /// 本日の問題数
        /// </summary>
        public int DoneCountToday => DoneCount.Today;

        /// <summary>
        /// 直近7日間の問題数
        /// </summary>
        public int DoneCountWeek => DoneCount.Recent7Days;

        /// <summary>
        /// 累計の問題数
        /// </summary>
        public int DoneCountTotal => DoneCount.Total;

        /// <summary>
        /// 本日のクリア数
        /// </summary>
        public int ClearCountToday => ClearCount.Today;

        /// <summary>
        /// 直近7日間のクリア数
        /// </summary>
        public int ClearCountWeek => ClearCount.Recent7Days;

        /// <summary>
        /// 累計のクリア数
        /// </summary>
        public int ClearCountTotal => ClearCount.Total;

        /// <summary>
        /// 本日の学習時間の時間（日に繰り上げない。25時間10分なら時間は25、分は10）
        /// </summary>
        public int WorkingTimeTodayHour => (int)WorkingTime.Today.TotalHours;

        /// <summary>
        /// 本日の学習時間の分（時間を除いた残り）
        /// </summary>
        public int WorkingTimeTodayMin => WorkingTime.Today.Minutes;

        /// <summary>
        /// 直近7日間の学習時間の時間
        /// </summary>
        public int WorkingTimeWeekHour => (int)WorkingTime.Recent7Days.TotalHours;

        /// <summary>
        /// 直近7日間の学習時間の分（時間を除いた残り）
        /// </summary>
        public int WorkingTimeWeekMin => WorkingTime.Recent7Days.Minutes;

        /// <summary>
        /// 累計の学習時間の時間
        /// </summary>
        public int WorkingTimeTotalHour => (int)WorkingTime.Total.TotalHours;

        /// <summary>
        /// 累計の学習時間の分（時間を除いた残り）
        /// </summary>
        public int WorkingTimeTotalMin => WorkingTime.Total.Minutes;

        /// <summary>
        /// 累計の学習日数
        /// </summary>
        public int TotalStudyDays => DayCount.Total;

        /// <summary>
        /// 連続の学習日数
        /// </summary>
        public int ContinuousDayCount => DayCount.Continuous;

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        private HistoryDataModel()
        {
        }

        /// <summary>
        /// 学習履歴を取得して集計します。
        /// </summary>
        public async Task UpdateAsync()
        {
            // The thresholds come with the evaluation criteria, which the settings load usually
            // brings in already.
            if (EvaluationCriteriaManager.Instance.HasData)
            {
                // With the criteria already loaded, only the history is fetched; the thresholds
                // IsAchieved needs are already in place.
                await DataManagerLoader.LoadParallel(HistoryDataManager.Instance);
            }
            else
            {
                // Both are loaded in one parallel call, so the thresholds are present before any
                // achievement flag is computed.
                await DataManagerLoader.LoadParallel(HistoryDataManager.Instance, EvaluationCriteriaManager.Instance);
            }

            // A missing response leaves summary null; every total then falls back to 0 and
            // RecentData to an empty list.
            var summary = HistoryDataManager.Instance.Response?.Summary;
            RecentData = summary?.Recently ?? new();

            // "Today" is the entry dated on the business date; a day without study has none.
            var todayDate = AppStateModel.Instance.BizDate.ToString("yyyy-MM-dd");
            // Find compares the stored date strings exactly, so the entry must use the same
            // yyyy-MM-dd format; with no match, today is null and today's values become 0.
            var today = RecentData.Find(item => string.Equals(item.Date, todayDate));

            // The seven-day value is the sum over every entry in RecentData. For example, entries
            // of 5, 7 and 12 give 24, which counts as achieved against a done_count_recent_7days
            // threshold of 20.
            DoneCount = CreatePeriodResult("done_count", today?.DoneCount ?? 0, RecentData.Sum(item => item.DoneCount), summary?.Total?.DoneCount ?? 0);
            // Clear counts follow the same rule as problem counts, with thresholds looked up under
            // the clear_count prefix.
            ClearCount = CreatePeriodResult("clear_count", today?.ClearCount ?? 0, RecentData.Sum(item => item.ClearCount), summary?.Total?.ClearCount ?? 0);

            // Working time comes in seconds, and its thresholds are in seconds as well.
            var workingTime = CreatePeriodResult("working_time", today?.WorkingTime ?? 0, RecentData.Sum(item => item.WorkingTime), summary?.Total?.WorkingTime ?? 0);
            // The achievement flags are copied from the integer result because they were judged on
            // raw seconds; only the values are converted. For example, 5400 seconds becomes 1 h 30
            // min, so WorkingTimeTodayHour is 1 and WorkingTimeTodayMin is 30.
            WorkingTime = new PeriodResult<TimeSpan>
            {
                Today = TimeSpan.FromSeconds(workingTime.Today),
                Recent7Days = TimeSpan.FromSeconds(workingTime.Recent7Days),
                Total = TimeSpan.FromSeconds(workingTime.Total),
                TodayAchievement = workingTime.TodayAchievement,
                Recent7DaysAchievement = workingTime.Recent7DaysAchievement,
                TotalAchievement = workingTime.TotalAchievement,
            };

            // Day counts come only from the summary, not from RecentData, and have no today or
            // seven-day split.
            var totalDays = summary?.Total?.DayCount ?? 0;
            var continuousDays = summary?.ContinuousEfforts?.DayCount ?? 0;
            // These two thresholds are looked up under their full keys, without the period
            // suffixes CreatePeriodResult adds.
            DayCount = new DayCountResult
            {
                Total = totalDays,
                Continuous = continuousDays,
                TotalAchievement = IsAchieved("learning_days_total", totalDays),
                ContinuousAchievement = IsAchieved("learning_days_continuous", continuousDays),
            };
        }

        /// <summary>
        /// 期間ごとの値と達成有無を作成します。閾値のキーは「項目_today」「項目_recent_7days」「項目_total」
        /// </summary>
        private static PeriodResult<int> CreatePeriodResult(string item, int today, int recent7Days, int total)
        {
            // Each threshold key is the item name plus a period suffix; for example, clear_count
            // is checked under clear_count_today, clear_count_recent_7days and clear_count_total.
            return new PeriodResult<int>
            {
                Today = today,
                Recent7Days = recent7Days,
                Total = total,
                TodayAchievement = IsAchieved(item + "_today", today),
                Recent7DaysAchievement = IsAchieved(item + "_recent_7days", recent7Days),
                TotalAchievement = IsAchieved(item + "_total", total),
            };
        }

        /// <summary>
        /// 閾値に達しているかどうか（閾値が設定されていない項目は未達成）
        /// </summary>
        private static bool IsAchieved(string key, int value)
        {
            // Without a threshold list, every flag comes out false rather than failing.
            if (EvaluationCriteriaManager.Instance.AchievementThresholds == null)
            {
                return false;
            }

            // The threshold is looked up by key on each call; for a key with a result of zero or
            // below, the next line treats it as not set.
            var threshold = EvaluationCriteriaManager.Instance.GetThreshholdValue(key);
            // A threshold of zero or below means not achieved, even for a value of 0. With a
            // threshold of 10, a value of 10 is achieved and 9 is not.
            return threshold > 0 && value >= threshold;
        }
    }
}
