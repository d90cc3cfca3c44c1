/*
 * Adds request headers and User-Agent values to an HttpRequestMessage, reporting failure as false
 * instead of throwing.
 */
using jp.co.zenvilia.KzemiApiClient.Debugs;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace jp.co.zenvilia.KzemiApiClient.Http
{
    /// <summary>
    /// HttpRequestMessageの拡張メソッドを提供します。
    /// </summary>
    public static class HttpRequestMessageExtension
    {
        private static KzemiDebugger Debugger = KzemiDebugger.Get(typeof(HttpRequestMessageExtension));

        /// <summary>
        /// HttpRequestMessageにリクエストヘッダーを追加します。<br/>
        /// すでに同一キーが存在する場合は、上書きせずに破棄されます。
        /// </summary>
        public static bool TrySetRequestHeaders(this HttpRequestMessage request, IDictionary<string, string> headers = null)
        {
            // A null headers argument makes the foreach throw, and the catch turns that into
            // false; headers added before a failing entry stay on the request.
            try
            {
                foreach (var entry in headers)
                {
                    // An existing header key wins, so a value already on the request is never
                    // replaced by the dictionary.
                    if (!request.Headers.Contains(entry.Key))
                    {
                        request.Headers.Add(entry.Key, entry.Value);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// HttpRequestMessageのUAを追加します。
        /// </summary>
        public static bool TrySetAdditionalUserAgent(this HttpRequestMessage request, params string[] userAgents)
        {
            try
            {
                foreach (var userAgent in userAgents)
                {
                    // Values are added in order and the loop stops at the first one TryParseAdd
                    // rejects, leaving earlier ones attached.
                    if (!request.Headers.UserAgent.TryParseAdd(userAgent))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
