using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.JukenKisoApp.Utils;

/// <summary>
/// 文字列の拡張メソッド
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// 複数の文字列を StringUtil.ToMultiLine と同じ形で複数行にまとめる
    /// </summary>
    public static string ToMultiLine(this IEnumerable<string> values)
    {
        return StringUtil.ToMultiLine(values.ToArray());
    }
}
