/*
 * Existence code values, sent and compared as the strings 0 and 1.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

public static class CD002_Existence
{
    public const string NOT_EXIST = "0";
    public const string EXIST = "1";
}
