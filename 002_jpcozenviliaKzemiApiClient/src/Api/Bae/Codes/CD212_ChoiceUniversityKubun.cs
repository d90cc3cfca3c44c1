namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes
{
    /// <summary>
    /// Choice university kubun codes, compared as strings against UniversityKubun.
    /// </summary>
    public class CD212_ChoiceUniversityKubun
    {
        /// <summary>
        /// 国公立大学	1
        /// </summary>
        public const string NationalPublicUniv = "1";
        /// <summary>
        /// 私立大学	2
        /// </summary>
        public const string PrivateUniv = "2";
        /// <summary>
        /// 短期大学(志望のみ)	3
        /// </summary>
        public const string JuniorCollege = "3";
    }
}
