using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 大学別入試科目詳細取得のレスポンスを保持するクラス
    /// </summary>
    public class UniversityAnotherExaminationSubjectDetailGetResponse : BaeApiResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public UniversityAnotherExaminationSubjectDetailGetResponseResult Result { get; set; }
    }
}
