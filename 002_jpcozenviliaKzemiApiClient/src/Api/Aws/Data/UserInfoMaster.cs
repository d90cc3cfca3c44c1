/*
 * Holds the user's master profile from JSON: a nested university record, course and bunri codes,
 * and a nested study-cast record. The nested objects stay null when their keys are absent.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;

public class UserInfoMaster
{
    [JsonPropertyName("univInfo")]
    public UserInfoMasterUnivInfo UnivInfo { get; set; }

    /// <summary>
    /// The C# name differs from the JSON key "univCourseCd".
    /// </summary>
    [JsonPropertyName("univCourseCd")]
    public string CourseCd { get; set; }

    [JsonPropertyName("bunriCd")]
    public string BunriCd { get; set; }

    [JsonPropertyName("studyCastInfo")]
    public UserInfoMasterStudyCastInfo StudyCastInfo { get; set; }
}

public class UserInfoMasterUnivInfo
{
    [JsonPropertyName("univVer")]
    public string UnivVer { get; set; }

    [JsonPropertyName("univCd")]
    public string UnivCd { get; set; }

    [JsonPropertyName("univShortName")]
    public string UnivShortName { get; set; }

    [JsonPropertyName("gakubuCd")]
    public string GakubuCd { get; set; }

    [JsonPropertyName("gakubuShortName")]
    public string GakubuShortName { get; set; }
}

public class UserInfoMasterStudyCastInfo
{
    /// <summary>
    /// The initializer makes a missing key deserialize to an empty string rather than null.
    /// </summary>
    [JsonPropertyName("userKey")]
    public string UserKey { get; set; } = string.Empty;
}
