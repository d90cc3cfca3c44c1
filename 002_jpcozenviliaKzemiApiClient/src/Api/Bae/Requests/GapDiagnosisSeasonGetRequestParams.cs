namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// ギャップ診断時期取得のリクエストパラメータを保持するクラス
    /// </summary>
    public class GapDiagnosisSeasonGetRequestParams
    {
    }
}
