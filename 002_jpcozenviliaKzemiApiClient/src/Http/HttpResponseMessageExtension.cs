/*
 * Reads values and bodies from an HttpResponseMessage: header dates with DateTimeOffset.MinValue
 * as the missing value, and the body as text, as deserialized JSON or as an in-memory stream. The
 * text and JSON readers load the whole body into a byte array and map any failure to a fallback
 * value rather than an exception. The stream reader lets exceptions through.
 */
using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Http
{
    /// <summary>
    /// HttpResponseMessageの拡張メソッドを提供します。
    /// </summary>
    public static class HttpResponseMessageExtension
    {
        private static KzemiDebugger Debugger = KzemiDebugger.Get(typeof(HttpResponseMessageExtension));

        /// <summary>
        /// ResponseMessageのヘッダーから日付値を取得します。<br/>
        /// 取得できない場合はDateTimeOffset型の最小値が返却されます。
        /// </summary>
        public static DateTimeOffset GetHeaderDate(this HttpResponseMessage response)
        {
            // A null response, null headers or an absent Date header all give MinValue, so callers
            // compare against MinValue to detect that no date was sent.
            return response?.Headers?.Date ?? DateTimeOffset.MinValue;
        }

        /// <summary>
        /// ResponseMessageのヘッダーから日付値を取得します。<br/>
        /// 取得できない場合はDateTimeOffset型の最小値が返却されます。
        /// </summary>
        public static DateTimeOffset GetContentLastModifiedDate(this HttpResponseMessage response)
        {
            // Last-Modified lives on the content headers, not the response headers.
            return response?.Content?.Headers?.LastModified ?? DateTimeOffset.MinValue;
        }

        /// <summary>
        /// ResponseMessageから文字列コンテンツを取り出します。
        /// </summary>
        public static async Task<string> GetContentStringAsync(this HttpResponseMessage response, bool removeBom = true)
        {
            return await GetContentStringAsync(response, Encoding.UTF8, removeBom);
        }

        /// <summary>
        /// ResponseMessageから文字列コンテンツを取り出します。
        /// </summary>
        public static async Task<string> GetContentStringAsync(this HttpResponseMessage response, Encoding encoding, bool removeBom = true)
        {
            try
            {
                var ret = StringUtil.ToString(await response.Content.ReadAsByteArrayAsync(), encoding);
                // The BOM is stripped only when encoding compares equal to Encoding.UTF8 and
                // removeBom is true; text read with other encodings is kept as decoded.
                if (encoding.Equals(Encoding.UTF8) && removeBom)
                {
                    ret = StringUtil.RemoveBomMark(ret);
                }
                return ret;
            }
            catch (Exception)
            {
                // A null response or content, or a read failure, returns an empty string, which
                // callers cannot tell apart from an empty body.
                return string.Empty;
            }
        }

        /// <summary>
        /// ResponseMessageのコンテンツを指定した型でデシリアライズします。
        /// </summary>
        public static async Task<T> GetContentJsonAsync<T>(this HttpResponseMessage response, bool inclueNullValue = true)
        {
            return await GetContentJsonAsync<T>(response, Encoding.UTF8, inclueNullValue);
        }

        /// <summary>
        /// ResponseMessageのコンテンツを指定した型でデシリアライズします。
        /// </summary>
        public static async Task<T> GetContentJsonAsync<T>(this HttpResponseMessage response, Encoding encoding, bool inclueNullValue = true)
        {
            try
            {
                return await JsonUtil.DeserializeObjectAsync<T>(
                    await response.Content.ReadAsByteArrayAsync(),
                    encoding,
                    inclueNullValue);
            }
            catch (Exception)
            {
                // Any failure yields default(T): null for reference types, zero for numeric types.
                return default;
            }
        }

        /// <summary>
        /// ResponseMessageのコンテンツをストリームとして取得します。
        /// </summary>
        public static async Task<MemoryStream> GetContentStreamAsync(this HttpResponseMessage response)
        {
            // The stream wraps the whole body and starts at position 0.
            return new MemoryStream(await response.Content.ReadAsByteArrayAsync());
        }
    }
}
