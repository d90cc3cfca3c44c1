/*
 * Holds the texts of a dialog, filled only through the Alert and Confirm factory methods, since
 * every setter is private.
 */
namespace jp.co.zenvilia.KzemiApiClient.Models.Data
{
    /// <summary>
    /// カスタムDialog情報
    /// </summary>
    public class DialogInfo
    {
        /// <summary>
        /// Alert情報を生成します。
        /// </summary>
        public static DialogInfo Alert(string title, string message, string cancel)
        {
            // Accept is not set here and stays string.Empty from its initializer, while Title,
            // Message and Cancel take the arguments as given, including null.
            return new DialogInfo
            {
                Title = title,
                Message = message,
                Cancel = cancel
            };
        }

        /// <summary>
        /// Confirm情報を生成します。
        /// </summary>
        public static DialogInfo Confirm(string title, string message, string accept, string cancel)
        {
            // Sets all four texts; passing an empty accept makes the result indistinguishable from
            // an alert with the same other texts.
            return new DialogInfo
            {
                Title = title,
                Message = message,
                Accept = accept,
                Cancel = cancel
            };
        }

        /// <summary>
        /// ダイアログタイトル
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// ダイアログ説明
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// ダイアログ肯定ボタンのラベル
        /// </summary>
        public string Accept { get; private set; } = string.Empty;

        /// <summary>
        /// ダイアログ否定ボタンのラベル
        /// </summary>
        public string Cancel { get; private set; }
    }
}
