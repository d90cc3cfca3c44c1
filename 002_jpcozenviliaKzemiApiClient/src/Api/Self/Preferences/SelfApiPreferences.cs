/*
 * Holds one settable base URL; it starts null and is not validated.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Self.Preferences;

public class SelfApiPreferences
{
    public string BaseUrl { get; set; }
}
