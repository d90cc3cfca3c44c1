namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Preferences
{

    /// <summary>
    /// 受験生応援ＡＰＩ（AWS版）接続確認
    /// </summary>
    public class AwsApiPreference
    {
        /// <summary>
        /// 受験生応援ＡＰＩ（AWS版）のBaseUrl
        /// </summary>
        public string? BaseUrl {get; set;}

        /// <summary>
        /// AES暗号化のキー
        /// </summary>
        public string? AesEncryptionKey { get; set; }

        /// <summary>
        /// AES暗号化のベクター
        /// </summary>
        public string? AesEncryptionInitializeVector { get; set; }
    }


}
