/*
 * Builds a parameterless JSON-RPC request for the calendar master and exposes the delivery
 * calendar list from the response.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Collections.Generic;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public class CalendarMasterGetRequestBundle : BaeApiRequestBundle<CalendarMasterGetRequest, CalendarMasterGetResponse>
    {
        #region constructor

        public CalendarMasterGetRequestBundle()
        {
            this.Request = new CalendarMasterGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new CalendarMasterGetRequestParam(),
            };
        }

        #endregion constructor
        #region result

        /// <summary>
        /// Returns the response's own list without copying, so edits through it change the stored
        /// response. Null before SetResponse and after Dispose.
        /// </summary>
        public IList<MemberTaskDeliveryCalendarInfo> DeliveryCalendarInfo => this.Response?.Result?.DeliveryCalendarInfo;

        #endregion result
    }
}
