/*
 * Checks that a SchoolYearCode built from a code string reports the expected SchoolType and that
 * its four Is flags agree with that type.
 */
using jp.co.zenvilia.KzemiApiClient.Structs;
using Xunit;

namespace jp.co.zenvilia.Tests.Library;

public class SchoolYearCodeTests
{
    [Theory]
    [InlineData("S6", SchoolType.PrimarySchool)]
    [InlineData("C1", SchoolType.JuniorHighSchool)]
    [InlineData("K1", SchoolType.HighSchool)]
    [InlineData("K4", SchoolType.Graduated)]
    [InlineData("X1", SchoolType.Unknown)]
    public void SchoolFlags_FollowTheSchoolType(string code, SchoolType expected)
    {
        var schoolYear = new SchoolYearCode(code);

        Assert.Equal(expected, schoolYear.SchoolType);
        // The tuple comparison checks all four flags at once: for X1 (Unknown) every flag must be
        // false, and otherwise only the flag matching the type is true.
        Assert.Equal(
            (expected == SchoolType.PrimarySchool, expected == SchoolType.JuniorHighSchool, expected == SchoolType.HighSchool, expected == SchoolType.Graduated),
            (schoolYear.IsPrimarySchool, schoolYear.IsJuniorHighSchool, schoolYear.IsHighSchool, schoolYear.IsGraduated));
    }
}
