namespace jp.co.zenvilia.JukenKisoApp.Definitions
{
    /// <summary>
    /// エラー発生後の次の操作（AppException.NextOperation の値）
    /// </summary>
    public static class NextOperationType
    {
        /// <summary>
        /// 認証セッションを更新して再実行
        /// </summary>
        public const string UpdateSession = "update_session";

        /// <summary>
        /// 再ログイン
        /// </summary>
        public const string Login = "login";

        /// <summary>
        /// リトライ
        /// </summary>
        public const string Retry = "retry";

        /// <summary>
        /// 再起動（スプラッシュ画面へ戻る）
        /// </summary>
        public const string Reboot = "reboot";

        /// <summary>
        /// アプリの更新
        /// </summary>
        public const string UpdateApp = "update_app";
    }
}
