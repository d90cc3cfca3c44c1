namespace jp.co.zenvilia.JukenKisoApp.Definitions
{
    /// <summary>
    /// アプリのエラーコード定義
    /// </summary>
    public static class AppError
    {
        /// <summary>
        /// 学習法設定に該当データなし
        /// </summary>
        public const string AE01_0901_0001 = "AE01-0901-0001";

        /// <summary>
        /// 操作ログ読込：ストレージ容量不足
        /// </summary>
        public const string AE02_1002_0001 = "AE02-1002-0001";

        /// <summary>
        /// 操作ログ読込：メモリ不足
        /// </summary>
        public const string AE02_1002_0002 = "AE02-1002-0002";

        /// <summary>
        /// 操作ログ保存：ストレージ容量不足
        /// </summary>
        public const string AE02_1002_0003 = "AE02-1002-0003";

        /// <summary>
        /// 操作ログ保存：メモリ不足
        /// </summary>
        public const string AE02_1002_0004 = "AE02-1002-0004";

        /// <summary>
        /// 操作ログ読込・保存：不明なエラー
        /// </summary>
        public const string AE02_1002_2100 = "AE02-1002-2100";
    }
}
