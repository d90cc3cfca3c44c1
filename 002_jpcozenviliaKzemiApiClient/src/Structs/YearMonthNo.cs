using System;
using System.Text.RegularExpressions;

namespace jp.co.zenvilia.KzemiApiClient.Structs {
    /// <summary>
    /// 年月を管理する構造体
    /// </summary>
    public struct YearMonthNo : IComparable<YearMonthNo>, IEquatable<YearMonthNo> {

        /// <summary>
        /// ゼロ番目の年月
        /// </summary>
        public static readonly YearMonthNo Zero = new YearMonthNo(DateTime.MinValue.Year, 0);

        /// <summary>
        /// インスタンスを生成可能な場合は真を返す
        /// </summary>
        /// <param name="yyyyMM"></param>
        /// <param name="yearMonthNo"></param>
        /// <returns></returns>
        public static bool TryCreate(string yyyyMM, out YearMonthNo yearMonthNo) {
            // Any parse failure is reported as false, with Zero as the out value.
            try {
                yearMonthNo = new YearMonthNo(yyyyMM);
                return true;
            } catch (Exception) {
                yearMonthNo = YearMonthNo.Zero;
                return false;
            }
        }

        /// <summary>
        /// 年
        /// </summary>
        public int Year { get; private set; }

        /// <summary>
        /// 月のインデックス 0～11
        /// </summary>
        public int Month { get; private set; }

        /// <summary>
        /// ゼロから数えた現在の月数
        /// </summary>
        public int Months { get { return Year * 12 + Month; } }

        /// <summary>
        /// 年度
        /// </summary>
        public int FiscalYear { get { return Month >= 3 ? Year : (Year <= DateTime.MinValue.Year ? DateTime.MinValue.Year : (Year - 1)); } }


        /// <summary>
        /// インスタンス化
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        public YearMonthNo(int year, int month) {
            //月のオーバーを処理しながら年月可する
            Year = year;
            Month = month;
            // Normalises Month into 0–11 by moving whole years; for example (2024, 13) becomes
            // (2025, 1) and (2024, -1) becomes (2023, 11).
            while (Month < 0) {
                Year--;
                Month = Month + 12;
            }
            while (Month >= 12) {
                Year++;
                Month = Month - 12;
            }

            //オーバーフローした場合はゼロ番目を返す
            if (Year < DateTime.MinValue.Year) {
                Year = DateTime.MinValue.Year;
                Month = 0;
            }
        }

        /// <summary>
        /// インスタンス化
        /// </summary>
        /// <param name="yyyymm"></param>
        /// <exception cref="ArgumentException"></exception>
        public YearMonthNo(string yyyymm) {

            //文字列の処理
            if (string.IsNullOrEmpty(yyyymm) || !Regex.IsMatch(yyyymm, @"^\d{6}$")) {
                throw new ArgumentException("引数は6桁の数字のみに対応しています。", nameof(yyyymm));
            }

            Year = int.Parse(yyyymm.Substring(0, 4));
            // The string holds a 1-based month, so "202400" becomes month -1 and is normalised
            // below to December 2023, while "202413" becomes January 2025.
            Month = int.Parse(yyyymm.Substring(4, 2)) - 1;//0オリジンにあわせるためのマジックナンバー

            //月のオーバーを処理しながら年月可する
            while (Month < 0) {
                Year--;
                Month = Month + 12;
            }
            while (Month >= 12) {
                Year++;
                Month = Month - 12;
            }

            //オーバーフローした場合はゼロ番目を返す
            if (Year < DateTime.MinValue.Year) {
                Year = DateTime.MinValue.Year;
                Month = 0;
            }
        }

        /// <summary>
        /// 年を加算する
        /// </summary>
        /// <param name="year"></param>
        public void AddYear(int year) {
            // Month is left as is, so only a drop below the minimum year resets Month to 0.
            Year += year;

            //オーバーフローした場合はゼロ番目を返す
            if (Year < DateTime.MinValue.Year) {
                Year = DateTime.MinValue.Year;
                Month = 0;
            }
        }

        /// <summary>
        /// 月を加算する
        /// </summary>
        /// <param name="month"></param>
        public void AddMonth(int month) {
            Month += month;
            while (Month < 0) {
                Year--;
                Month = Month + 12;
            }
            while (Month >= 12) {
                Year++;
                Month = Month - 12;
            }

            //オーバーフローした場合はゼロ番目を返す
            if (Year < DateTime.MinValue.Year) {
                Year = DateTime.MinValue.Year;
                Month = 0;
            }
        }

