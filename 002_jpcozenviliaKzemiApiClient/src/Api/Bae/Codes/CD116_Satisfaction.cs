/*
 * Satisfaction code ranking goal attainment from 1, beyond the goal, down to 4, goal not reached;
 * values are strings.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

public static class CD116_Satisfaction
{
    /// <summary>目標超達成</summary>
    public const string OVER_ACHIEVED = "1";

    /// <summary>目標達成</summary>
    public const string ACHIEVED = "2";

    /// <summary>ほぼ目標達成</summary>
    public const string ALMOST_ACHIEVED = "3";

    /// <summary>目標未達成</summary>
    public const string UNACHIEVED = "4";
}
