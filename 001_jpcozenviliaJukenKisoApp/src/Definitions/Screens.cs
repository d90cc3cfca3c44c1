namespace jp.co.zenvilia.JukenKisoApp.Definitions
{
    /// <summary>
    /// 画面ID
    /// </summary>
    public enum Screens
    {
        /// <summary>利用規約</summary>
        JK003,
    }
}
