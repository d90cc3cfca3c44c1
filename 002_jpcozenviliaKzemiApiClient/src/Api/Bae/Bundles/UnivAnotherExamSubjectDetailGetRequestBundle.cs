/*
 * Request bundle for the per-university other-subject detail call. It prepares a JSON-RPC request
 * at construction and exposes the subject list from the response once one is present.
 */
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public class UnivAnotherExamSubjectDetailGetRequestBundle : BaeApiRequestBundle<UniversityAnotherExaminationSubjectDetailGetRequest, UniversityAnotherExaminationSubjectDetailGetResponse>
    {
        /// <summary>
        /// The request gets the configured JSON-RPC version, a fresh GUID as its id for each bundle
        /// instance, and an empty parameter object for callers to fill in before sending.
        /// </summary>
        public UnivAnotherExamSubjectDetailGetRequestBundle() : base()
        {
            this.Request = new UniversityAnotherExaminationSubjectDetailGetRequest()
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new UniversityAnotherExaminationSubjectDetailGetRequestParam()
            };
        }

        /// <summary>
        /// 大学別他教科目のリスト
        /// </summary>
        public List<UnivAnotherExamSubjectInfo> SubjectDetailInfo => this.Response?.Result?.UniversityExaminationSubjectDetailInformation;
    }
}
