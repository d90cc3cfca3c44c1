/*
 * Processing result code: Success is the string 1 and Failure is 2.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

public static class CD003_ProcessResult
{
    public const string Success = "1";
    public const string Failure = "2";
}
