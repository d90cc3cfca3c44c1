namespace jp.co.zenvilia.JukenKisoApp
{
    /// <summary>
    /// アプリ共通の定数
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// エラー発生後の操作
        /// </summary>
        public static class AppErrorOperations
        {
            /// <summary>
            /// リトライ
            /// </summary>
            public const string Retry = NextOperationType.Retry;
        }

        /// <summary>
        /// 操作ログのアクション
        /// </summary>
        public static class LogDataSet
        {
            /// <summary>
            /// コンテンツ内のボタン操作
            /// </summary>
            public const string JukenKisoAppContentsSet = "BTDW";
        }

        /// <summary>
        /// 操作ログの対象
        /// </summary>
        public static class LogDataSetOperation
        {
            /// <summary>
            /// 採点
            /// </summary>
            public const string Submit = "submit";

            /// <summary>
            /// StudyCast連携解除
            /// </summary>
            public const string DisConnect = "disconnect";
        }
    }
}
