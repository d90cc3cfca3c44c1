using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    /// <summary>
    /// 併願校大学情報(API応答用)
    /// </summary>
    public class ExamDiagApplyMultipleSchoolsUnivInfoForGet : ExamDiagApplyMultipleSchoolsUnivInfo
    {

        /// <summary>
        ///  併願校大学区分名
        /// </summary>
        [JsonPropertyName("choiceUniversityKubunName")]
        public string ChoiceUniversityKubunName { get; set; }
    }
}
