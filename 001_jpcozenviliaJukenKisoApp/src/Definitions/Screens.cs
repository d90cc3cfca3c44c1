namespace jp.co.zenvilia.JukenKisoApp.Definitions
{
    /// <summary>
    /// 画面ID
    /// </summary>
    public enum Screens
    {
        /// <summary>アプリ全体</summary>
        JK000,
        /// <summary>スプラッシュ</summary>
        JK001,
        /// <summary>ログイン</summary>
        JK002,
        /// <summary>利用規約</summary>
        JK003,
        /// <summary>ホーム</summary>
        JK101,
        /// <summary>教科・コース選択</summary>
        JK201,
        /// <summary>単元選択</summary>
        JK202,
        /// <summary>小単元選択</summary>
        JK203,
        /// <summary>演習</summary>
        JK211,
        /// <summary>演習結果</summary>
        JK212,
        /// <summary>学習データ</summary>
        JK301,
        /// <summary>テスト一覧</summary>
        JK401,
        /// <summary>テスト</summary>
        JK411,
        /// <summary>テスト結果</summary>
        JK412,
        /// <summary>テスト解説</summary>
        JK413,
        /// <summary>テスト復習</summary>
        JK414,
        /// <summary>設定</summary>
        JK901,
        /// <summary>志望校設定</summary>
        JK902,
        /// <summary>StudyCast連携設定</summary>
        JK905,
        /// <summary>デバッグ</summary>
        JK999,
    }
}
