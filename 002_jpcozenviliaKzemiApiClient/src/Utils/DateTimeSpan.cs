/*
 * Represents a closed period between two DateTime values and provides set operations over periods:
 * separation, adjacency, joining, intersection and union. A span whose From is later than its To
 * cannot be built, because the constructor turns it into the all-default Zero value. Every
 * operation treats Zero as the empty period. TryJoint is the building block for Union, and
 * Intersect relies on the constructor's collapse to Zero to report spans that do not overlap.
 */
using System;
using System.Collections.Generic;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// 開始日時と終了日時の差を扱う構造体
    /// </summary>
    public struct DateTimeSpan
    {
        /// <summary>
        /// 空値
        /// </summary>
        public static readonly DateTimeSpan Zero = new DateTimeSpan(from: default, to: default);

        /// <summary>
        /// 開始日時
        /// </summary>
        public DateTime From { get; private set; }

        /// <summary>
        /// 終了日時
        /// </summary>
        public DateTime To { get; private set; }

        /// <summary>
        /// TimeSpan型で期間を返す
        /// </summary>
        public TimeSpan Span => this.To - this.From;

        /// <summary>
        /// 時間(プロパティショートカット)
        /// </summary>
        public int Hours => this.Span.Hours;

        /// <summary>
        /// 分(プロパティショートカット)
        /// </summary>
        public int Minutes => this.Span.Minutes;

        /// <summary>
        /// 秒(プロパティショートカット)
        /// </summary>
        public int Seconds => this.Span.Seconds;

        /// <summary>
        /// 空値かどうか
        /// </summary>
        public bool IsZero => From.Equals(default) && To.Equals(default);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="from">開始日時</param>
        /// <param name="to">終了日時</param>
        public DateTimeSpan(DateTime from, DateTime to)
        {
            // Reversed bounds are not kept: From at 10:00 and To at 09:00 give Zero rather than a
            // negative Span.
            if (from <= to)
            {
                this.From = from;
                this.To = to;
                return;
            }

            this.From = default;
            this.To = default;
            return;
        }

        /// <summary>
        /// 指定した期間と分離しているかを返す
        /// </summary>
        /// <param name="value">対象期間</param>
        /// <returns></returns>
        public bool IsSeparated(DateTimeSpan value)
        {
            // Zero counts as separated from everything, so TryJoint and Union never merge an empty
            // period into a real one.
            if (IsZero || value.IsZero)
            {
                return true;
            }

            // The comparisons are strict, so touching spans are not separated: 09:00-10:00 and
            // 10:00-11:00 give false here and can therefore be joined.
            return this.To < value.From || value.To < this.From;
        }

        /// <summary>
        /// 指定した期間と結合できるかを返す
        /// </summary>
        /// <param name="value">対象期間</param>
        /// <param name="jointed">結合結果</param>
        /// <returns></returns>
        public bool TryJoint(DateTimeSpan value, out DateTimeSpan jointed)
        {
            if (IsSeparated(value))
            {
                jointed = DateTimeSpan.Zero;
                return false;
            }

            // The four branches pick the earlier From and the later To. Joining 09:00-10:00 with
            // 09:30-11:00 takes the first branch and yields 09:00-11:00, while a span that fully
            // contains the other returns a copy of the container.
            if (this.From <= value.From)
            {
                if (this.To <= value.To)
                {
                    jointed = new DateTimeSpan(this.From, value.To);
                }
                else
                {
                    jointed = this.Clone();
                }
            }
            else
            {
                if (this.To <= value.To)
                {
                    jointed = value.Clone();
                }
                else
                {
                    jointed = new DateTimeSpan(value.From, this.To);
                }
            }

            return true;
        }

        /// <summary>
        /// 指定した期間に隣接しているかを返す
        /// </summary>
        /// <param name="value">対象期間</param>
        /// <returns></returns>
        public bool IsAdjacent(DateTimeSpan value)
        {
            // True when either the end of this meets the start of value or the end of value meets
            // the start of this.
            return IsAdjacentRight(value) || IsAdjacentLeft(value);
        }

        /// <summary>
        /// 指定した期間の右端に隣接しているかを返す
        /// </summary>
        /// <param name="value">対象期間</param>
        /// <returns></returns>
        public bool IsAdjacentRight(DateTimeSpan value)
        {
            if (IsZero || value.IsZero)
            {
                return false;
            }

            // Adjacency needs the bound values to be exactly equal, so even a one-tick gap counts
            // as not adjacent.
            return this.To == value.From;
        }

        /// <summary>
        /// 指定した期間の右端に隣接しているかを返す
        /// </summary>
        /// <param name="value">対象期間</param>
        /// <returns></returns>
        public bool IsAdjacentLeft(DateTimeSpan value)
        {
            if (IsZero || value.IsZero)
            {
                return false;
            }

            return value.To == this.From;
        }

        /// <summary>
        /// 指定した期間の重なる期間を返す
        /// </summary>
        /// <param name="value">対象期間</param>
        /// <returns></returns>
        public DateTimeSpan Intersect(DateTimeSpan value)
        {
            if (IsZero || value.IsZero)
            {
                return DateTimeSpan.Zero;
            }

            // No overlap check is made first. For disjoint spans such as 09:00-10:00 and
            // 11:00-12:00, the first branch builds 11:00-10:00, which the constructor turns into
            // Zero. Touching spans give a zero-length span at the shared instant rather than Zero.
            if (this.From <= value.From)
            {
                if (this.To <= value.To)
                {
                    return new DateTimeSpan(value.From, this.To);
                }
                else
                {
                    return value.Clone();
                }
            }
            else
            {
                if (this.To <= value.To)
                {
                    return this.Clone();
                }
                else
                {
                    return new DateTimeSpan(this.From, value.To);
                }
            }
        }

        /// <summary>
        /// 指定した期間の重なる期間を返す
        /// </summary>
        /// <param name="values">対象期間</param>
        /// <returns></returns>
        public DateTimeSpan Intersect(IEnumerable<DateTimeSpan> values)
        {
            // Starts from a copy of this and narrows it by each value in turn. An empty sequence
            // returns this unchanged, and once the running result is Zero every later step also
            // returns Zero.
            var result = Clone();

            foreach (var value in values)
            {
                result = result.Intersect(value);
            }

            return result;
        }

        /// <summary>
        /// インスタンスの複製を返す
        /// </summary>
        /// <returns></returns>
        public DateTimeSpan Clone()
        {
            return new DateTimeSpan(From, To);
        }

        /// <summary>
        /// 指定した期間と同値かどうかを返す
        /// </summary>
        /// <param name="value">対象期間</param>
        /// <returns></returns>
        public bool Equals(DateTimeSpan value)
        {
            // DateTime equality compares ticks only, so Local and Utc values with the same ticks
            // count as equal.
            if (!From.Equals(value.From))
            {
                return false;
            }

            return To.Equals(value.To);
        }

        /// <summary>
        /// 各プロパティ値から算出したハッシュ値を返す
        /// </summary>
        public override int GetHashCode()
        {
            return From.GetHashCode() & To.GetHashCode();
        }

        /// <summary>
        /// 指定したオブジェクトと同値かどうかを返す
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj is DateTimeSpan other)
            {
                return Equals(other);
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// 指定した期間と合算した期間を返す
        /// </summary>
        /// <param name="value">対象期間</param>
        /// <returns></returns>
        public DateTimeSpan[] Union(DateTimeSpan value)
        {
            // The result holds zero, one or two spans: nothing when both are Zero, one merged span
            // when they overlap or touch, and both copies, this first, when they are separated.
            if (IsZero)
            {
                return value.IsZero ? new DateTimeSpan[0] : new DateTimeSpan[] { value.Clone() };
            }

            if (value.IsZero)
            {
                return new DateTimeSpan[] { Clone() };
            }

            if (TryJoint(value, out DateTimeSpan joinResult))
            {
                return new DateTimeSpan[] { joinResult };
            }

            return new DateTimeSpan[] { Clone(), value.Clone() };
        }

        /// <summary>
        /// 指定した期間郡と合算した期間を返す
        /// </summary>
        /// <param name="values">対象期間</param>
        /// <returns></returns>
        public DateTimeSpan[] Union(IEnumerable<DateTimeSpan> values)
        {
            // Each value is first unioned with this alone, and identical results are collected
            // once. An empty values sequence therefore returns an empty array even when this is
            // not Zero.
            var source = new List<DateTimeSpan>();
            foreach (var value in values)
            {
                foreach (var unioned in Union(value))
                {
                    if (!source.Contains(unioned))
                    {
                        source.Add(unioned);
                    }
                }
            }

            if (source.Count < 2)
            {
                return source.ToArray();
            }

            // 並び順
            var result = new List<DateTimeSpan>();
            // Walks backwards from the last collected span and tries to join it into every earlier
            // one, widening those earlier entries in place; a span that joins nothing is emitted.
            // With this at hours 10-12 and values 9-10 and 13-14, source is 9-12, 10-12, 13-14.
            // The span 13-14 joins nothing and is emitted, 10-12 widens the first entry to 9-12,
            // and the last step adds that entry, giving 13-14 then 9-12.
            for (var i2 = source.Count - 1; i2 >= 1; i2--)
            {
                var value2 = source[i2];
                var isAlone = true;

                for (var i1 = i2 - 1; i1 >= 0; i1--)
                {
                    if (source[i1].TryJoint(value2, out DateTimeSpan joint))
                    {
                        source[i1] = joint;
                        isAlone = false;
                    }
                }

                if (isAlone)
                {
                    result.Add(value2);
                }
            }

            // The first entry is never taken as value2, so it is added last, after absorbing every
            // span joined into it.
            result.Add(source[0]);

            return result.ToArray();
        }

        /// <summary>
        /// 指定した期間郡と合算した期間を返す
        /// </summary>
        /// <param name="values">対象期間</param>
        /// <returns></returns>
        public DateTimeSpan[] Union(DateTimeSpan[] values)
        {
            // The cast picks the IEnumerable overload instead of calling this one again.
            return Union((IEnumerable<DateTimeSpan>)values);
        }

        /// <summary>
        /// 比較演算子のオーバーロード
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public static bool operator ==(DateTimeSpan a, DateTimeSpan b) => a.Equals(b);

        /// <summary>
        /// 比較演算子のオーバーロード
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public static bool operator !=(DateTimeSpan a, DateTimeSpan b) => a.Equals(b) == false;
    }
}
