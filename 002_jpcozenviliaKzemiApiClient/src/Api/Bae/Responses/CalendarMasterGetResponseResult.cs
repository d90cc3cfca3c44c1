namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Collections.Generic;
using System.Text.Json.Serialization;

/// <summary>
/// カレンダー情報の取得応答
/// </summary>
public class CalendarMasterGetResponseResult
{
    /// <summary>
    /// お届け日カレンダー情報
    /// </summary>
    [JsonPropertyName("deliveryCalendarInfo")]
    public IList<MemberTaskDeliveryCalendarInfo> DeliveryCalendarInfo { get; set; }
}
