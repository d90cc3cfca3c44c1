/*
 * Extension methods that flatten ValuesParam objects into strings. CombineValues joins Value1
 * through Value5 in order, with no separator. ConbineValues applies that to every element of a
 * list and returns the strings in the same order.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// ValuesParam を扱う拡張メソッド群
    /// </summary>
    /// <since>ver.1.0</since>
    public static class ValueParamsExtension
    {
        #region Public Methods

        /// <summary>
        /// ValuesParamコレクション要素の各パラメータを結合した値リストを作成
        /// </summary>
        /// <param name="valuesParams"></param>
        /// <returns></returns>
        public static IList<string> ConbineValues(this IList<ValuesParam> valuesParams)
        {
            // A new list is always returned, never null, even when the input is null or empty.
            List<string> combindedList = new List<string>();

            // A null or empty input list yields an empty result list, not null.
            if (valuesParams != null && valuesParams.Count > 0)
            {
                foreach (ValuesParam valuesParam in valuesParams)
                {
                    // Every element must be non-null. CombineValues reads valuesParam.Value1 right
                    // away, so a null element throws NullReferenceException.
                    combindedList.Add(CombineValues(valuesParam));
                }
            }

            return combindedList;
        }

        /// <summary>
        /// ValuesParamの各パラメータを結合した値を作成
        /// </summary>
        /// <param name="valuesParam">結合対象になるValuesParam</param>
        /// <returns>結合した文字列</returns>
        public static string CombineValues(this ValuesParam valuesParam)
        {
            // The fields are joined with no separator, and null or empty ones are skipped. For
            // example, Value1 "ab", Value2 null and Value3 "c" give "abc". If all five fields are
            // empty, the result is the empty string.
            StringBuilder combinedValue = new StringBuilder();
            if (!string.IsNullOrEmpty(valuesParam.Value1))
            {
                combinedValue.Append(valuesParam.Value1);
            }
            if (!string.IsNullOrEmpty(valuesParam.Value2))
            {
                combinedValue.Append(valuesParam.Value2);
            }
            if (!string.IsNullOrEmpty(valuesParam.Value3))
            {
                combinedValue.Append(valuesParam.Value3);
            }
            if (!string.IsNullOrEmpty(valuesParam.Value4))
            {
                combinedValue.Append(valuesParam.Value4);
            }
            if (!string.IsNullOrEmpty(valuesParam.Value5))
            {
                combinedValue.Append(valuesParam.Value5);
            }
            // Because there is no separator, different field splits can produce the same string.
            // For example, "a" + "bc" and "ab" + "c" both give "abc".
            return combinedValue.ToString();
        }
        #endregion
    }
}
