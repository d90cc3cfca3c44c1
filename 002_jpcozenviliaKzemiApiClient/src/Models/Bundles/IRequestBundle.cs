namespace jp.co.zenvilia.KzemiApiClient.Models.Bundles;

using System;

/// <summary>
/// 一括送信する要求1件を表現するバンドルです。
/// </summary>
public interface IRequestBundle : IDisposable
{
    /// <summary> 要求ID </summary>
    string RequestId { get; }

    /// <summary>
    /// 管理オブジェクトを解放済みならtrue
    /// </summary>
    bool IsDisposed { get; }

    /// <summary>
    /// 同一の要求を相手バンドルが表現しているかを判定します。
    /// </summary>
    /// <param name="bundle"></param>
    /// <returns></returns>
    bool Equals(IRequestBundle bundle);
}
