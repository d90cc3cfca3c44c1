using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 会員タスク取得リクエストクラス
    /// </summary>
    public class MemberTaskGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public MemberTaskGetRequestParam Params { get; set; }

        /// <summary>
        /// method
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "comunication.memberTask.get";
    }

    /// <summary>
    /// 会員タスク取得リクエストパラメータクラス
    /// </summary>
    public class MemberTaskGetRequestParam
    {
        /// <summary>
        /// 会員ID
        /// </summary>
        [JsonPropertyName("memberID")]
        public string MemberID { get; set; }

        /// <summary>
        /// ラインコード
        /// </summary>
        [JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// 期間以外の会員タスク抽出フラグ
        /// </summary>
        [JsonPropertyName("prdNotSetFlag")]
        public string PrdNotSetFlag { get; set; }

        /// <summary>
        /// 月番号
        /// </summary>
        [JsonPropertyName("monthNo")]
        public string MonthNo { get; set; }

        /// <summary>
        /// 抽出開始日
        /// </summary>
        [JsonPropertyName("startDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// 抽出終了日
        /// </summary>
        [JsonPropertyName("endDate")]
        public string EndDate { get; set; }
    }
}
