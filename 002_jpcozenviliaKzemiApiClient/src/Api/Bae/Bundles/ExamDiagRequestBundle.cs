/*
 * Builds an examination diagnosis request with default params. It exposes a single diagnosis
 * result object, where the get bundle exposes a list.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public class ExamDiagRequestBundle : BaeApiRequestBundle<ExaminationDiagnosisRequest, ExaminationDiagnosisResponse>
    {
        public ExamDiagRequestBundle()
        {
            this.Request = new ExaminationDiagnosisRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new ExaminationDiagnosisRequestParams()
            };
        }

        /// <summary>
        /// Null when no response or result is present, or after Dispose.
        /// </summary>
        public ExamDiagResultInfo DiagResultInfo => this.Response?.Result?.DiagnosisResultInformation;
    }
}
