namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes
{
    /// <summary>
    /// University difficulty codes from "1" to "4". "4" means not yet decided.
    /// </summary>
    public class CD215_UnivDifficulty
    {
        /// <summary>
        /// 超難関	1
        /// </summary>
        public const string MostDifficult = "1";
        /// <summary>
        /// 難関	2
        /// </summary>
        public const string Difficult = "2";
        /// <summary>
        /// 標準	3
        /// </summary>
        public const string Standard = "3";
        /// <summary>
        /// 未定	4
        /// </summary>
        public const string Undecided = "4";
    }
}
