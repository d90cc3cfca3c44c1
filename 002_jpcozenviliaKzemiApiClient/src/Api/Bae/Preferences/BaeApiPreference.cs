/*
 * Holds the caller settings for the JSON-RPC client: protocol version ("2.0" by default), API
 * version ("1.0" by default), caller ID, endpoint URL and a response validator, which is a public
 * field preset to BaeApiResponseValidatorImpl. EnsurePreferenceSetValidity checks the four strings
 * in a fixed order and throws on the first one that is null or empty.
 */
using System;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Validation;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Preferences
{
    /// <summary>
    /// 呼び出し元定義情報
    /// </summary>
    public class BaeApiPreference
    {
        /// <summary>
        /// JsonRPCバージョン
        /// </summary>
        public string JsonRPCVersion { get; set; } = "2.0";

        /// <summary>
        /// APIバージョン
        /// </summary>
        public string ApiVersion { get; set; } = "1.0";

        /// <summary>
        /// 呼び出し元アプリケーションID
        /// </summary>
        public string CallerId { get; set; }

        /// <summary>
        /// エンドポイントURL
        /// </summary>
        public string EndpointUrl { get; set; }

        /// <summary>
        /// レスポンスバリデーター
        /// </summary>
        public IBaeApiResponseValidationDelegate ResponseValidator = new BaeApiResponseValidatorImpl();

        /// <summary>
        /// 本オブジェクトのプロパティが正しく設定されているか検証する
        /// 不正な場合は例外を投げる
        /// </summary>
        public void EnsurePreferenceSetValidity()
        {
            // Because the checks run in order, if both CallerId and EndpointUrl are empty, only
            // the CallerId message is thrown.
            if (string.IsNullOrEmpty(JsonRPCVersion))
            {
                // An empty string also raises NullReferenceException, not ArgumentException.
                throw new NullReferenceException("JsonRPCVersionが設定されていません。");
            }

            if (string.IsNullOrEmpty(ApiVersion))
            {
                throw new NullReferenceException("ApiVersionが設定されていません。");
            }

            if (string.IsNullOrEmpty(CallerId))
            {
                throw new NullReferenceException("CallerIdが設定されていません。");
            }

            if (string.IsNullOrEmpty(EndpointUrl))
            {
                throw new NullReferenceException("EndpointUrlが設定されていません。");
            }
        }
    }
}
