/*
 * Holds the Japanese text shown in the app's dialogs: titles, body messages and button labels.
 * Two-line bodies are joined by StringUtil.ToMultiLine when the class is initialized, so they must
 * be static readonly; every other entry is a compile-time constant. Entries whose names end in
 * FORMAT carry a {0} placeholder for the caller to fill in.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Definitions
{
    /// <summary>
    /// Static holder with no instances; members are read by name, as in
    /// AppDialogMessage.BUTTON_CLOSE.
    /// </summary>
    public static class AppDialogMessage
    {
        /// <summary>
        /// メッセージボタンのタイトル：確認
        /// </summary>
        public const string TITLE_CONFIRM = "確認";

        /// <summary>
        /// メッセージボタンのタイトル：エラー
        /// </summary>
        public const string TITLE_ERROR = "エラー";

        /// <summary>
        /// メッセージボタンのタイトル：認証エラー
        /// </summary>
        public const string TITLE_AUTH_ERROR = "認証エラー";

        /// <summary>
        /// メッセージボタンのタイトル：ネットワークエラー
        /// </summary>
        public const string TITLE_NETWORK_ERROR = "ネットワークエラー";

        /// <summary>
        /// メッセージボタンのタイトル：更新のお知らせ
        /// </summary>
        public const string TITLE_APP_UPDATE = "更新のお知らせ";

        /// <summary>
        /// メッセージボタンのタイトル：メンテナンスのお知らせ
        /// </summary>
        public const string TITLE_MAINTENANCE = "メンテナンスのお知らせ";

        /// <summary>
        /// ダイアログ本文：アプリ更新のお知らせ
        /// </summary>
        public static readonly string MESSAGE_APP_UPDATE_FORMAT = StringUtil.ToMultiLine(
                "新しいバージョンの{0}が公開されています。",
                "ストアにて最新版に更新してください。");

        /// <summary>
        /// ダイアログ本文：ネットワークエラー
        /// </summary>
        public static readonly string MESSAGE_NETWORK_ERROR = StringUtil.ToMultiLine(
                "インターネットに接続されていないため，アプリをご利用いただけません。",
                "インターネットに接続されていることをご確認のうえ，もう一度お試しください。");

        /// <summary>
        /// ダイアログ本文：ストレージによるエラー
        /// </summary>
        public static readonly string MESSAGE_STORAGE_OVER_ERROR = StringUtil.ToMultiLine(
                "アプリの設定ファイルの作成に失敗しました。",
                "ストレージの空き容量をご確認いただき，アプリを再起動してください。");

        /// <summary>
        /// ダイアログ本文：メモリによるエラー
        /// </summary>
        public static readonly string MESSAGE_MEMORY_OVER_ERROR = StringUtil.ToMultiLine(
                "メモリが不足しています。",
                "他のアプリのタスクを終了した後，アプリを再起動してください。");

        /// <summary>
        /// Generic body used by the AppException constructors that take no message, shown under the
        /// title "エラー" with the BUTTON_CLOSE label.
        /// </summary>
        public const string MESSAGE_ERROR = "大変申し訳ありません。エラーが発生しました。";

        /// <summary>
        /// Error-code suffix. {0} receives the code, so "123" gives "（エラーコード：123）" with full-width
        /// parentheses and colon.
        /// </summary>
        public const string MESSAGE_ERROR_CODE_FORMAT = "（エラーコード：{0}）";

        /// <summary>
        /// Single-line timeout body, so it needs no ToMultiLine join and can stay const.
        /// </summary>
        public const string MESSAGE_NETWORK_TIMEOUT_ERROR = "ネットワークの接続がタイムアウトしました。インターネットの接続が良好な状態で再度お試しください。";


        /// <summary>
        /// 入力チェックエラー：共通の入力エラーメッセージ
        /// </summary>
        public const string MESSAGE_INPUT_ERROR = "入力内容に誤りがあります。もう一度お試し下さい。";

        /// <summary>
        /// 入力チェックエラー：具体的な入力エラーメッセージ
        /// </summary>
        /// <remarks>
        /// {0}：対象要素名
        /// </remarks>
        public const string MESSAGE_INVALID_INPUT_ERROR_FORMAT = "{0}の入力形式が間違っています。";

        /// <summary>
        /// APIエラー：認証エラー
        /// </summary>
        public const string MESSAGE_UNAPPROVED_ERROR = "お客様の会員番号ではご利用いただけません。";

        /// <summary>
        /// APIエラー：アカウントのロック
        /// </summary>
        public const string MESSAGE_ACCOUNT_LOCKED_ERROR = "アカウントがロックされています。しばらくしてから再度ログイン下さい。";

        /// <summary>
        /// Same two sentences as MESSAGE_MEMORY_OVER_ERROR except for the half-width comma and the
        /// form 下さい, so switching between the two slightly changes the text shown.
        /// </summary>
        public static readonly string MESSAGE_OUT_OF_MEMORY_ERROR = StringUtil.ToMultiLine(
                "メモリが不足しています。",
                "他のアプリのタスクを終了した後, アプリを再起動して下さい。");

        /// <summary>
        /// Unlike MESSAGE_STORAGE_OVER_ERROR, the first line speaks of any file rather than the
        /// settings file, and the comma is half-width.
        /// </summary>
        public static readonly string MESSAGE_FULL_OF_STORAGE_ERROR = StringUtil.ToMultiLine(
                "ファイルの作成に失敗しました。",
                "ストレージの空き容量をご確認いただき, アプリを再起動して下さい。");

        /// <summary>
        /// The $ prefix has no placeholders, so the text is used exactly as written and the field
        /// stays a constant.
        /// </summary>
        public const string MESSAGE_AUTH_EXPIRED_ERROR =
              $"認証期限が切れました。再度ログインしてください。";

        /// <summary>
        /// メッセージボタンのラベル：閉じる
        /// </summary>
        public const string BUTTON_CLOSE = "閉じる";

        /// <summary>
        /// メッセージボタンのラベル：キャンセル
        /// </summary>
        public const string BUTTON_CANCEL = "キャンセル";

        /// <summary>
        /// メッセージボタンのラベル：OK
        /// </summary>
        public const string BUTTON_ACCEPT = "OK";

        /// <summary>
        /// メッセージボタンのラベル：リトライ
        /// </summary>
        public const string BUTTON_RETRY = "リトライ";

        /// <summary>
        /// 確認ダイアログのボタンラベル：はい
        /// </summary>
        public const string BUTTON_YES = "はい";

        /// <summary>
        /// 確認ダイアログのボタンラベル：いいえ
        /// </summary>
        public const string BUTTON_NO = "いいえ";

        /// <summary>
        /// メッセージボタンのラベル：更新する
        /// </summary>
        public const string BUTTON_UPDATE = "更新する";

        /// <summary>
        /// メッセージボタンのラベル：会員サイトへ
        /// </summary>
        public const string BUTTON_TO_MEMBER_SITE = "会員サイトへ";
    }
}
