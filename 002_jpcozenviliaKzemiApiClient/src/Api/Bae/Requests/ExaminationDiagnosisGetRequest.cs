using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 合格圏診断(ｅセミナ共通) BFF-API リクエストクラス
    /// </summary>
    public class ExaminationDiagnosisGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// リクエストパラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public ExaminationDiagnosisGetRequestParams Params { get; set; }

        /// <summary>
        /// リクエストメソッド
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "kzemiExaminationDiagnosis.examinationDiagnosis.get";
    }
}
