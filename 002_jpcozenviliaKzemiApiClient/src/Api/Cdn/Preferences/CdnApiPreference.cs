namespace jp.co.zenvilia.KzemiApiClient.Api.Cdn.Preferences;

/// <summary>
/// CdnApiのプリファレンス
/// </summary>
public class CdnApiPreference
{
    /// <summary>
    /// ベースURL
    /// </summary>
    public string BaseUrl { get; set; }

    /// <summary>
    /// AddUA
    /// </summary>
    /// <remarks>定数として管理する</remarks>
    public string AdditionalUserAgent { get; set; } = "sakusuta";
}
