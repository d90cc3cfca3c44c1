using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests
{
    /// <summary>
    /// 画面表示区分マスタ取得リクエストクラス
    /// </summary>
    public class ScreenDisplayCodeMasterGetRequest : BaeApiRequestBase
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        [JsonPropertyName("params")]
        public ScreenDisplayCodeMasterGetRequestParam Params { get; set; }

        /// <summary>
        /// method
        /// </summary>
        [JsonPropertyName("method")]
        public override string Method => "common.screenDisplayCodeMaster.get";
    }

    /// <summary>
    /// 画面表示区分マスタ取得リクエストパラメーター
    /// </summary>
    public class ScreenDisplayCodeMasterGetRequestParam
    {
        /// <summary>
        /// 学年年次コード
        /// </summary>
        [JsonPropertyName("schoolYearCode")]
        public string SchoolYearCode { get; set; }

        /// <summary>
        /// 画面表示区分情報
        /// </summary>
        [JsonPropertyName("displayClassInformation")]
        public IList<ScreenDisplayCodeMasterGetRequestDisplayClassInfo> DisplayClassInformation { get; set; }
    }

    /// <summary>
    /// 画面表示区分情報
    /// </summary>
    public class ScreenDisplayCodeMasterGetRequestDisplayClassInfo
    {
        /// <summary>
        /// 画面表示区分
        /// </summary>
        [JsonPropertyName("displayClass")]
        public string DisplayClass { get; set; }   
    }
}
