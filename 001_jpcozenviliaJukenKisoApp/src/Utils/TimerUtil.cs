/*
 * Counts study time against a limit and formats times as MM:SS capped at 99:59. StudyTimerImpl
 * owns a thread-pool timer that ticks every 40 ms from construction but does nothing until Start.
 * Each tick measures whole seconds since StartTime and, when the shown second changes, reports
 * elapsed time, the text for remaining or overrun time, and a one-time time-up flag to its
 * delegate. Pause and Resume shift StartTime so paused time is not counted.
 */
using jp.co.zenvilia.KzemiApiClient.Debugs;

namespace jp.co.zenvilia.JukenKisoApp.Utils;

public static class TimerUtil
{
    /// <summary>
    /// 1分あたりの秒数
    /// </summary>
    public const int SecondsPerMinute = 60;

    public static StudyTimerImpl CreateStudyTimer(IStudyTimerDelegate @delegate)
    {
        var interval = TimeSpan.FromMilliseconds(40);
        return new StudyTimerImpl(@delegate, interval);
    }

    /// <summary>
    /// Dropping milliseconds makes every timer time a whole second, so ticks compare and subtract
    /// in one-second steps.
    /// </summary>
    public static DateTime TrimMillisec(DateTime dateTime)
    {
        return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
    }

    public static string ToDisplayTime(TimeSpan time)
    {
        if (time < TimeSpan.Zero)
        {
            return "00:00";
        }

        var seconds = time.Seconds;
        // Hours are folded into minutes: 1 h 5 min 7 s gives 65:07; 100 minutes or more shows
        // 99:59.
        var minutes = time.Hours * 60 + time.Minutes;
        if (minutes >= 100)
        {
            return "99:59";
        }

        return $"{(minutes >= 10 ? minutes.ToString() : $"0{minutes}")}:{(seconds >= 10 ? seconds.ToString() : $"0{seconds}")}";
    }

    public static int ToTotalSeconds(TimeSpan time)
    {
        if (time < TimeSpan.Zero)
        {
            return 0;
        }

        var seconds = time.Seconds;
        var minutes = time.Hours * 60 + time.Minutes;
        if (minutes >= 100)
        {
            // Capped at 99:59, that is 5999 seconds, matching ToDisplayTime.
            return 99 * SecondsPerMinute + 59;
        }

        return minutes * SecondsPerMinute + seconds;
    }

    public static DateTime GetCurrentTime(int adjustMillisec = 0)
    {
        return TrimMillisec(DateTime.Now + TimeSpan.FromMilliseconds(adjustMillisec));
    }

    public class StudyTimerImpl : IDisposable
    {
        protected KzemiDebugger Debugger;
        protected bool IsDisposed { get; private set; }
        public bool IsTimerRunning { get; private set; }
        public bool IsTimerPaused { get; private set; }
        public System.Threading.Timer? InnerTimer { get; private set; }
        public DateTime StartTime { get; private set; }
        public DateTime PauseTime { get; private set; }
        public TimeSpan PrevSpendTime { get; private set; }
        public TimeSpan CurrentTimeLimit { get; set; }
        /// <summary>
        /// Measured live from StartTime, while AnswerTime is the elapsed time last reported by a
        /// tick.
        /// </summary>
        public TimeSpan TrialTime { get { return GetCurrentTime() - StartTime; } }
        public TimeSpan AnswerTime { get { return PrevSpendTime; } }

        /// <summary>
        /// Set on the first tick past the limit so the time-up flag is reported once until Reset.
        /// </summary>
        private bool prevTimeup = false;

        private IStudyTimerDelegate? Delegate { get; set; }

        public StudyTimerImpl(IStudyTimerDelegate @delegate, TimeSpan interval)
        {
            Debugger = KzemiDebugger.Get(this);
            this.Delegate = @delegate;
            // Due time zero starts ticking at once; ticks run on the thread pool, so the delegate
            // is called off the UI thread.
            this.InnerTimer = new System.Threading.Timer(OnTick, null, TimeSpan.Zero, interval);
        }

        private void OnTick(object? timerObject)
        {
            if (IsDisposed || !IsTimerRunning || IsTimerPaused)
            {
                return;
            }

            var nowTime = GetCurrentTime();
            // Start sets StartTime ahead, so ticks are skipped until that second has passed.
            if (nowTime <= StartTime)
            {
                return;
            }

            var spendTime = nowTime - StartTime;
            // Only seconds and minutes are compared, so the delegate is called about once per
            // second despite the 40 ms interval.
            if (spendTime.Seconds == PrevSpendTime.Seconds && spendTime.Minutes == PrevSpendTime.Minutes)
            {
                return;
            }

            PrevSpendTime = spendTime;
            // Before the limit the text counts down the remaining time, after it counts up the
            // overrun: with a 10 min limit, 9:30 elapsed shows 00:30 and 10:20 shows 00:20.
            var displayTime = ToDisplayTime(spendTime < CurrentTimeLimit ? CurrentTimeLimit - spendTime : spendTime - CurrentTimeLimit);
            var needsUpdateTimeUp = false;
            if (!prevTimeup && spendTime > CurrentTimeLimit)
            {
                needsUpdateTimeUp = true;
                prevTimeup = true;
            }

            Delegate?.OnTimerTick(spendTime, displayTime, needsUpdateTimeUp);
        }

        public void Reset()
        {
            IsTimerRunning = false;
            IsTimerPaused = false;
            // The delegate gets the full limit and its text before the progress fields are
            // cleared; StartTime is left for the next Start.
            Delegate?.OnTimerReset(CurrentTimeLimit, ToDisplayTime(CurrentTimeLimit));

            PrevSpendTime = TimeSpan.Zero;
            prevTimeup = false;
        }

        public void Start()
        {
            var delayMillisec = 20 * 12;
            // 240 ms ahead, then trimmed: at 10:00:00.900 StartTime becomes 10:00:01, and the
            // first reported tick is 1 s at 10:00:02.
            this.StartTime = GetCurrentTime(delayMillisec);
            this.IsTimerRunning = true;
            this.IsTimerPaused = false;
        }

        public void Stop()
        {
            IsTimerRunning = false;
            IsTimerPaused = false;
        }

        public void Pause()
        {
            if (!IsTimerPaused)
            {
                PauseTime = GetCurrentTime();
                IsTimerPaused = true;
            }
        }

        public void Resume()
        {
            if (IsTimerPaused)
            {
                var delayMillisec = 20 * 12;
                // StartTime moves forward by the pause length so elapsed time continues where it
                // stopped: started 10:00:00, paused 10:00:30, resumed at 10:05:00.5 gives
                // 10:04:30, so elapsed is 30 s again.
                StartTime = GetCurrentTime(delayMillisec) - (PauseTime - StartTime);
                IsTimerPaused = false;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    IsTimerRunning = false;
                    IsTimerPaused = false;
                    Delegate = null;
                    InnerTimer?.Dispose();
                    InnerTimer = null;
                }
                IsDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }

    public interface IStudyTimerDelegate
    {
        void OnTimerReset(TimeSpan currentTime, string displayTime);
        void OnTimerTick(TimeSpan currentTime, string displayTime, bool needsUpdateTimeUp);
    }
}
