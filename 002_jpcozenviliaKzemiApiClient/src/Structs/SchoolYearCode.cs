/*
 * Represents a school year as one of thirteen fixed codes, S1 to S6, C1 to C3 and K1 to K4, each
 * mapped in the constructor to a SchoolType, a running Order from 1 to 13 and a Grade within that
 * school type. Any other string, null included, gives an invalid value with Order -1, Grade -1,
 * SchoolType Unknown and an empty ToString. Equality, hashing, ordering and the int conversion use
 * Order alone, and arithmetic maps Order back through FromOrder, so leaving 1 to 13 yields an
 * invalid value. default(SchoolYearCode) has Order 0 and a null ToString.
 */
using System;

namespace jp.co.zenvilia.KzemiApiClient.Structs {

    /// <summary>
    /// 現在の学年を表す構造体
    /// </summary>
    public struct SchoolYearCode : IComparable<SchoolYearCode>, IEquatable<SchoolYearCode> {
        /// <summary>
        /// インスタンスを生成可能な場合は真を返す
        /// </summary>
        /// <param name="value"></param>
        /// <param name="schoolYearCode"></param>
        /// <returns></returns>
        public static bool TryCreate(string? value, out SchoolYearCode schoolYearCode) {
            // The out value is always assigned; when this returns false it is the invalid instance
            // with Order -1, so callers must check the result before using it.
            schoolYearCode = new SchoolYearCode(value);

            return schoolYearCode.IsValid;
        }

        /// <summary>
        /// 並び順から学年コードを取得する
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static SchoolYearCode FromOrder(int order) {
            //学年コードなしでLINQを使用すると割が良くないので、switchで処理する
            switch (order) {
                // Inverse of the constructor's mapping: order 7 gives "C1" and 13 gives "K4",
                // while 0, negatives and values above 13 fall to the default branch.
                case 1:
                    return new SchoolYearCode("S1");
                case 2:
                    return new SchoolYearCode("S2");
                case 3:
                    return new SchoolYearCode("S3");
                case 4:
                    return new SchoolYearCode("S4");
                case 5:
                    return new SchoolYearCode("S5");
                case 6:
                    return new SchoolYearCode("S6");
                case 7:
                    return new SchoolYearCode("C1");
                case 8:
                    return new SchoolYearCode("C2");
                case 9:
                    return new SchoolYearCode("C3");
                case 10:
                    return new SchoolYearCode("K1");
                case 11:
                    return new SchoolYearCode("K2");
                case 12:
                    return new SchoolYearCode("K3");
                case 13:
                    return new SchoolYearCode("K4");
                default:
                    //その他はsetを実行していないので、nullモデルが戻る。
                    return new SchoolYearCode(string.Empty);
            }
        }

        /// <summary>
        /// 表示用の学年コード
        /// </summary>
        private string presentation;

        /// <summary>
        /// 有効な学年を表しているかどうか
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// 小学生を表しているかどうか
        /// </summary>
        public bool IsPrimarySchool => SchoolType == SchoolType.PrimarySchool;

        /// <summary>
        /// 中学生を表しているかどうか
        /// </summary>
        public bool IsJuniorHighSchool => SchoolType == SchoolType.JuniorHighSchool;

        /// <summary>
        /// 高校生を表しているかどうか
        /// </summary>
        public bool IsHighSchool => SchoolType == SchoolType.HighSchool;

        /// <summary>
        /// 卒業済みを表しているかどうか
        /// </summary>
        public bool IsGraduated => SchoolType == SchoolType.Graduated;

        /// <summary>
        /// どの学校情報なのか
        /// </summary>
        public SchoolType SchoolType { get; private set; } = SchoolType.Unknown;

        /// <summary>
        /// 並び順
        /// </summary>
        public int Order { get; private set; } = -1;

        /// <summary>
        /// 学年番号
        /// </summary>
        public int Grade { get; private set; } = -1;


        /// <summary>
        /// インスタンス化
        /// </summary>
        /// <param name="value"></param>
        public SchoolYearCode(string? value) {
            // Starts empty so ToString returns an empty string unless one of the codes below
            // matches.
            presentation = string.Empty;

            // Matching is exact and case-sensitive: "s1" or "S1 " matches no case and leaves
            // IsValid false with the initializer values Order -1 and Grade -1.
            switch (value) {
                case "S1":
                    IsValid = true;
                    SchoolType = SchoolType.PrimarySchool;
                    Order = 1;
                    Grade = 1;
                    break;
                case "S2":
                    IsValid = true;
                    SchoolType = SchoolType.PrimarySchool;
                    Order = 2;
                    Grade = 2;
                    break;
                case "S3":
                    IsValid = true;
                    SchoolType = SchoolType.PrimarySchool;
                    Order = 3;
                    Grade = 3;
                    break;
                case "S4":
                    IsValid = true;
                    SchoolType = SchoolType.PrimarySchool;
                    Order = 4;
                    Grade = 4;
                    break;
                case "S5":
                    IsValid = true;
                    SchoolType = SchoolType.PrimarySchool;
                    Order = 5;
                    Grade = 5;
                    break;
                case "S6":
                    IsValid = true;
                    SchoolType = SchoolType.PrimarySchool;
                    Order = 6;
                    Grade = 6;
                    break;
                case "C1":
                    IsValid = true;
                    SchoolType = SchoolType.JuniorHighSchool;
                    Order = 7;
                    Grade = 1;
                    break;
                case "C2":
                    IsValid = true;
                    SchoolType = SchoolType.JuniorHighSchool;
                    Order = 8;
                    Grade = 2;
                    break;
                case "C3":
                    IsValid = true;
                    SchoolType = SchoolType.JuniorHighSchool;
                    Order = 9;
                    Grade = 3;
                    break;
                case "K1":
                    IsValid = true;
                    SchoolType = SchoolType.HighSchool;
                    Order = 10;
                    Grade = 1;
                    break;
                case "K2":
                    IsValid = true;
                    SchoolType = SchoolType.HighSchool;
                    Order = 11;
                    Grade = 2;
                    break;
                case "K3":
                    IsValid = true;
                    SchoolType = SchoolType.HighSchool;
                    Order = 12;
                    Grade = 3;
                    break;
                // K4 is the only code mapped to Graduated; its Grade is 1 while its Order
                // continues the sequence at 13.
                case "K4":
                    IsValid = true;
                    SchoolType = SchoolType.Graduated;
                    Order = 13;
                    Grade = 1;
                    break;
            }

            if (IsValid) {
                // Only a matched case sets IsValid, so value is not null here.
                presentation = value!;
            }
        }

