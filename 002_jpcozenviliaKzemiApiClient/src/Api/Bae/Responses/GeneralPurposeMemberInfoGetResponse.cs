using System.Text.Json.Serialization;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Data;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses
{
    /// <summary>
    /// 汎用個別会員情報Factβ情報取得のレスポンスを保持するクラス
    /// </summary>
    public class GeneralPurposeMemberInfoGetResponse : BaeApiResponseBase
    {
        // 値説明
        // 56：コースあり・自学自習対象コース契約はない
        // コースなし講座動画対象講座契約はない（高２・「全国８０００人の高校生が受けている『学力判定テスト』の解説授業動画」）はない
        // コースなし講座動画対象講座契約はない（高
        // ２・「大学入試看護推薦対策総合講座（小論文対策）」）はない

        /// <summary>
        /// コースあり・自学自習対象コース契約はない
        /// コースなし講座動画対象講座契約はない（高２・「全国８０００人の高校生が受けている『学力判定テスト』の解説授業動画」）はない
        /// コースなし講座動画対象講座契約はない（高
        /// ２・「大学入試看護推薦対策総合講座（小論文対策）」）はない
        /// </summary>
        public const string ERROR_0056 = "0056";

        /// <summary>
        /// 結果
        /// </summary>
        [JsonPropertyName("result")]
        public GeneralPurposeMemberInfoGetResponseResult Result { get; set; }
    }
}
