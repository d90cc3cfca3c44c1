namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// ニックネーム取得のリクエストパラメータを保持するクラス
    /// </summary>
    public class NicknameGetRequestParam
    {
    }
}
