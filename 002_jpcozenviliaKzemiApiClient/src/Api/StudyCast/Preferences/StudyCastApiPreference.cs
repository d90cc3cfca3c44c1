using jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Definitions;

namespace jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Preferences
{
    /// <summary>
    /// StudyCast 連携 API設定
    /// </summary>
    public class StudyCastApiPreference
    {
        /// <summary>
        /// エンドポイント
        /// </summary>
        public string? EndPointUrl { get; set; }

        /// <summary>
        /// Bearer認証 の APIキー
        /// </summary>
        public string? ApiKey { get; set; }
    }
}
