/*
 * Innermost node of the exam subject tree, under UnivAnotherExamSubjectDetailInfo. It carries two
 * raw string kinds and has no children.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Data
{
    public class UnivAnotherExamMandatorySelectSubjectDetailInfo
    {
        /// <summary>
        /// センター個別区分
        /// </summary>
        [JsonPropertyName("centerIndividualKubun")]
        public string CenterIndividualKubun { get; set; }

        /// <summary>
        /// 入試科目必選詳細区分
        /// </summary>
        [JsonPropertyName("mandatorySelectSubjectDetailKubun")]
        public string MandatorySelectSubjectDetailKubun { get; set; }
    }
}
