using System;
using System.Numerics;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// Number(int, decimal, float, double, etc…)の便利処理を実装したstatic拡張メソッド等も
    /// .NET Core 3.1以降
    /// </summary>
    public static class NumberUtil
    {
        public static int ToInt(float value)
        {
            // Rounds to nearest with halves to even (2.5 gives 2, 3.5 gives 4); out-of-range
            // values throw OverflowException.
            return Convert.ToInt32(value);
        }
    }
}
