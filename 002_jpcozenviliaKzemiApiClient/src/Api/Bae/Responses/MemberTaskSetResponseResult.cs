using System.Collections.Generic;
using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 会員別タスク情報更新のレスポンスを保持するクラス
    /// </summary>
    public class MemberTaskSetResponseResult
    {
        /// <summary>
        /// 登録結果
        /// </summary>
        [JsonPropertyName("registResult")]
        public string RegistResult { get; set; }

        /// <summary>
        /// 更新情報
        /// </summary>
        [JsonPropertyName("updateInfo")]
        public MemberTaskUpdateInfo UpdateInfo { get; set; }
    }

    /// <summary>
    /// 更新情報
    /// </summary>
    public class MemberTaskUpdateInfo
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
        /// タスク一覧
        /// </summary>
        [JsonPropertyName("taskList")]
        public IList<MemberTask> TaskList { get; set; }
    }
}
