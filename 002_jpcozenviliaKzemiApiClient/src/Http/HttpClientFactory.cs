/*
 * Hands out HttpClient instances cached in a static dictionary keyed by the host of the given
 * address, and builds a cookie-aware handler that callers can pass in when creating one. Both
 * public GetHttpClient overloads check their input, reduce it to the host name and share one
 * locked lookup. Every caller for the same host gets the same instance until a forced overwrite
 * replaces it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace jp.co.zenvilia.KzemiApiClient.Http
{
    /// <summary>
    /// [非推奨]
    /// </summary>
    public static class HttpClientFactory
    {
        /// <summary>
        /// One HttpClient is cached per host, shared by all ports and schemes on that host. Access
        /// to the Dictionary is serialised by locking on the Dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, HttpClient> httpClientMap = new Dictionary<string, HttpClient>();

        /// <summary>
        /// [非推奨]
        /// </summary>
        public static HttpClient GetHttpClient(Uri uri, bool forceOverwrite = false, HttpMessageHandler handler = null)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            if (!uri.IsAbsoluteUri) throw new ArgumentException("This uri is NOT absolute. uri=" + uri.ToString(), nameof(uri));
            return GetHttpClientInternal(uri.Host, forceOverwrite, handler);
        }

        /// <summary>
        /// [非推奨]
        /// </summary>
        public static HttpClient GetHttpClient(string url, bool forceOverwrite = false, HttpMessageHandler handler = null)
        {
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException(nameof(url));
            // TryCreate with UriKind.Absolute rejects relative or malformed strings, so "/api/x"
            // ends in ArgumentException, while null or "" has already ended in
            // ArgumentNullException.
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) throw new ArgumentException("This url is NOT absolute. url=" + url, nameof(url));
            return GetHttpClientInternal(uri.Host, forceOverwrite, handler);
        }

        /// <summary>
        /// [非推奨]
        /// </summary>
        private static HttpClient GetHttpClientInternal(string key, bool forceOverwrite = false, HttpMessageHandler handler = null)
        {
            HttpClient httpClient;
            lock (httpClientMap)
            {
                if (forceOverwrite)
                {
                    // Forcing an overwrite disposes the cached client first, so any caller still
                    // holding the earlier instance is left with a disposed one.
                    if (httpClientMap.TryGetValue(key, out httpClient))
                    {
                        httpClient.Dispose();
                        httpClientMap.Remove(key);
                    }
                    httpClient = handler != null ? new HttpClient(handler) : new HttpClient();
                    httpClientMap.Add(key, httpClient);
                }
                else if (!httpClientMap.TryGetValue(key, out httpClient))
                {
                    // Reached only when the host has no client yet; on later calls without
                    // forceOverwrite a supplied handler is ignored and the cached client is
                    // returned.
                    httpClient = handler != null ? new HttpClient(handler) : new HttpClient();
                    httpClientMap.Add(key, httpClient);
                }
                return httpClient;
            }
        }
    }

    /// <summary>
    /// [非推奨]
    /// </summary>
    public class HttpMessageHandlerFactory
    {
        /// <summary>
        /// [非推奨]
        /// </summary>
        public static HttpMessageHandler CreateHandlerForCookie(CookieContainer cookieContainer)
        {
            // The handler sends and stores cookies through the caller's container, so cookies set
            // by responses end up in the container the caller still holds.
            return new HttpClientHandler()
            {
                UseCookies = true,
                CookieContainer = cookieContainer
            };
        }
    }
}
