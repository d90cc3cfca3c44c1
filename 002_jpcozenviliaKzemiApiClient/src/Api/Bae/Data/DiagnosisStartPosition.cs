namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 診断開始位置区分
    /// </summary>    
    public static class DiagnosisStartPosition
    {
        /// <summary>
        /// 最初から
        /// </summary>
        public static readonly string BEGINNING = "1";

        /// <summary>
        ///  志望校科目詳細科目選択
        /// </summary>
        public static readonly string EXAM_SBJT_SELECT = "2";

        /// <summary>
        /// 成績入力
        /// </summary>
        public static readonly string ASSESSMENT_INPUT = "3";

        /// <summary>
        /// 強弱入力
        /// </summary>
        public static readonly string STRONG_WEAK = "4";
    }
}