        /// <inheritdoc cref="IComparable{T}.CompareTo(T)" />
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(YearMonthNo other) {
            // Returns a month difference instead of just a sign, which both the comparison
            // operators and the subtraction operator depend on.
            return this.Months - other.Months;
        }

        /// <summary>
        /// 変換子 文字
        /// </summary>
        /// <param name="yyyymm"></param>
        public static implicit operator YearMonthNo(string yyyymm) {
            return new(yyyymm);
        }

        /// <summary>
        /// 変換子 文字
        /// </summary>
        /// <param name="yearMonthNo"></param>
        public static implicit operator string(YearMonthNo yearMonthNo) {
            return yearMonthNo.ToString();
        }

        /// <summary>
        /// 変換子 整数
        /// </summary>
        /// <param name="yearMonthNo"></param>
        public static implicit operator int(YearMonthNo yearMonthNo) {
            // Converting to int gives Year * 12 + Month; for example 202404 gives 2024 * 12 + 3 =
            // 24291.
            return yearMonthNo.Months;
        }

        /// <summary>
        /// 比較子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator >(YearMonthNo a, YearMonthNo b) {
            return a.CompareTo(b) > 0;
        }

        /// <summary>
        /// 比較子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator >=(YearMonthNo a, YearMonthNo b) {
            return a.CompareTo(b) >= 0;
        }

        /// <summary>
        /// 比較子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator <(YearMonthNo a, YearMonthNo b) {
            return a.CompareTo(b) < 0;
        }

        /// <summary>
        /// 比較子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator <=(YearMonthNo a, YearMonthNo b) {
            return a.CompareTo(b) <= 0;
        }

        /// <summary>
        /// 加算子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static YearMonthNo operator +(YearMonthNo a, int month) {
            return new YearMonthNo(a.Year, a.Month + month);
        }

        /// <summary>
        /// 減算子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static YearMonthNo operator -(YearMonthNo a, int month) {
            return new YearMonthNo(a.Year, a.Month - month);
        }

        /// <summary>
        /// 減算子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int operator -(YearMonthNo a, YearMonthNo b) {
            // Gives the months between the two values; for example 202404 - 202312 is 4.
            return a.CompareTo(b);
        }

        /// <summary>
        /// 比較子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator ==(YearMonthNo a, YearMonthNo b) {
            return a.Equals(b);
        }

        /// <summary>
        /// 比較子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator !=(YearMonthNo a, YearMonthNo b) {
            return !a.Equals(b);
        }

        /// <inheritdoc cref="IEquatable{T}.Equals(T)" />
        public bool Equals(YearMonthNo yearMonthNo) {
            return Year == yearMonthNo.Year && Month == yearMonthNo.Month;
        }

        /// <inheritdoc cref="object.Equals(object?)" />
        public override bool Equals(object? target) {
            if (target is YearMonthNo a) {
                return Equals(a);
            }
            // A valid yyyyMM string compares equal to the matching value, but string.Equals does
            // not work the other way round, so this equality is one-way.
            if (target is string strTarget && TryCreate(strTarget, out var xm)) {
                return Equals(xm);
            }
            return base.Equals(target);
        }

        /// <inheritdoc cref="object.GetHashCode" />
        public override int GetHashCode() {
            // Hashing the yyyyMM text agrees with Equals, because equal Year and Month always
            // produce the same text.
            return HashCode.Combine(ToString());
        }

        /// <inheritdoc cref="object.ToString" />
        public override string ToString() {
            return ToString("yyyyMM");
        }

        /// <summary>
        /// 書式を指定して文字列化する
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public string ToString(string format) {
            string year = Year.ToString();
            // Month is stored 0-based and is shown 1-based.
            string month = (Month + 1).ToString();
            string fullYear = "0000" + year;
            string fullMonth = "00" + month;
            // The longer tokens are replaced first so that "yyyy" is not eaten by "y" and "MM" is
            // not eaten by "M"; a digit produced by one replacement is never a format letter for a
            // later one.
            return (format ?? "")
                .Replace("yyyy", fullYear.Substring(fullYear.Length - 4, 4))
                .Replace("yy", fullYear.Substring(fullYear.Length - 2, 2))
                .Replace("y", year)
                .Replace("MM", fullMonth.Substring(fullMonth.Length - 2, 2))
                .Replace("M", month);
        }

    }
}
