namespace jp.co.zenvilia.KzemiApiClient.Api.StudyCast.Definitions
{
    /// <summary>
    /// Numeric codes returned by the service. The response checks compare against these constants,
    /// so any value added here also needs handling in the check methods.
    /// </summary>
    public class StudyCastApiErrorCode
    {
        /// <summary>
        /// リクエストボディ不正
        /// </summary>
        public const int ERROR_5001 = 5001;

        /// <summary>
        /// StudyCast連携不能状態（変換できない、StudyCast側状態NG）
        /// ※ TimeAdd では「StudyCast連携が切れているため、 StudyCastへの学習時間連携に失敗しました。<br/>設定画面からStudyCast連携を行ってください。」を表示
        /// </summary>
        public const int ERROR_5002 = 5002;

        /// <summary>
        /// StudyCast連携時idが存在しない
        /// </summary>
        public const int ERROR_5003 = 5003;

        /// <summary>
        /// カテゴリ不整合
        /// </summary>
        public const int ERROR_5004 = 5004;

        /// <summary>
        /// 学習時間が0
        /// ※ TimeAdd では正常終了として扱う（演習き/ふpdf）
        /// </summary>
        public const int ERROR_5005 = 5005;

        /// <summary>
        /// 同期できない際の未エラー制御
        /// ※ TimeAdd では Elementary 連携サーバエラ
        /// </summary>
        public const int ERROR_5006 = 5006;

        /// <summary>
        /// 学習時間上限オーバー
        /// ※ TimeAdd では「1日の勉強時間の合計が24時間を超えているため、StudyCastへの学習時間連携に失敗しました。」を表示
        /// </summary>
        public const int ERROR_5007 = 5007;
    }
}
