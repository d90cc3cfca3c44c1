/*
 * Maps one unit's code and name and its list of subunits. Subunits is null when the JSON key is
 * absent.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;

public class UnitInfo
{
    [JsonPropertyName("unitCd")]
    public string UnitCd { get; set; }

    [JsonPropertyName("unitName")]
    public string UnitName { get; set; }

    [JsonPropertyName("subunits")]
    public List<SubunitInfo> Subunits { get; set; }
}
