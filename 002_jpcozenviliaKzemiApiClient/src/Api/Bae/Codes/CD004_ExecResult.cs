/*
 * Execution result code: NORMAL is the string 1 and ERROR is 2.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

public static class CD004_ExecResult
{
    public const string NORMAL = "1";
    public const string ERROR = "2";
}
