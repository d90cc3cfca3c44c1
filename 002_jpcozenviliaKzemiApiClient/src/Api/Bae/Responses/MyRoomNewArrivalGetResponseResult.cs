using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// マイルーム新着情報取得APIのレスポンス結果
    /// </summary>
    public class MyRoomNewArrivalGetResponseResult
    {
        /// <summary>
        /// あかペン先生
        /// </summary>
        [JsonPropertyName("akapen")]
        public string Akapen { get; set; }

        /// <summary>
        /// 成績
        /// </summary>
        [JsonPropertyName("assessment")]
        public string Assessment { get; set; }

        /// <summary>
        /// プランナーチャット
        /// </summary>
        [JsonPropertyName("plannerChat")]
        public string PlannerChat { get; set; }

        /// <summary>
        /// 相談box
        /// </summary>
        [JsonPropertyName("adviceBOX")]
        public string AdviceBox { get; set; }

        /// <summary>
        /// メール
        /// </summary>
        [JsonPropertyName("mail")]
        public string Mail { get; set; }

        /// <summary>
        /// 教科相談
        /// </summary>
        [JsonPropertyName("subjectQuestion")]
        public string SubjectQuestion { get; set; }

        /// <summary>
        /// コース相談
        /// </summary>
        [JsonPropertyName("courseConsultation")]
        public string CourseConsultation { get; set; }

        /// <summary>
        /// 先輩相談
        /// </summary>
        [JsonPropertyName("seniorConsultation")]
        public string SeniorConsultation { get; set; }
    }
}
