/*
 * Builds the gap diagnosis season request with default params. The response's diagnosis time list
 * is exposed under the name DiagTimeInfo.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Collections.Generic;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// 成績診断実施時期情報取得
    /// </summary>
    public class GapDiagSeasonGetRequestBundle : BaeApiRequestBundle<GapDiagnosisSeasonGetRequest, GapDiagnosisSeasonGetResponse>
    {
        public GapDiagSeasonGetRequestBundle()
        {
            this.Request = new GapDiagnosisSeasonGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new GapDiagnosisSeasonGetRequestParams()
            };
        }

        /// <summary>
        /// Returns the response's list itself, so changing it changes the stored response. Null
        /// before a response and after Dispose.
        /// </summary>
        public List<GapDiagSeasonInfo> DiagTimeInfo => this.Response?.Result?.DiagnosisTimeInformation;
    }
}
