using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 汎用個別会員情報Factβ情報取得APIのレスポンス結果
    /// </summary>
    public class GeneralPurposeMemberInfoGetResponseResult
    {
        /// <summary>
        /// 契約情報
        /// </summary>
        [JsonPropertyName("contract")]
        public List<GPMContractInfo> Contract { get; set; }
    }
}
