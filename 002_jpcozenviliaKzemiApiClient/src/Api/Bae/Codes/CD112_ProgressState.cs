/*
 * Progress state code for setup steps, stored as the strings 0 through 5 in the order the steps
 * are listed, from no step done to all done.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes;

/// <summary>
/// Values are strings, so compare them by equality, not numerically.
/// </summary>
public static class CD112_ProgressState
{
    /// <summary>完了無し</summary>
    public const string NONE = "0";

    /// <summary>ニックネーム入力完了</summary>
    public const string NICKNAME_FIN = "1";

    /// <summary>アドバイスルーム（面談）受講済み</summary>
    public const string ADVICE_ROOM_FIN = "2";

    /// <summary>定期テストカルテ作成済み</summary>
    public const string TEIKI_TEST_FIN = "3";

    /// <summary>学習設定完了</summary>
    public const string LEARNING_SETTING_FIN = "4";

    /// <summary>全て完了</summary>
    public const string ALL_FIN = "5";
}
