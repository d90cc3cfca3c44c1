/*
 * Builds the examination diagnosis get request with LatestFlag and Line set to empty strings. The
 * member id arrives later through SetMemberId, and the diagnosis result list is exposed from the
 * response.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Collections.Generic;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// 受験診断結果情報取得 (一覧・詳細共通)
    /// </summary>
    public class ExamDiagGetRequestBundle : BaeApiRequestBundle<ExaminationDiagnosisGetRequest, ExaminationDiagnosisGetResponse>
    {
        public ExamDiagGetRequestBundle()
        {
            this.Request = new ExaminationDiagnosisGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new ExaminationDiagnosisGetRequestParams
                {
                    LatestFlag = "",
                    Line = "",
                }
            };
        }
        /// <summary>
        /// Writes into the existing Params with no null check, so it must run before Dispose. The
        /// base version does nothing.
        /// </summary>
        public override void SetMemberId(string memberId)
        {
            this.Request.Params.MemberID = memberId;
        }

        /// <summary>
        /// The response's list itself, not a copy. Null when no result has been set.
        /// </summary>
        public List<ExamDiagResultInfoForGet> DiagResultInfo => this.Response?.Result?.DiagnosisResultInformation;

    }
}
