/*
 * Inverts a boolean in either binding direction. Convert and ConvertBack share the same logic, so
 * a value passed through both comes back as it was. A bool is negated, the strings "True" and
 * "False" are swapped as strings, and any other value, including null, is returned as given.
 */
using System.Globalization;

namespace jp.co.zenvilia.JukenKisoApp.Views.Converter;

/// <summary>
/// 反転コンバーター
/// </summary>
public class InvertBoolConverter : IValueConverter
{
    /// <summary>
    /// 値を反転させる
    /// </summary>
    /// <param name="value">値</param>
    /// <param name="targetType">タイプ</param>
    /// <param name="parameter">公式パラメータ(未使用)</param>
    /// <param name="culture">カルチャ情報</param>
    /// <returns>反転した値</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // targetType, parameter and culture are ignored; the result keeps the input's own type
        // instead of being converted to targetType.
        if (value is bool)
        {
            var v = (bool)value;
            return !v;
        }
        var s = value as String;
        if (s != null)
        {
            // The comparison is ordinal and case-sensitive against bool.ToString() output, so
            // "True" becomes "False" but "true" falls through and is returned unchanged.
            if (string.Equals(s, true.ToString()))
            {
                return false.ToString();
            }
            else if (string.Equals(s, false.ToString()))
            {
                return true.ToString();
            }
        }
        return value;
    }

    /// <summary>
    /// 値を反転させる
    /// </summary>
    /// <param name="value">値</param>
    /// <param name="targetType">タイプ</param>
    /// <param name="parameter">公式パラメータ(未使用)</param>
    /// <param name="culture">カルチャ情報</param>
    /// <returns>反転した値</returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool)
        {
            var v = (bool)value;
            return !v;
        }
        var s = value as String;
        if (s != null)
        {
            if (string.Equals(s, true.ToString()))
            {
                return false.ToString();
            }
            else if (string.Equals(s, false.ToString()))
            {
                return true.ToString();
            }
        }
        return value;
    }
}
