namespace jp.co.zenvilia.KzemiApiClient.Api.Cdn.Bundles;

using jp.co.zenvilia.KzemiApiClient.Utils;
using System;
using System.Text;

/// <summary>
/// Jsonロードリクエストバンドルです。
/// </summary>
public class JsonLoadRequestBundle<TResponse> : CdnLoadRequestBundle<TResponse>
{
    /// <summary> エンコーディング </summary>
    public Encoding Encoding { get; set; } = Encoding.UTF8;

    /// <summary> null値を出力するか </summary>
    public bool IncludeNullValue { get; set; }

    /// <summary>
    /// Uriを指定して、ロード要求バンドルを初期化します。
    /// </summary>
    /// <param name="uri"></param>
    public JsonLoadRequestBundle(Uri uri) : base(uri)
    {
    }

    /// <summary>
    /// Urlを指定して、ロード要求バンドルを初期化します。
    /// </summary>
    /// <param name="url"></param>
    public JsonLoadRequestBundle(string url) : base(url)
    {
    }


    /// <summary>
    /// 応答応答の読み込みを行います。
    /// </summary>
    /// <param name="response"></param>
    public override void SetResponse(string response)
    {
        // Deserializes directly to TResponse; the Encoding and IncludeNullValue properties are not
        // used here.
        Response = JsonUtil.DeserializeObject<TResponse>(response);
    }

    /// <summary>
    /// 結果
    /// </summary>
    public TResponse Result => Response;
}
