namespace jp.co.zenvilia.KzemiApiClient.Api.Cdn.Bundles;

using jp.co.zenvilia.KzemiApiClient.Models.Bundles;
using System;
using System.Collections.Generic;
using System.Net.Http;

/// <summary>
/// CDNからコンテンツを取得するロードリクエストバンドルです。
/// </summary>
public interface ICdnLoadRequestBundle : IRequestBundle
{
    /// <summary> 要求コンテンツURI </summary>
    Uri RequestUri { get; }

    /// <summary> 要求メソッド </summary>
    HttpMethod RequestMethod { get; }

    /// <summary> 要求コンテンツヘッダ </summary>
    IDictionary<string, string> RequestHeader { get; }

    /// <summary>
    /// 応答を設定します。
    /// </summary>
    /// <param name="response"></param>
    void SetResponse(string response);
}
