namespace jp.co.zenvilia.KzemiApiClient.Api.Cdn.Bundles;

using jp.co.zenvilia.KzemiApiClient.Models.Bundles;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System;
using System.Collections.Generic;
using System.Net.Http;

/// <summary>
/// 基本ロードリクエストバンドルです。
/// </summary>
/// <typeparam name="TResponse"></typeparam>
public abstract class CdnLoadRequestBundle<TResponse> : ICdnLoadRequestBundle
{
    /// <summary> 要求コンテンツURI </summary>
    public Uri RequestUri { get; protected set; }

    public HttpMethod RequestMethod { get; protected set; } = HttpMethod.Get;

    /// <summary> 要求コンテンツヘッダ </summary>
    public IDictionary<string, string> RequestHeader { get; protected set; }

    #region 応答
    /// <summary>
    /// 要求に対する応答
    /// </summary>
    protected TResponse Response { get; set; }
    #endregion

    #region IDisposable

    /// <summary>
    /// 管理オブジェクトを解放済みならtrue
    /// </summary>
    public bool IsDisposed { get; private set; }

    #endregion

    /// <summary> IRequestBundle実装 </summary>
    public string RequestId { get; private set; } = StringUtil.CreateGuid();

    /// <summary>
    /// Uriを指定して、ロード要求バンドルを初期化します。
    /// </summary>
    /// <param name="uri"></param>
    public CdnLoadRequestBundle(Uri uri)
    {
        RequestUri = uri;
    }

    /// <summary>
    /// Urlを指定して、ロード要求バンドルを初期化します。
    /// </summary>
    /// <param name="url"></param>
    public CdnLoadRequestBundle(string url)
    {
        // An invalid or relative URL leaves RequestUri null instead of throwing, so the failure
        // only shows when the request is sent.
        var isValid = Uri.TryCreate(url, UriKind.Absolute, out var requestUri);

        if (isValid)
            RequestUri = requestUri;
    }

    /// <summary>
    /// 応答を設定します。
    /// </summary>
    /// <param name="response"></param>
    public abstract void SetResponse(string response);

    /// <summary>
    /// 同一の要求を相手バンドルが表現しているかを判定します。
    /// </summary>
    /// <param name="bundle"></param>
    /// <returns></returns>
    public bool Equals(IRequestBundle bundle)
    {
        // Equality compares only the per-instance GUID, so two bundles for the same URI are never
        // equal.
        return string.Equals(RequestId, bundle.RequestId);
    }

    /// <summary>
    /// このインスタンスによって使用されているアンマネージド リソースを解放し、オプションでマネージド リソースも解放します。
    /// </summary>
    /// <param name="disposing"></param>
    protected void Dispose(bool disposing)
    {
        // This guard makes repeated Dispose calls a no-op after the first one.
        if (!IsDisposed)
        {
            if (disposing)
            {
                // Managed objects are released only on an explicit Dispose; unmanaged cleanup runs
                // in both cases.
                DisposeManagedObject();
            }

            DisposeUnmanagedResource();
            IsDisposed = true;
        }
    }

    /// <summary>
    /// 派生クラスでマネージドオブジェクトを解放するために実装する。
    /// </summary>
    protected virtual void DisposeManagedObject()
    {
        // Clears the response, so Result returns default after disposal.
        Response = default;
    }

    /// <summary>
    /// 派生クラスでアンマネージドオブジェクトを解放するために実装する
    /// </summary>
    protected virtual void DisposeUnmanagedResource()
    {
    }

    /// <summary>
    /// オブジェクトの管理に関連するアプリケーション定義のタスクを実行します。
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
