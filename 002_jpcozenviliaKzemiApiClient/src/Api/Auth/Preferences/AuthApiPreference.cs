/*
 * Holds the base URL, timeout and application ID for the auth API along with the validator used to
 * check its responses, and checks that the required values are set.
 */
using System;
using jp.co.zenvilia.KzemiApiClient.Api.Auth.Validation;

namespace jp.co.zenvilia.KzemiApiClient.Api.Auth.Preferences;

/// <summary>
/// 認証API設定
/// </summary>
public class AuthApiPreference
{
    /// <summary>BaseURL</summary>
    public string BaseUrl { get; set; }

    /// <summary>タイムアウト時間[ms]</summary>
    public double Timeout { get; set; } = 30_000;

    /// <summary>アプリケーションID</summary>
    public string AppId { get; set; }

    /// <summary>AuthAPI設定のValidator</summary>
    public AuthApiResponseValidator ResponseValidatorDelegate { get; set; } = new();

    /// <summary>
    /// 認証API設定の値のバリデーションを行う
    /// </summary>
    public void EnsurePreferenceSetValidity()
    {
        // An empty string fails the same way as null, and both raise NullReferenceException with a
        // message naming the missing setting.
        if (string.IsNullOrEmpty(BaseUrl)) throw new NullReferenceException("BaseUrlが設定されていません。");
        if (string.IsNullOrEmpty(AppId)) throw new NullReferenceException("AppIdが設定されていません。");

        // The validator has a default instance, so this only fails when a caller sets it to null.
        if (ResponseValidatorDelegate == null)
            throw new NullReferenceException("ResponseValidatorDelegateが設定されていません。");
    }
}