        /// <inheritdoc cref="object.GetHashCode" />
        public override int GetHashCode() {
            // Hashing on Order keeps it consistent with Equals, which also compares Order only.
            return Order.GetHashCode();
        }

        /// <inheritdoc cref="object.Equals(object?)" />
        public override bool Equals(object? obj) {
            if(obj is SchoolYearCode syc) {
                return Equals(syc);
            }

            // Any other type, or null, goes to ValueType.Equals, which returns false for an object
            // of a different type.
            return base.Equals(obj);
        }

        /// <inheritdoc cref="IEquatable{T}.Equals(T)" />
        public bool Equals(SchoolYearCode value) {
            // Strings are not compared: every invalid code has Order -1, so new
            // SchoolYearCode("X") equals new SchoolYearCode("Y").
            return Order == value.Order;
        }

        /// <inheritdoc cref="object.ToString" />
        public override string ToString() {
            return presentation;
        }

        /// <inheritdoc cref="IComparable{T}.CompareTo(T?)" />
        public int CompareTo(SchoolYearCode other) {
            // Invalid codes (Order -1) sort before S1, and a default value (Order 0) sorts between
            // them.
            return Order.CompareTo(other.Order);
        }

        /// <summary>
        /// 変換子 文字
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator SchoolYearCode(string value) {
            // Never throws, because an unknown string becomes an invalid value. This conversion
            // also lets a code be compared with a literal, as in code == "C1".
            return new SchoolYearCode(value);
        }

        /// <summary>
        /// 変換子 文字
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator string(SchoolYearCode value) {
            // An invalid value converts to an empty string.
            return value.ToString();
        }

        /// <summary>
        /// 変換子 整数
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator int(SchoolYearCode value) {
            // Converts to Order, not Grade: C1 becomes 7.
            return value.Order;
        }


        /// <summary>
        /// 加算子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="grade"></param>
        /// <returns></returns>
        public static SchoolYearCode operator +(SchoolYearCode a, int grade) {
            // S6 + 1 gives order 7, which is C1; K4 + 1 gives 14, which is invalid. An invalid
            // code starts from -1, so adding 2 gives order 1, which is S1.
            return SchoolYearCode.FromOrder(a.Order + grade);
        }

        /// <summary>
        /// 減算子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="grade"></param>
        /// <returns></returns>
        public static SchoolYearCode operator -(SchoolYearCode a, int grade) {
            // C1 - 1 gives S6, while S1 - 1 gives order 0 and an invalid result.
            return SchoolYearCode.FromOrder(a.Order - grade);
        }

        /// <summary>
        /// 減算子
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int operator -(SchoolYearCode a, SchoolYearCode b) {
            // Returns the distance in orders, so K1 - S6 is 10 - 6 = 4; an invalid operand counts
            // as -1.
            return a.Order - b.Order;
        }

        /// <summary>
        /// 比較子 イコール
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator ==(SchoolYearCode a, SchoolYearCode b) {
            return a.Equals(b);
        }

        /// <summary>
        /// 比較子 ノットイコール
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator !=(SchoolYearCode a, SchoolYearCode b) {
            return !a.Equals(b);
        }

        /// <summary>
        /// 比較子 より大きい
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator >(SchoolYearCode a, SchoolYearCode b) {
            // Ordering crosses school types by Order, so K1 > S6 is true and any valid code is
            // greater than an invalid one.
            return a.Order > b.Order;
        }

        /// <summary>
        /// 比較子 以上
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator >=(SchoolYearCode a, SchoolYearCode b) {
            return a.Order >= b.Order;
        }

        /// <summary>
        /// 比較子 より小さい
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator <(SchoolYearCode a, SchoolYearCode b) {
            return a.Order < b.Order;
        }

        /// <summary>
        /// 比較子 以下
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator <=(SchoolYearCode a, SchoolYearCode b) {
            return a.Order <= b.Order;
        }
    }
}
