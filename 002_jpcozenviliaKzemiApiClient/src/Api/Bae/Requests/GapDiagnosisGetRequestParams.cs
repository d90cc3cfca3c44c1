namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// ギャップ診断項目取得のリクエストパラメータを保持するクラス
    /// </summary>
    public class GapDiagnosisGetRequestParams
    {
    }
}
