/*
 * Static string helpers: they turn null or empty input into a chosen value, count visible
 * characters, read whole streams into text, format GUIDs, encode Base64, decode bytes (UTF-8 with
 * optional BOM removal), join URL segments, repeat text and look up dictionary values with a
 * fallback. ToUtf8String calls ToString and then RemoveBomMark. The single-string ToBase64String
 * and the params CombineUrl pass fixed defaults (UTF-8 and '/') to their fuller overloads. No
 * state is shared, so calls are independent and can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// 文字列操作についてのユーティリティです。
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// null の場合は空文字とする値を返却します。
        /// </summary>
        /// <param name="value">変換する文字列</param>
        /// <returns>変換した文字列</returns>
        public static string ToEmptyIfNull(string value)
        {
            // Both null and "" map to ""; whitespace such as " " counts as content and is returned
            // unchanged.
            if (string.IsNullOrEmpty(value) == false)
            {
                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// 明示的に null 値とする値を返却します。
        /// </summary>
        /// <param name="value">変換する文字列</param>
        /// <returns>変換した文字列</returns>
        public static string ToNullIfEmpty(string value)
        {
            // Both null and "" map to null; a whitespace-only string is returned as it is.
            if (string.IsNullOrEmpty(value) == false)
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// 指定したデフォルト値とする文字列を返却します。
        /// </summary>
        /// <param name="value">変換する文字列</param>
        /// <param name="defaultValue">デフォルト値とする文字列</param>
        /// <returns>変換した文字列</returns>
        public static string ToDefaultIfNullOrEmpty(string value, string defaultValue)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            // defaultValue is returned exactly as given, so it may itself be null or empty.
            return defaultValue;
        }

        /// <summary>
        /// 空、または指定したデフォルト値と等しい場合は null とする文字列を返却します。
        /// </summary>
        /// <param name="value">変換する文字列</param>
        /// <param name="defaultValue">デフォルト値とする文字列</param>
        /// <returns>変換した文字列</returns>
        public static string ToNullIfEmptyOrDefault(string value, string defaultValue)
        {
            // value is kept only when it is non-empty and not equal to defaultValue; string.Equals
            // here is ordinal and case-sensitive, so ("N/A", "N/A") gives null while ("n/a",
            // "N/A") gives "n/a".
            if (!string.IsNullOrEmpty(value) && !string.Equals(value, defaultValue) == true)
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// 正確な文字数を取得します。
        /// </summary>
        /// <param name="value">目的の文字列</param>
        /// <returns>文字列の長さ</returns>
        public static int GetExactLength(string value)
        {
            // StringInfo counts text elements rather than UTF-16 code units, so a character stored
            // as a surrogate pair counts 1 where string.Length gives 2; a null value makes the
            // StringInfo constructor throw ArgumentNullException.
            StringInfo info = new StringInfo(value);
            return info.LengthInTextElements;
        }

        /// <summary>
        /// 複数行に改行した文字列を作成します。
        /// </summary>
        /// <param name="values">指定した文字列</param>
        /// <returns>変換した文字</returns>
        public static string ToMultiLine(params string[] values)
        {
            // Environment.NewLine depends on the platform ("\r\n" on Windows, "\n" elsewhere); no
            // newline is added after the last value.
            return string.Join(Environment.NewLine, values);
        }

        /// <summary>
        /// stream から文字列を読み込みます。
        /// </summary>
        /// <param name="stream">読み込むストリーム</param>
        /// <param name="encoding">読み込む際の文字エンコーディング</param>
        /// <returns>読み込んだ文字</returns>
        public static async Task<string> ReadStringAsync(Stream stream, Encoding encoding)
        {
            // Disposing the StreamReader also closes the caller's stream. Reading starts at the
            // stream's current position, and a byte order mark in the data can override the given
            // encoding.
            using (StreamReader reader = new StreamReader(stream, encoding))
            {
                return await reader.ReadToEndAsync();
            }
        }

        /// <summary>
        /// stream から文字列を読み込みます。
        /// </summary>
        /// <param name="stream">読み込むストリーム</param>
        /// <param name="encoding">読み込む際の文字エンコーディング</param>
        /// <returns>読み込んだ文字</returns>
        public static string ReadString(Stream stream, Encoding encoding)
        {
            // Synchronous counterpart of ReadStringAsync; it also closes the passed stream when
            // done.
            using (StreamReader reader = new StreamReader(stream, encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// GUID を小文字ハイフンつきのフォーマットで新規生成します。
        /// </summary>
        /// <returns>生成した GUID</returns>
        public static string CreateGuid()
        {
            // Format "D" gives 32 lowercase hex digits in 8-4-4-4-12 groups separated by hyphens,
            // without braces.
            return Guid.NewGuid().ToString("D");
        }

        /// <summary>
        /// GUID 形式の文字列から GUID を小文字ハイフンつきフォーマットに変換します。
        /// </summary>
        /// <param name="input">変換元の GUID 形式の文字列</param>
        /// <returns>GUID に変換した文字列</returns>
        public static string CreateGuid(string input)
        {
            Guid guid;
            // TryParse accepts the common GUID spellings (braces, parentheses, no hyphens). Null
            // or unparsable input returns null instead of throwing.
            if (!Guid.TryParse(input, out guid))
            {
                return null;
            }

            // Whatever form was parsed, the output is the plain hyphenated lowercase form, so a
            // braced uppercase GUID comes back without braces and in lowercase.
            return guid.ToString("D");
        }

        /// <summary>
        /// UTF-8エンコードした文字列をBase64エンコードします。
        /// </summary>
        /// <param name="value">エンコードする文字列</param>
        /// <returns>Base64変換した文字列</returns>
        public static string ToBase64String(string value)
        {
            // Encoding.UTF8.GetBytes writes no BOM, so the Base64 output covers only the text's
            // own bytes.
            return ToBase64String(value, Encoding.UTF8);
        }

        /// <summary>
        /// byte[]をBase64エンコードします。
        /// </summary>
        /// <param name="value">エンコードする文字列</param>
        /// <returns>Base64変換した文字列</returns>
        public static string ToBase64String(byte[] value)
        {
            return Convert.ToBase64String(value);
        }

        /// <summary>
        /// 指定した文字コードの文字列をBase64エンコードします。
        /// </summary>
        /// <param name="value">エンコードする文字列</param>
        /// <param name="encoding">文字のエンコード形式</param>
        /// <returns>Base64変換した文字列</returns>
        public static string ToBase64String(string value, Encoding encoding)
        {
            // GetBytes never adds the encoding's preamble, so the output has no leading BOM for
            // any encoding.
            return Convert.ToBase64String(encoding.GetBytes(value));
        }

        /// <summary>
        /// 先頭にBOMがついていたら取り除きます。
        /// </summary>
        /// <param name="value">BOMマークを確認する文字列</param>
        /// <returns>削除した文字列</returns>
        public static string RemoveBomMark(string value)
        {
            // 空文字・nullなら処理しない
            if (string.IsNullOrEmpty(value))
            {
                // Null stays null and "" stays "".
                return value;
            }

            // BOM文字列の決定
            byte[] bom = Encoding.UTF8.GetPreamble();
            // Decoding the UTF-8 preamble gives the single character U+FEFF. GetString keeps a
            // leading BOM as that character, which is why decoded text can start with it.
            string bomString = Encoding.UTF8.GetString(bom, 0, bom.Length);
            // Ordinal comparison is required, because a culture-sensitive StartsWith can treat the
            // zero-width U+FEFF as ignorable and match every string.
            if (!value.StartsWith(bomString, StringComparison.Ordinal))
            {
                return value;
            }

            // Only one leading BOM is removed; a second U+FEFF right after it stays.
            return value.Remove(0, bomString.Length);
        }

        /// <summary>
        /// UTF-8バイナリを文字列に変換します。
        /// </summary>
        /// <param name="data">UTF-8文字列を含むバイナリ</param>
        /// <param name="removeBom">先頭のBOMマークを削除するかどうか</param>
        /// <returns>UTF-8文字の文字列</returns>
        public static string ToUtf8String(byte[] data, bool removeBom = true)
        {
            // UTF-8文字列に変換
            string result = ToString(data, Encoding.UTF8);

            // BOMを取り除かない場合
            if (!removeBom)
            {
                // The BOM, if present, stays as a leading U+FEFF. Null data has already become ""
                // in ToString.
                return result;
            }

            // BOMを取り除いて返却
            return RemoveBomMark(result);
        }

        /// <summary>
        /// 指定したエンコードで文字列に変換します。
        /// </summary>
        /// <param name="data">エンコードされた文字列を含む配列</param>
        /// <param name="encoding">エンコード</param>
        /// <returns>指定したエンコードの文字列</returns>
        public static string ToString(byte[] data, Encoding encoding)
        {
            // nullなら空文字にして返却
            if (data == null)
            {
                // Null data gives "" rather than null, so ToUtf8String and RemoveBomMark always
                // receive a string.
                return string.Empty;
            }

            return encoding.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// 指定URL文字列を連結します。
        /// </summary>
        /// <param name="paths">連結するパス</param>
        /// <returns>連結した文字列</returns>
        public static string CombineUrl(params string[] paths)
        {
            // Uses '/' as the separator.
            return CombineUrl('/', paths);
        }

        /// <summary>
        /// 指定URL文字列を連結します。
        /// </summary>
        /// <param name="separator">URLを連結するセパレータ</param>
        /// <param name="paths">連結するパス</param>
        /// <returns>連結した文字列</returns>
        public static string CombineUrl(char separator, params string[] paths)
        {
            // 何もなければ空文字を返却
            if (paths == null || 0 == paths.Length)
            {
                // A null or empty paths array gives "".
                return string.Empty;
            }

            // 1件だけならそのまま返却
            if (paths.Length == 1)
            {
                // A single element is returned untrimmed and unchanged, even when it is null.
                return paths[0];
            }

            // 1番目の要素
            string result = paths[0]?.Trim();

            // 2番目以降についてループ処理
            for (int idx = 1, size = paths.Length; idx < size; idx++)
            {
                // 空なら処理をスキップする
                if (string.IsNullOrEmpty(paths[idx]))
                {
                    continue;
                }

                // 文字列を取り出す
                string path = paths[idx].Trim();
                // Segments made only of whitespace become empty after Trim and are skipped like
                // null ones.
                if (string.IsNullOrEmpty(path))
                {
                    continue;
                }

                // 返却用が空なら無条件で入れにいく
                if (string.IsNullOrEmpty(result))
                {
                    // If the first element was null or blank, the first usable later segment
                    // becomes the start without a leading separator.
                    result = path;
                    continue;
                }

                // 末尾処理
                char last = result[result.Length - 1];

                // 先方処理
                char first = path[0];

                // 区切り文字なら処理しない
                if (path.Length == 1 && first == separator)
                {
                    // A segment that is only the separator, such as "/", adds nothing.
                    continue;
                }

                // どちらも区切り文字なら区切り文字を取り除き、結果に追加
                if (last == separator)
                {
                    if (first == separator)
                    {
                        // Both sides have the separator, so one is dropped: "api/" + "/v1" gives
                        // "api/v1".
                        result += path.Substring(1);
                        continue;
                    }
                    else
                    {
                        // "api/" + "v1" gives "api/v1".
                        result += path;
                        continue;
                    }
                }

                // path が区切り文字で始まる場合は単純に結合
                if (first == separator)
                {
                    // "api" + "/v1" gives "api/v1".
                    result += path;
                    continue;
                }

                // それ以外なら結合
                result = result + separator + path;
            }

            return result ?? string.Empty;
        }

        /// <summary>
        /// 指定文字をN文字繰り返したものを返却します。
        /// </summary>
        /// <param name="value">繰り返した文字</param>
        /// <param name="count">繰り返す回数</param>
        /// <returns>繰り返した文字列</returns>
        public static string Repeat(char value, int count)
        {
            // A count of zero or less yields "".
            if (string.IsNullOrEmpty(value.ToString()) || count <= 0)
            {
                return string.Empty;
            }

            // Example: Repeat('-', 3) gives "---".
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                stringBuilder.Append(value.ToString());
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// 指定文字列をN文字繰り返したものを返却します。
        /// </summary>
        /// <param name="value">繰り返した文字列</param>
        /// <param name="count">繰り返す回数</param>
        /// <returns>繰り返した文字列</returns>
        public static string Repeat(string value, int count)
        {
            // Null or empty value, or count of zero or less, yields "".
            if (string.IsNullOrEmpty(value) || count <= 0)
            {
                return string.Empty;
            }

            // Example: Repeat("ab", 3) gives "ababab".
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                stringBuilder.Append(value.ToString());
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Keyで指定された情報 をValue配下から取得します。
        /// </summary>
        /// <typeparam name="T">Keyの型</typeparam>
        /// <param name="key">処理キー</param>
        /// <param name="map">処理マップ</param>
        /// <param name="defaultValue">初期値</param>
        /// <returns>Keyに対応する文字列</returns>
        public static string Map<T>(T key, IDictionary<T, string> map, string defaultValue = "")
        {
            // Every exception is turned into defaultValue, including the ArgumentNullException a
            // Dictionary throws from ContainsKey for a null key.
            try
            {
                // 入力値チェック
                if (map == null)
                {
                    return defaultValue;
                }

                // マップに存在しないなら初期値を返却する
                if (map.ContainsKey(key) == false)
                {
                    // A key that is present with a null value passes this check, so null is
                    // returned rather than defaultValue.
                    return defaultValue;
                }

                // マップ上のValueを返却する
                return map[key];
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

    }
}
