using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Responses
{
    /// <summary>
    /// Shared response shape for both endpoints. On success, Code and Message are absent, so Code
    /// deserialises to 0 and Message to null.
    /// </summary>
    public class StudyCastApiResponseBase
    {
        /// <summary>
        /// 成功:true 失敗:false
        /// </summary>
        [JsonPropertyName("success")]
        public bool Success { get; set; }

        /// <summary>
        /// （※正常時は取得なし）
        /// 「5000対応予定」
        /// 以下エラー、画面PG修正箇所抜粋（画面PGは原則数字判定のみ）
        /// 5001：リクエストボディ不正
        /// 5002：StudyCast連携不能状態（変換できない、StudyCast側状態NG）
        /// 5003：StudyCast連携時idが存在しない
        /// 5004：カテゴリ不整合
        /// 5005：学習時間が0
        /// 5006：同期できない際の未エラー制御、サーバ未起動など想定
        /// 5007：学習時間上限オーバー
        /// 
        /// ※5002、5005は連携不能状態、連携する機能がないので0秒にした、という状態のため、
        /// 画面遷移に影響は与えない（ここでの処理で終了）。
        /// 
        /// ＜TimeAddの例＞
        /// 5002：「StudyCast連携が切れているため、 StudyCastへの学習時間連携に失敗しました。<br/>
        ///      設定画面からStudyCast連携を行ってください。」
        /// 5005：正常終了（演習き/ふpdf）
        /// 5006：Elementary連携サーバエラー
        /// 5007：「1日の勉強時間の合計が24時間を超えているため、
        ///      StudyCastへの学習時間連携に失敗しました。」
        /// </summary>
        [JsonPropertyName("code")]
        public int Code { get; set; }

        /// <summary>
        /// （※正常時は取得なし）
        /// 一次対応：クライアント利用の表示メッセージ（上記のとおり）
        /// 二次対応：固定メッセージ
        /// </summary>
        [JsonPropertyName("message")]
        public string? Message { get; set; }
    }
}
