using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 大学情報取得リクエストクラス
    /// </summary>
    public class UniversityInfoGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public UniversityInfoGetRequestParam Params { get; set; }

        /// <summary>
        /// method
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "kzemiExaminationDiagnosis.university.get";
    }

    /// <summary>
    /// 大学情報取得リクエストパラメーター
    /// </summary>
    public class UniversityInfoGetRequestParam
    {
        /// <summary>
        /// ラインコード
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// 大学情報取得区分
        /// </summary>
        [JsonPropertyName("universityInformationAcquisitionKubun")]
        public string UniversityInformationAcquisitionKubun { get; set; }

        /// <summary>
        /// 大学区分
        /// </summary>
        [JsonPropertyName("universityKubun")]
        public string UniversityKubun { get; set; }

        /// <summary>
        /// 大学コード
        /// </summary>
        [JsonPropertyName("universityCode")]
        public string UniversityCode { get; set; }

        /// <summary>
        /// 学部コード
        /// </summary>
        [JsonPropertyName("departmentCode")]
        public string DepartmentCode { get; set; }
    }

}
