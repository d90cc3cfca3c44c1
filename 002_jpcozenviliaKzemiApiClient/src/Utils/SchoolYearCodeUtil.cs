/*
 * Ranks the school-year codes S1 to S6, C1 to C3 and K1 to K4 in a fixed order from 1 to 13, and
 * answers equality, comparison and neighbour questions from that rank. The comparison and
 * neighbour methods go through GetOrder, which gives 0 for a null, empty or unlisted code, so such
 * codes sort below every listed one. Neighbour lookups turn a rank back into a code by scanning
 * the map, and give null when no code has that rank.
 */
using System;
using System.Collections.Generic;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    public static class SchoolYearCodeUtil
    {
        /// <summary>
        /// Ranks are consecutive and unique, so a rank plus or minus 1 names the adjacent code
        /// unless it falls outside 1 to 13.
        /// </summary>
        private static readonly Dictionary<string, int> SchoolYearCodeOrderMap = new Dictionary<string, int>()
        {
            { ("S1"), 1 },
            { ("S2"), 2 },
            { ("S3"), 3 },
            { ("S4"), 4 },
            { ("S5"), 5 },
            { ("S6"), 6 },
            { ("C1"), 7 },
            { ("C2"), 8 },
            { ("C3"), 9 },
            { ("K1"), 10 },
            { ("K2"), 11 },
            { ("K3"), 12 },
            { ("K4"), 13 },
        };

        private static int GetOrder(string schoolYearCode)
        {
            // Checks for null or empty first because Dictionary.ContainsKey throws on a null key.
            if (!string.IsNullOrEmpty(schoolYearCode)
                && SchoolYearCodeOrderMap.ContainsKey(schoolYearCode))
                return SchoolYearCodeOrderMap[schoolYearCode];

            return 0;
        }

        public static int GetComparator(string a, string b)
        {
            // A positive, zero or negative result means a is after, equal to or before b; for
            // example "C1" against "S6" gives 7 - 6 = 1, and two unknown codes compare as equal.
            return GetOrder(a) - GetOrder(b);
        }

        public static string GetSchoolYearCodeFromOrder(int order)
        {
            // Linear scan over 13 entries; 0 or any rank above 13 matches nothing and yields null.
            foreach(var s in SchoolYearCodeOrderMap)
            {
                if(s.Value == order) return s.Key;
            }
            return null;
        }

        public static bool IsC1(string schoolYearCode)
        {
            return string.Equals(schoolYearCode, ("C1"));
        }
        public static bool IsC2(string schoolYearCode)
        {
            return string.Equals(schoolYearCode, ("C2"));
        }
        public static bool IsC3(string schoolYearCode)
        {
            return string.Equals(schoolYearCode, ("C3"));
        }
        public static bool IsK1(string schoolYearCode)
        {
            return string.Equals(schoolYearCode, ("K1"));
        }
        public static bool IsK2(string schoolYearCode)
        {
            return string.Equals(schoolYearCode, ("K2"));
        }
        public static bool IsK3(string schoolYearCode)
        {
            return string.Equals(schoolYearCode, ("K3"));
        }
        public static bool IsGraduated(string schoolYearCode)
        {
            return string.Equals(schoolYearCode, ("K4"));
        }

        public static bool IsHigherC1(string schoolYearCode)
        {
            // Includes C1 itself: "C1" gives 0 and "K4" gives 6, both true, while an unknown code
            // gives -7, false.
            return (GetComparator(schoolYearCode, ("C1")) >= 0);
        }
        public static bool IsHigherC2(string schoolYearCode)
        {
            return (GetComparator(schoolYearCode, ("C2")) >= 0);
        }
        public static bool IsHigherC3(string schoolYearCode)
        {
            return (GetComparator(schoolYearCode, ("C3")) >= 0);
        }
        public static bool IsHigherK1(string schoolYearCode)
        {
            return (GetComparator(schoolYearCode, ("K1")) >= 0);
        }
        public static bool IsHigherK2(string schoolYearCode)
        {
            return (GetComparator(schoolYearCode, ("K2")) >= 0);
        }
        public static bool IsHigherK3(string schoolYearCode)
        {
            return (GetComparator(schoolYearCode, ("K3")) >= 0);
        }

        public static string GetPrev(string schoolYearCode)
        {
            if(GetOrder(schoolYearCode) < 1)
            {
                // エラー
                return null;
            }

            // For "S1" this asks for rank 0, which yields null.
            return GetSchoolYearCodeFromOrder(GetOrder(schoolYearCode) - 1);
        }
        public static string GetNext(string schoolYearCode)
        {
            if(GetOrder(schoolYearCode) == 0 || IsGraduated(schoolYearCode))
            {
                return null;
            }

            // For example "C3" has rank 9, so the result is rank 10, "K1".
            return GetSchoolYearCodeFromOrder(GetOrder(schoolYearCode) + 1);
        }
    }
}
