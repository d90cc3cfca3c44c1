using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 会員タスク削除のリクエストパラメータを保持するクラス
    /// </summary>
    public class MemberTaskDeleteRequestParam
    {
        /// <summary>
        /// 会員ID
        /// </summary>
        [JsonPropertyName("memberID")]
        public string MemberID { get; set; }

        /// <summary>
        /// LINE
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// 削除するToDo
        /// </summary>
        [JsonPropertyName("taskInfo")]
        public IList<MemberTaskForDelete> TaskInfo { get; set; }
    }
}
