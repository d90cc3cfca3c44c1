namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// がんばったねポイント取得のリクエストパラメータを保持するクラス
    /// </summary>
    public class EffortPointGetRequestParam
    {
    }
}
