/*
 * Checks how the auth response validator turns result codes into AppExceptions. Login failure
 * codes become errors of type Auth with the mapped error code, and a success code passes without
 * throwing. Update failures carry the next operation the caller should take.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Auth.Responses;
using jp.co.zenvilia.KzemiApiClient.Api.Auth.Validation;
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using Xunit;

namespace jp.co.zenvilia.Tests.Library;

public class AuthApiResponseValidatorTests
{
    private readonly AuthApiResponseValidator validator = new();

    [Theory]
    [InlineData("AUTH0001", "CE02-0001-0001")]
    [InlineData("AUTH0002", "CE02-0001-0002")]
    [InlineData("AUTH1100", "CE02-0001-1100")]
    public void Login_FailureCodes_BecomeAuthErrors(string resultCode, string errorCode)
    {
        var ex = Assert.Throws<AppException>(() => validator.EnsureAuthApiResponseValidity(new AuthApiResponse { ResultCode = resultCode }));

        Assert.Equal((AppExceptionType.Auth, errorCode), (ex.Type, ex.ErrorCode));
    }

    [Fact]
    public void Login_SuccessCode_Passes()
    {
        // The test passes as long as nothing is thrown, so no assertion is needed.
        validator.EnsureAuthApiResponseValidity(new AuthApiResponse { ResultCode = "AUTH0000" });
    }

    [Theory]
    [InlineData("UPDATE0001", "update_session")]
    [InlineData("UPDATE0003", "login")]
    [InlineData("UPDATE1011", "none")]
    public void Update_FailureCodes_NameTheNextOperation(string resultCode, string nextOperation)
    {
        var ex = Assert.Throws<AppException>(() => validator.EnsureUpdateApiResponseValidity(new UpdateApiResponse { ResultCode = resultCode }));

        // For update failures only NextOperation is checked, not the error code.
        Assert.Equal(nextOperation, ex.NextOperation);
    }
}
