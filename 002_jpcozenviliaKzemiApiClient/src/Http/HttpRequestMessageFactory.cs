/*
 * Builds HttpRequestMessage objects for GET, form POST, JSON POST and arbitrary string bodies.
 * Every builder funnels into one of the two CreateSendRequest overloads, one taking a string and
 * one a Uri. These apply extra headers, an optional User-Agent and Cache-Control before the
 * caller's body is attached as Content. Header and User-Agent problems are swallowed by the
 * extension methods, so a message is still returned with whatever could be set. The two
 * CreateSendRequest overloads do not write the same Cache-Control value, so the string and Uri
 * paths of any builder can differ in that header.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace jp.co.zenvilia.KzemiApiClient.Http
{
    /// <summary>
    /// HttpRequestMessageのファクトリーとして機能します。
    /// </summary>
    public static class HttpRequestMessageFactory
    {
        /// <summary>
        /// GET用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreateGetRequest(string url, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            // Delegates to the string overload of CreateSendRequest, so with noCache left true the
            // request carries no-cache, no-store and max-age=5.
            return CreateSendRequest(HttpMethod.Get, url, headers, userAgent, noCache);
        }

        /// <summary>
        /// GET用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreateGetRequest(Uri uri, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            // Delegates to the Uri overload of CreateSendRequest, whose noCache branch sets only
            // no-cache.
            return CreateSendRequest(HttpMethod.Get, uri, headers, userAgent, noCache);
        }

        /// <summary>
        /// 汎用用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreateSendRequest(HttpMethod method, string url, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            // The string constructor of HttpRequestMessage also accepts a relative URL, which then
            // needs the sending client to have a BaseAddress.
            HttpRequestMessage ret = new HttpRequestMessage(method, url);
            if (headers != null)
            {
                // The bool result is discarded, so a header that fails to add, or any entry after
                // it, is simply absent from the message.
                ret.TrySetRequestHeaders(headers);
            }
            if (!string.IsNullOrEmpty(userAgent))
            {
                // The User-Agent string goes through TryParseAdd as one value; if it cannot be
                // parsed it is left off without any signal.
                ret.TrySetAdditionalUserAgent(userAgent);
            }
            if (noCache)
            {
                // Sends Cache-Control: no-cache, no-store, max-age=5, replacing any Cache-Control
                // already added through headers.
                ret.Headers.CacheControl = new CacheControlHeaderValue()
                {
                    NoCache = true,
                    NoStore = true,
                    MaxAge = TimeSpan.FromSeconds(5)
                };
            }
            return ret;
        }

        /// <summary>
        /// 汎用用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreateSendRequest(HttpMethod method, Uri uri, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            HttpRequestMessage ret = new HttpRequestMessage(method, uri);
            if (headers != null)
            {
                ret.TrySetRequestHeaders(headers);
            }
            if (!string.IsNullOrEmpty(userAgent))
            {
                ret.TrySetAdditionalUserAgent(userAgent);
            }
            if (noCache)
            {
                // Here only no-cache is sent, without no-store or max-age.
                ret.Headers.CacheControl = new CacheControlHeaderValue()
                {
                    NoCache = true
                };
            }
            return ret;
        }

        /// <summary>
        /// 汎用用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreatePostFormRequest(string url, IDictionary<string, string> formData, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            // Same as CreateSendFormRequest with POST; the form is URL-encoded into the body.
            return CreateSendFormRequest(HttpMethod.Post, url, formData, headers, userAgent, noCache);
        }

        /// <summary>
        /// 汎用用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreatePostFormRequest(Uri uri, IDictionary<string, string> formData, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            // Uri counterpart, so the request carries only no-cache when noCache is true.
            return CreateSendFormRequest(HttpMethod.Post, uri, formData, headers, userAgent, noCache);
        }

        /// <summary>
        /// 汎用用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreateSendFormRequest(HttpMethod method, string url, IDictionary<string, string> formData, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            HttpRequestMessage ret = CreateSendRequest(method, url, headers, userAgent, noCache);
            // FormUrlEncodedContent sets Content-Type to application/x-www-form-urlencoded and
            // encodes the pairs, so {"a":"1","b":"x y"} becomes a=1&b=x+y; a null formData throws
            // ArgumentNullException after the message has already been created.
            ret.Content = new FormUrlEncodedContent(formData);
            return ret;
        }

        /// <summary>
        /// 汎用用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreateSendFormRequest(HttpMethod method, Uri uri, IDictionary<string, string> formData, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            HttpRequestMessage ret = CreateSendRequest(method, uri, headers, userAgent, noCache);
            // Same body handling as the string overload; only the Cache-Control set by
            // CreateSendRequest differs.
            ret.Content = new FormUrlEncodedContent(formData);
            return ret;
        }

        /// <summary>
        /// POST用(JSON)のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreatePostJsonRequest(string url, string jsonBody, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            // With Encoding.UTF8 the Content-Type becomes application/json; charset=utf-8.
            return CreateSendStringRequest(HttpMethod.Post, url, jsonBody, Encoding.UTF8, "application/json", headers, userAgent, noCache);
        }

        /// <summary>
        /// POST用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreatePostJsonRequest(Uri uri, string jsonBody, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            return CreateSendStringRequest(HttpMethod.Post, uri, jsonBody, Encoding.UTF8, "application/json", headers, userAgent, noCache);
        }

        /// <summary>
        /// POST用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreatePostJsonRequest(string url, string jsonBody, Encoding jsonEncoding, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            // The caller's encoding both converts jsonBody to bytes and names the charset in
            // Content-Type.
            return CreateSendStringRequest(HttpMethod.Post, url, jsonBody, jsonEncoding, "application/json", headers, userAgent, noCache);
        }

        /// <summary>
        /// POST用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreatePostJsonRequest(Uri uri, string jsonBody, Encoding jsonEncoding, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            return CreateSendStringRequest(HttpMethod.Post, uri, jsonBody, jsonEncoding, "application/json", headers, userAgent, noCache);
        }

        /// <summary>
        /// 汎用用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreateSendStringRequest(HttpMethod method, string url, string body, Encoding textEncoding, string mimeType, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            HttpRequestMessage ret = CreateSendRequest(method, url, headers, userAgent, noCache);
            // StringContent encodes body with textEncoding and sets Content-Type from mimeType
            // plus that charset; a null body throws ArgumentNullException.
            ret.Content = new StringContent(body, textEncoding, mimeType);
            return ret;
        }

        /// <summary>
        /// 汎用用のHttpRequestMessageを生成します。<br/>
        /// キャッシュを考慮した生成も補助として備えています。
        /// </summary>
        public static HttpRequestMessage CreateSendStringRequest(HttpMethod method, Uri uri, string body, Encoding textEncoding, string mimeType, IDictionary<string, string> headers = null, string userAgent = null, bool noCache = true)
        {
            HttpRequestMessage ret = CreateSendRequest(method, uri, headers, userAgent, noCache);
            // Mirrors the string overload, but built on the Uri path of CreateSendRequest.
            ret.Content = new StringContent(body, textEncoding, mimeType);
            return ret;
        }
    }
}
