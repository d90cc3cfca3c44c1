/*
 * Holds one question entry read from JSON, with its code, order, file path, time limit and the
 * user's latest result, flags and dates. The result and flag fields are nullable ints, so a
 * missing or null JSON value stays null rather than 0. Both dates are kept as raw strings and are
 * never parsed.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;

public class SubunitQuestion
{
    [JsonPropertyName("questionCd")]
    public string QuestionCd { get; set; }

    [JsonPropertyName("questionOrder")]
    public int QuestionOrder { get; set; }

    [JsonPropertyName("filePath")]
    public string FilePath { get; set; }

    [JsonPropertyName("timeLimit")]
    public int TimeLimit { get; set; }

    /// <summary>
    /// Null when the JSON omits the value or sends null; a real 0 stays 0.
    /// </summary>
    [JsonPropertyName("result")]
    public int? Result { get; set; }

    [JsonPropertyName("timeUpFlg")]
    public int? TimeUpFlg { get; set; }

    [JsonPropertyName("anxietyFlg")]
    public int? AnxietyFlg { get; set; }

    [JsonPropertyName("clearFlg")]
    public int? ClearFlg { get; set; }

    [JsonPropertyName("lastDoneDate")]
    public string LastDoneDate { get; set; }

    [JsonPropertyName("clearExpFlg")]
    public int? ClearExpFlg { get; set; }

    [JsonPropertyName("clearDate")]
    public string ClearDate { get; set; }
}
