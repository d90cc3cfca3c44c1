using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 会員タスク登録のリクエストパラメータを保持するクラス
    /// </summary>
    public class MemberTaskSetRequestParam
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
        /// 登録するToDo
        /// </summary>
        [JsonPropertyName("taskList")]
        public IList<MemberTask> TaskList { get; set; }
    }
}
