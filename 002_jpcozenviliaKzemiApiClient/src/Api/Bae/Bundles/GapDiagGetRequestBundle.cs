/*
 * Builds the gap diagnosis list request with default params and exposes the list of diagnosis
 * results the response returns.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Collections.Generic;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// 成績診断結果情報取得(一覧)
    /// </summary>
    public class GapDiagGetRequestBundle : BaeApiRequestBundle<GapDiagnosisGetRequest, GapDiagnosisGetResponse>
    {
        public GapDiagGetRequestBundle()
        {
            this.Request = new GapDiagnosisGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new GapDiagnosisGetRequestParams()
            };
        }
        /// <summary>
        /// The list as stored in the response, not copied. Null until SetResponse has run, and
        /// after Dispose.
        /// </summary>
        public List<GapDiagResultInfo> DiagResultInfo => this.Response?.Result?.DiagnosisResultInformation;
    }
}
