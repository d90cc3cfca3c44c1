namespace jp.co.zenvilia.KzemiApiClient.Exceptions
{
    /// <summary>
    /// 例外タイプ（発生元と表示方法の区分）
    /// </summary>
    /// <remarks>
    /// シリアライズ時は名前で保存されるため、名前を変更しないこと。
    /// </remarks>
    public enum AppExceptionType
    {
        /// <summary>
        /// 指定なし
        /// </summary>
        None = 0,

        //===========================================================
        // 発生元
        //===========================================================

        /// <summary>
        /// 認証API
        /// </summary>
        Auth,

        /// <summary>
        /// BAE API
        /// </summary>
        Bae,

        /// <summary>
        /// CDN
        /// </summary>
        Cdn,

        /// <summary>
        /// ログAPI
        /// </summary>
        Log,

        /// <summary>
        /// 受験生応援API（AWS版）
        /// </summary>
        Derukiso,

        /// <summary>
        /// StudyCast API
        /// </summary>
        StudyCast,

        /// <summary>
        /// ファイル操作
        /// </summary>
        File,

        //===========================================================
        // 表示方法
        //===========================================================

        /// <summary>
        /// 通常
        /// </summary>
        Normal,

        /// <summary>
        /// 警告
        /// </summary>
        Warning,

        /// <summary>
        /// ダイアログ表示
        /// </summary>
        ShowDialog,

        /// <summary>
        /// 業務エラー
        /// </summary>
        BusinessError,

        /// <summary>
        /// アプリケーションエラー画面へ遷移
        /// </summary>
        ApplicationErrorPage,

        /// <summary>
        /// 想定外の例外
        /// </summary>
        Exception,

        /// <summary>
        /// 不明
        /// </summary>
        Unknown,
    }
}
