namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 登録ID削除のリクエストパラメータを保持するクラス（登録と同じ項目）
    /// </summary>
    public class GeneralRegistrationIdDeleteRequestParams : GeneralRegistrationIdCreateRequestParams
    {
    }
}
