namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// デバイストークン削除のリクエストパラメータを保持するクラス（登録と同じ項目）
    /// </summary>
    public class GeneralDeviceTokenDeleteRequestParams : GeneralDeviceTokenCreateRequestParams
    {
    }
}
