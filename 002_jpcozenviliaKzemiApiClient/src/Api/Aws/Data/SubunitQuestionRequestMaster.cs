/*
 * Carries one question's outcome for a request body. Every number here is a non-nullable int, so
 * any field left unset is serialized as 0.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;

public class SubunitQuestionRequestMaster
{
    [JsonPropertyName("questionCd")]
    public string QuestionCd { get; set; }

    [JsonPropertyName("result")]
    public int Result { get; set; }

    [JsonPropertyName("timeUpFlg")]
    public int TimeUpFlg { get; set; }

    [JsonPropertyName("anxietyFlg")]
    public int AnxietyFlg { get; set; }

    [JsonPropertyName("clearFlg")]
    public int ClearFlg { get; set; }

    [JsonPropertyName("workingTime")]
    public int WorkingTime { get; set; }
}
