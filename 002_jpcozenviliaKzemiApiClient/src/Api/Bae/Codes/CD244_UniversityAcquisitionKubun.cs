namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Codes
{
    /// <summary>
    /// Level of university data to fetch: university, department or gakka.
    /// </summary>
    public class CD244_UniversityAcquisitionKubun
    {
        /// <summary>
        /// 大学	1
        /// </summary>
        public const string University = "1";
        /// <summary>
        /// 学部	2
        /// </summary>
        public const string Department = "2";
        /// <summary>
        /// 学科	3
        /// </summary>
        public const string Subject = "3";
    }
}
