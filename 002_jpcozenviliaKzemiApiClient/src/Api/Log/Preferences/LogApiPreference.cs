/*
 * Holds settings shared by the log and performance clients: caller id, base URLs, JSON-RPC and API
 * versions, and the response validator. EnsurePreferenceSetValidity checks four of the strings and
 * throws NullReferenceException naming the first null or empty one. JsonRPCVersion and ApiVersion
 * have defaults, so with defaults kept, CallerId and BaseUrl must be set for it to pass.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Log.Validation;
using System;

namespace jp.co.zenvilia.KzemiApiClient.Api.Log.Preferences;

/// <summary>
/// ログAPIクライアント・パフォーマンス計測クライアント共通
/// </summary>
public class LogApiPreference
{
    /// <summary> コーラーID </summary>
    public string CallerId { get; set; }

    // ベースURL
    public string BaseUrl { get; set; }

    /// <summary>
    /// プリファレンスセットの整合性を担保します。
    /// </summary>
    public void EnsurePreferenceSetValidity()
    {
        // Checks run in this order, so when both are missing, CallerId is reported rather than
        // BaseUrl.
        if (string.IsNullOrEmpty(JsonRPCVersion))
            throw new NullReferenceException($"{nameof(JsonRPCVersion)}が設定されていません。");

        if (string.IsNullOrEmpty(ApiVersion))
            throw new NullReferenceException($"{nameof(ApiVersion)}が設定されていません。");

        if (string.IsNullOrEmpty(CallerId))
            throw new NullReferenceException($"{nameof(CallerId)}が設定されていません。");

        if (string.IsNullOrEmpty(BaseUrl))
            throw new NullReferenceException($"{nameof(BaseUrl)}が設定されていません。");
    }

    #region デバッグログ記録

    /// <summary> JsonRPCバージョン </summary>
    public string JsonRPCVersion { get; set; } = "2.0";

    /// <summary> APIバージョン </summary>
    public string ApiVersion { get; set; } = "1.0";

    /// <summary> デバッグログ APIのベースURL </summary>
    public string DebugLogBaseUrl { get; set; } = @"https://bae-ut-staging.example";

    /// <summary>
    ///  レスポンスバリデータ
    /// </summary>
    public ILogApiResponseValidationDelegate ResponseValidator = new LogApiResponseValidatorImpl();

    #endregion
}
