/*
 * Collects DateTime and TimeSpan helpers that format and parse with the ja-JP culture and compute
 * calendar boundaries. Every formatting and parsing method reads the same lazily created
 * CultureInfo, so the culture is looked up on first use. The parsing methods never throw on bad
 * input: the Try forms return false with a default date, and the Parse forms substitute a
 * caller-supplied default. The boundary helpers are extension methods that drop the time of day
 * and count weeks from Sunday.
 */
using System;
using System.Globalization;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// DateTimeの拡張クラス
    /// .NET Core 3.1以降
    /// </summary>
    public static class DateTimeUtil
    {
        /// <summary>
        /// Shared by every method here; GetCultureInfo returns a cached read-only culture, and Lazy
        /// defers the lookup until the first format or parse call.
        /// </summary>
        public static readonly Lazy<CultureInfo> lazyCultureInfoJa
            = new Lazy<CultureInfo>(() => CultureInfo.GetCultureInfo("ja-JP"));

        /// <summary>
        /// 現在日時を指定した文字列に変換して返す。
        /// </summary>
        /// <param name="format">結果の文字列を作成するときに使う書式指定。書式は"R"（RFC1123書式）か、"s"（返す文字列内のDateTimeとxsd:dateTimeの値の対応関係を保証するカスタムソート可能書式）のみ</param>
        /// <returns></returns>
        public static string NowToString(string format = "s")
        {
            // The "R" pattern labels the value as GMT without converting it, so UTC now is taken
            // for "R" or "r". Any other format, including the default "s", prints local time.
            return (format == "R" || format == "r" ? DateTime.UtcNow : DateTime.Now).ToString(format, lazyCultureInfoJa.Value);
        }

        #region DateTime.ParseExact

        /// <summary>
        /// 指定した日付/時刻を表す文字列をそれに相当するDateTime オブジェクトに変換する。また、変換が成功したかどうかを示す値も返す。
        /// </summary>
        /// <param name="s">日時を格納している文字列。</param>
        /// <param name="format">解析できる書式を定義する形式指定文字列。</param>
        /// <param name="date">書式設定情報と日時の文字列による日時を格納する。</param>
        /// <returns></returns>
        public static bool TryParseExact(string s, string format, out DateTime date)
        {
            // The default styles accept whitespace before, after and inside the text, and treat a
            // value without zone information as local time.
            return TryParseExact(s, format, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal, out date);
        }

        /// <summary>
        /// 指定した日付/時刻を表す文字列をそれに相当するDateTime オブジェクトに変換する。それらのパターンは、配列で提供される。また、変換が成功したかどうかを示す値も返す。
        /// </summary>
        /// <param name="s">日時を格納している文字列。</param>
        /// <param name="format">解析できる書式を定義する形式指定文字列。</param>
        /// <param name="styles">形式指定文字列を使って解析される文字列のスタイル。</param>
        /// <param name="date">書式設定情報と日時の文字列による日時を格納する。</param>
        /// <returns></returns>
        public static bool TryParseExact(string s, string format, DateTimeStyles styles, out DateTime date)
        {
            // Null or empty input or format fails up front with a default date instead of reaching
            // DateTime.TryParseExact.
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(format))
            {
                date = default;
                return false;
            }

            // The caller's styles pass through unchanged; on failure DateTime.TryParseExact leaves
            // date as DateTime.MinValue.
            return DateTime.TryParseExact(s, format, lazyCultureInfoJa.Value, styles, out date);
        }

        /// <summary>
        /// 指定した日付/時刻を表す文字列をそれに相当するDateTime オブジェクトに変換する。
        /// </summary>
        /// <param name="s">日時を格納している文字列。</param>
        /// <param name="format">解析できる書式を定義する形式指定文字列。</param>
        /// <param name="defaultValue">処理に失敗した場合の返却値。</param>
        /// <returns></returns>
        public static DateTime ParseExact(string s, string format, DateTime defaultValue = default)
        {
            // Any failure, including null input, returns defaultValue, which is DateTime.MinValue
            // when omitted.
            if (!TryParseExact(s, format, out DateTime dateTime))
            {
                return defaultValue;
            }
            return dateTime;
        }

        /// <summary>
        /// 指定した日付/時刻を表す文字列をそれに相当するDateTime オブジェクトに変換する。
        /// </summary>
        /// <param name="s">日時を格納している文字列。</param>
        /// <param name="format">解析できる書式を定義する形式指定文字列。</param>
        /// <param name="styles">形式指定文字列を使って解析される文字列のスタイル。</param>
        /// <param name="defaultValue">処理に失敗した場合の返却値。</param>
        /// <returns></returns>
        public static DateTime ParseExact(string s, string format, DateTimeStyles styles, DateTime defaultValue = default)
        {
            if (!TryParseExact(s, format, styles, out DateTime dateTime))
            {
                return defaultValue;
            }
            return dateTime;

        }

        #endregion

        #region DateTime.Parse

        /// <summary>
        /// 指定した日付/時刻を表す文字列をそれに相当するDateTime オブジェクトに変換する。また、変換が成功したかどうかを示す値も返す。
        /// </summary>
        /// <param name="s">日時を格納している文字列</param>
        /// <param name="date">書式設定情報と日時の文字列による日時を格納する。</param>
        /// <returns></returns>
        public static bool TryParse(string s, out DateTime date)
        {
            if (string.IsNullOrEmpty(s))
            {
                date = default;
                return false;
            }

            // Uses the same whitespace-tolerant, assume-local styles as TryParseExact.
            return TryParse(s, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal, out date);
        }

        /// <summary>
        /// 指定した日付/時刻を表す文字列をそれに相当するDateTime オブジェクトに変換する。また、変換が成功したかどうかを示す値も返す。
        /// </summary>
        /// <param name="s">日時を格納している文字列</param>
        /// <param name="styles">解析時に指定できる日時書式設定方法</param>
        /// <param name="date">書式設定情報と日時の文字列による日時を格納する。</param>
        /// <returns></returns>
        public static bool TryParse(string s, DateTimeStyles styles, out DateTime date)
        {
            if (string.IsNullOrEmpty(s))
            {
                date = default;
                return false;
            }

            // Without an exact format, the ja-JP culture decides which date orders and separators
            // are recognised.
            return DateTime.TryParse(s, lazyCultureInfoJa.Value, styles, out date);
        }

        /// <summary>
        /// 日付/時刻を表す指定された文字列をそれに相当するDateTime オブジェクトに変換する。
        /// </summary>
        /// <param name="s">日時を格納している文字列</param>
        /// <param name="defaultValue">処理に失敗した場合の返却値。</param>
        /// <returns></returns>
        public static DateTime Parse(string s, DateTime defaultValue = default)
        {
            if (!TryParse(s, out DateTime dateTime))
            {
                return defaultValue;
            }
            return dateTime;
        }

        /// <summary>
        /// 日付/時刻を表す指定された文字列をそれに相当するDateTime オブジェクトに変換する。
        /// </summary>
        /// <param name="s">日時を格納している文字列</param>
        /// <param name="styles">解析時に指定できる日時書式設定方法</param>
        /// <param name="defaultValue">処理に失敗した場合の返却値。</param>
        /// <returns></returns>
        public static DateTime Parse(string s, DateTimeStyles styles, DateTime defaultValue = default)
        {
            if (!TryParse(s, styles, out DateTime dateTime))
            {
                return defaultValue;
            }
            return dateTime;
        }
        #endregion

        #region DateTime.ToString

        /// <summary>
        /// 現在のDateTime オブジェクトの値を、指定した形式を使って、それと等価な文字列表現に変換する。
        /// </summary>
        /// <param name="dateTime">日時を格納しているDateTime</param>
        /// <param name="format">使用する出力書式</param>
        /// <returns></returns>
        public static string ToString(DateTime dateTime, string format)
        {
            // Culture-dependent parts such as day and month names come out in Japanese because the
            // ja-JP culture is used.
            return dateTime.ToString(format, lazyCultureInfoJa.Value);
        }

        /// <summary>
        /// 値を現在のTimeSpan オブジェクトで表される時間間隔を等価の特定形式の文字列に変換します。
        /// </summary>
        /// <param name="timeSpan">時間間隔を格納しているTimeSpan</param>
        /// <param name="format">使用する出力書式</param>
        /// <returns></returns>
        public static string ToString(TimeSpan timeSpan, string format)
        {
            return timeSpan.ToString(format, lazyCultureInfoJa.Value);
        }

        #endregion

        /// <summary>
        /// 指定した日付の週の一日目を返す
        /// </summary>
        public static DateTime FirstDayOfWeek(this DateTime dateTime)
        {
            // DayOfWeek counts Sunday as 0, so weeks start on Sunday. A Wednesday (3) moves back
            // three days, a Sunday stays put, and the time drops to midnight.
            var value = dateTime.Date.AddDays(-(int)dateTime.DayOfWeek);
            return value;
        }

        /// <summary>
        /// 指定した日付の週の最終日を返す
        /// </summary>
        public static DateTime LastDayOfWeek(this DateTime dateTime)
        {
            // Six days after that Sunday is the Saturday of the same week.
            var value = FirstDayOfWeek(dateTime).AddDays(6);
            return value;
        }

        /// <summary>
        /// 指定した日付の月の一日目を返す
        /// </summary>
        public static DateTime FirstDayOfMonth(this DateTime dateTime)
        {
            // Moving back Day - 1 days lands on the 1st; for the 15th that is 14 days back, at
            // midnight.
            var value = dateTime.Date.AddDays(-dateTime.Day + 1);
            return value;
        }

        /// <summary>
        /// 指定した日付の月の最終日を返す
        /// </summary>
        public static DateTime LastDayOfMonth(this DateTime dateTime)
        {
            // Stepping to the 1st before adding a month avoids AddMonths clamping to month end.
            // One day before the next month's 1st then gives 28, 29, 30 or 31, as the month
            // requires.
            var value = FirstDayOfMonth(dateTime);
            value = value.AddMonths(1);
            value = value.AddDays(-1);
            return value;
        }

        /// <summary>
        /// 指定した日付の最初の時間を返す
        /// </summary>
        public static DateTime StartOfDay(this DateTime dateTime)
        {
            var value = dateTime.Date;
            return value;
        }

        /// <summary>
        /// 指定した日付の最後の時間を返す
        /// </summary>
        public static DateTime EndOfDay(this DateTime dateTime)
        {
            // The result is midnight of the next day minus one millisecond, i.e. 23:59:59.999, so
            // a time within that final millisecond still compares greater.
            var value = dateTime.Date;
            value = value.AddDays(1);
            value = value.AddMilliseconds(-1);
            return value;
        }

        /// <summary>
        /// Compares only the calendar dates of two nullable values. Two nulls are equal, a single
        /// null is not, and different times on the same day are equal.
        /// </summary>
        public static bool DateEquals(DateTime? valueA, DateTime? valueB)
        {
            if (!valueA.HasValue && !valueB.HasValue)
            {
                return true;
            }

            if (!valueA.HasValue || !valueB.HasValue)
            {
                return false;
            }

            return DateTime.Equals(valueA.Value.Date, valueB.Value.Date);
        }
    }
}
