namespace jp.co.zenvilia.KzemiApiClient.Structs {

    /// <summary>
    /// 学校の種別
    /// </summary>
    public enum SchoolType {
        /// <summary>
        /// 不明
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 小学校
        /// </summary>
        PrimarySchool,

        /// <summary>
        /// 中学校
        /// </summary>
        JuniorHighSchool,

        /// <summary>
        /// 高校
        /// </summary>
        HighSchool,

        /// <summary>
        /// 卒業
        /// </summary>
        Graduated,
    }
}
