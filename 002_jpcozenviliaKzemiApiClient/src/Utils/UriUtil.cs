/*
 * Turns URL strings into Uri objects after a well-formedness check, converting international host
 * names to ASCII (punycode) when an absolute URI is requested. It also classifies URIs by scheme
 * and converts between query strings and dictionaries. The string overloads of the scheme checks
 * parse through TryCreate with UriKind.Absolute and then call the matching Uri overload, so
 * relative or malformed strings always test false. Create wraps TryCreate and throws AppException
 * where TryCreate would return false. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// URI操作についてのユーティリティです。
    /// </summary>
    public static class UriUtil
    {
        /// <summary>
        /// URL文字列から URI を生成します。パースに失敗した場合は例外となります。
        /// </summary>
        /// <param name="urlString">URL 文字列</param>
        /// <returns>生成したURI</returns>
        public static Uri Create(string urlString)
        {
            // Uses UriKind.RelativeOrAbsolute through the two-argument TryCreate, so relative
            // strings succeed and host conversion is skipped.
            if (!TryCreate(urlString, out Uri result))
            {
                // The thrown AppException carries an InvalidOperationException and the rejected
                // string under the "url" key.
                throw new jp.co.zenvilia.KzemiApiClient.Exceptions.AppException(
                    new InvalidOperationException("UriUtil.TryCreate failed."),
                    jp.co.zenvilia.KzemiApiClient.Exceptions.AppExceptionType.None,
                    null,
                    "none",
                    null,
                    new Dictionary<string, string>()
                    {
                            {"url", urlString},
                    });
            }

            return result;
        }

        /// <summary>
        /// URL文字列から 指定した形式のURI を生成します。パースに失敗した場合は例外となります。
        /// </summary>
        /// <param name="urlString">URL 文字列</param>
        /// <param name="kind">URI の形式</param>
        /// <returns>生成した URI</returns>
        public static Uri Create(string urlString, UriKind kind)
        {
            // Same as the other Create, but parsed with the given kind; only UriKind.Absolute
            // applies punycode host conversion.
            if (!TryCreate(urlString, kind, out Uri result))
            {
                throw new jp.co.zenvilia.KzemiApiClient.Exceptions.AppException(
                    new InvalidOperationException("UriUtil.TryCreate failed."),
                    jp.co.zenvilia.KzemiApiClient.Exceptions.AppExceptionType.None,
                    null,
                    "none",
                    null,
                    new Dictionary<string, string>()
                    {
                            {"url", urlString},
                    });
            }

            return result;
        }

        /// <summary>
        /// URL文字列から URI を生成します。パースに失敗した場合は false を返却します。
        /// </summary>
        /// <param name="urlString">URL 文字列</param>
        /// <param name="uri">生成した URI</param>
        /// <returns>生成に成功した場合は true</returns>
        public static bool TryCreate(string urlString, out Uri uri)
        {
            // With RelativeOrAbsolute a string such as "path/x" succeeds, and the host is never
            // converted.
            return TryCreate(urlString, UriKind.RelativeOrAbsolute, out uri);
        }

        /// <summary>
        /// URL文字列から 指定した URI を生成します。パースに失敗した場合は false を返却します。
        /// </summary>
        /// <param name="urlString">URL 文字列</param>
        /// <param name="kind">URI の形式</param>
        /// <param name="uri">生成した URI</param>
        /// <returns>生成に成功した場合は true</returns>
        public static bool TryCreate(string urlString, UriKind kind, out Uri uri)
        {
            // 形式が間違っていたり、空文字なら失敗
            if (string.IsNullOrEmpty(urlString) || !Uri.IsWellFormedUriString(urlString, kind))
            {
                // 明示的にnullを設定
                uri = null;

                // The out parameter must be assigned. Null, "", and strings that
                // IsWellFormedUriString rejects (for example, ones with an unescaped space) fail
                // here before any parsing.
                return false;
            }

            // パース処理
            if (Uri.TryCreate((kind == UriKind.Absolute) ? ApplyPunyCodeHost(urlString) : urlString, kind, out uri))
            {
                // For UriKind.Absolute the string actually parsed was the output of
                // ApplyPunyCodeHost, so uri.Host is ASCII even when the input host was Japanese.
                return true;
            }

            // Uri.TryCreate has already set uri to null on failure.
            return false;
        }

        /// <summary>
        /// URL に含まれるホストが日本語の場合に punycode に変換して返却する
        /// </summary>
        /// <param name="urlString">変換するURL</param>
        /// <returns>変換したURL</returns>
        public static string ApplyPunyCodeHost(string urlString)
        {
            // Any exception from UriBuilder or IdnMapping returns the input unchanged, leaving the
            // later Uri.TryCreate to accept or reject it.
            try
            {
                // マッピング設定
                IdnMapping mapping = new IdnMapping();

                // URI構築（Port は 入力 url に従い変換する）
                UriBuilder builder = new UriBuilder(urlString);
                // GetAscii turns each non-ASCII host label into its "xn--" ASCII form; ASCII-only
                // hosts come back unchanged.
                builder.Host = mapping.GetAscii(builder.Host);
                // UriBuilder.ToString writes any set port explicitly. Setting -1 drops a default
                // port, so an https URL is not rewritten with ":443".
                if (builder.Uri.IsDefaultPort)
                {
                    builder.Port = -1;
                }

                return builder.ToString();
            }
            catch (Exception)
            {
                return urlString;
            }
        }

        #region HTTP, HTTPS, File URI 判定

        /// <summary>
        /// URLがHTTPスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定するURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpScheme(string urlString)
        {
            // Strings are parsed as absolute, so a relative or malformed string returns false
            // without checking the scheme.
            return TryCreate(urlString, UriKind.Absolute, out Uri url) && IsHttpScheme(url);
        }

        /// <summary>
        /// URLがHTTPスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定するURL</param>
        /// <param name="uri">解析したURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpScheme(string urlString, out Uri uri)
        {
            // uri is filled whenever parsing succeeds, even if the scheme test then returns false.
            return TryCreate(urlString, UriKind.Absolute, out uri) && IsHttpScheme(uri);
        }

        /// <summary>
        /// URLがHTTPスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="uri">判定するURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpScheme(Uri uri)
        {
            return uri != null && uri.IsAbsoluteUri && string.Equals(uri.Scheme, Uri.UriSchemeHttp);
        }

        /// <summary>
        /// URLがHTTPSスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定するURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpsScheme(string urlString)
        {
            return TryCreate(urlString, UriKind.Absolute, out Uri url) && IsHttpsScheme(url);
        }

        /// <summary>
        /// URLがHTTPSスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定するURL</param>
        /// <param name="uri">解析したURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpsScheme(string urlString, out Uri uri)
        {
            return TryCreate(urlString, UriKind.Absolute, out uri) && IsHttpsScheme(uri);
        }

        /// <summary>
        /// URLがHTTPSスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="uri">判定するURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpsScheme(Uri uri)
        {
            // Only "https" matches; "http" URIs return false.
            return uri != null && uri.IsAbsoluteUri && string.Equals(uri.Scheme, Uri.UriSchemeHttps);
        }

        /// <summary>
        /// URLがHTTP またはHTTPSスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定するURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpOrHttpsScheme(string urlString)
        {
            return TryCreate(urlString, UriKind.Absolute, out Uri url) && IsHttpOrHttpsScheme(url);
        }

        /// <summary>
        /// URLがHTTP またはHTTPSスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定するURL</param>
        /// <param name="uri">解析したURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpOrHttpsScheme(string urlString, out Uri uri)
        {
            return TryCreate(urlString, UriKind.Absolute, out uri) && IsHttpOrHttpsScheme(uri);
        }

        /// <summary>
        /// URLがHTTP またはHTTPSスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="uri">判定するURL</param>
        /// <returns>判定結果</returns>
        public static bool IsHttpOrHttpsScheme(Uri uri)
        {
            // True for exactly "http" or "https"; file and other schemes return false.
            return uri != null && uri.IsAbsoluteUri && (string.Equals(uri.Scheme, Uri.UriSchemeHttp) || string.Equals(uri.Scheme, Uri.UriSchemeHttps));
        }

        /// <summary>
        /// URLがFileスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定するURL</param>
        /// <returns>判定結果</returns>
        public static bool IsFileScheme(string urlString)
        {
            return TryCreate(urlString, UriKind.Absolute, out Uri url) && IsFileScheme(url);
        }

        /// <summary>
        /// URLがFileスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定するURL</param>
        /// <param name="uri">解析したURL</param>
        /// <returns>判定結果</returns>
        public static bool IsFileScheme(string urlString, out Uri uri)
        {
            return TryCreate(urlString, UriKind.Absolute, out uri) && IsFileScheme(uri);
        }

        /// <summary>
        /// URLがFileスキームを含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="uri">判定するURL</param>
        /// <returns>判定結果</returns>
        public static bool IsFileScheme(Uri uri)
        {
            // Paths such as "C:\\dir\\a.txt" parse as absolute file URIs and pass only if
            // IsWellFormedUriString accepted them in TryCreate.
            return uri != null && uri.IsAbsoluteUri && string.Equals(uri.Scheme, Uri.UriSchemeFile);
        }

        /// <summary>
        /// ブラウザで表示可能な URLかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定する URL </param>
        /// <returns>判定結果</returns>
        public static bool IsBrowserOpenable(string urlString)
        {
            return TryCreate(urlString, UriKind.Absolute, out Uri url) && IsBrowserOpenable(url);
        }

        /// <summary>
        /// ブラウザで表示可能な URLかどうかを判定します。
        /// </summary>
        /// <param name="urlString">判定する URL </param>
        /// <param name="uri">解析したURL</param>
        /// <returns>判定結果</returns>
        public static bool IsBrowserOpenable(string urlString, out Uri uri)
        {
            return TryCreate(urlString, UriKind.Absolute, out uri) && IsBrowserOpenable(uri);
        }

        /// <summary>
        /// ブラウザで表示可能な URLかどうかを判定します。
        /// </summary>
        /// <param name="uri">判定する URL </param>
        /// <returns>判定結果</returns>
        public static bool IsBrowserOpenable(Uri uri)
        {
            // Accepts the three schemes tested above: http, https and file.
            return uri != null && uri.IsAbsoluteUri && (string.Equals(uri.Scheme, Uri.UriSchemeHttp) || string.Equals(uri.Scheme, Uri.UriSchemeHttps) || string.Equals(uri.Scheme, Uri.UriSchemeFile));
        }

        #endregion

        #region IO, Query関係

        /// <summary>
        /// URLから、クエリパラメータをディクショナリ形式で取得する。
        /// </summary>
        /// <param name="uri">変換するURL</param>
        /// <returns>クエリパラメータの場合はKey,Valueのディクショナリ</returns>
        public static Dictionary<string, string> ParseQueryParameter(Uri uri)
        {
            // uri.Query keeps its leading '?'; the string overload strips it.
            return ParseQueryParameter(uri.Query);
        }

        /// <summary>
        /// URL文字列から、クエリパラメータをディクショナリ形式で取得する。
        /// </summary>
        /// <param name="url">変換するURL</param>
        /// <returns>クエリパラメータの場合はKey,Valueのディクショナリ</returns>
        public static Dictionary<string, string> ParseQueryParameter(string url)
        {
            // The returned dictionary is always new and never null; null or "" input gives it
            // empty.
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(url))
            {
                return result;
            }

            // もしURLにパス情報がある場合はクエリ情報を取得
            url = url.IndexOf("?", 0) > -1 ? url.Substring(url.IndexOf("?", 0) + 1) : url;

            // 複数パラメータを解析してKeyValuePairList化
            string[] list = url.Split(new string[] { "&amp;", "&" }, StringSplitOptions.RemoveEmptyEntries);

            // Pieces come from the text after the first '?', split on both "&amp;" and "&" with
            // empty pieces removed; "a=1&amp;b=2&c" gives "a=1", "b=2" and "c".
            foreach (string val in list)
            {
                if (string.IsNullOrEmpty(val))
                {
                    continue;
                }

                // The key must be at least one character long. A piece starting with '=', such as
                // "=x", falls through and is stored whole as a key with an empty value. Keys are
                // never unescaped.
                if (val.IndexOf("=", 0) > 0)
                {
                    // Key取得
                    string key = val.Substring(0, val.IndexOf("=", 0));

                    // Value取得
                    string query = val.Substring(val.IndexOf("=", 0) + 1);

                    // Valueが空なら空文字で登録
                    if (string.IsNullOrEmpty(query))
                    {
                        // For duplicate keys the last occurrence wins, here and in the branches
                        // below.
                        if (!result.ContainsKey(key))
                        {
                            result.Add(key, string.Empty);
                            continue;
                        }

                        result[key] = string.Empty;
                        continue;
                    }

                    // Queryのデコードを行う
                    if (!result.ContainsKey(key))
                    {
                        // Everything after the first '=' is the value, so "t=a=b" gives key "t"
                        // and value "a=b". UnescapeDataString decodes %XX sequences but leaves '+'
                        // as a plus sign.
                        result.Add(key, Uri.UnescapeDataString(query));
                        continue;
                    }

                    result[key] = Uri.UnescapeDataString(query);
                    continue;
                }

                // = がなければパラメータ名のみを空の値で追加
                if (!result.ContainsKey(val))
                {
                    // A piece without '=' is a bare flag, stored with an empty value.
                    result.Add(val, string.Empty);
                    continue;
                }

                result[val] = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Dictionary 形式のオブジェクトからクエリ文字列を生成します。
        /// </summary>
        /// <param name="queries">変換元のディクショナリオブジェクト</param>
        /// <returns>生成したクエリ文字列</returns>
        public static string CreateQueryString(IDictionary<string, string> queries)
        {
            // 連結用の配列
            var list = new List<string>();
            // Pairs appear in the dictionary's enumeration order, and no leading '?' is added.
            foreach (var item in queries)
            {
                if (string.IsNullOrEmpty(item.Key))
                {
                    continue;
                }

                if (string.IsNullOrEmpty(item.Value))
                {
                    // A null or empty value writes the bare key, which ParseQueryParameter reads
                    // back as an empty value.
                    list.Add(item.Key);
                    continue;
                }

                // KeyとValue で結合したクエリパラメータを生成
                list.Add(string.Format("{0}={1}", item.Key, Uri.EscapeDataString(item.Value)));
            }

            // Values are escaped but keys are not: {"q": "a b", "flag": ""} gives "q=a%20b&flag".
            return string.Join("&", list);
        }

        #endregion
    }
}
