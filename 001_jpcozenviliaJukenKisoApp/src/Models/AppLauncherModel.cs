using jp.co.zenvilia.JukenKisoApp.Models.Base;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using jp.co.zenvilia.JukenKisoApp.Views.Pages.Base;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.JukenKisoApp.Models
{
    /// <summary>
    /// アプリの起動状態と起動URL（URLスキーム・App Link）を管理するModel
    /// </summary>
    public class AppLauncherModel : BaseModel
    {
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static AppLauncherModel singletonInstance;

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static AppLauncherModel Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new AppLauncherModel();
                }

                return singletonInstance;
            }
        }

        /// <summary>
        /// 起動状態
        /// </summary>
        public enum LaunchState
        {
            /// <summary>起動処理前</summary>
            None,
            /// <summary>スプラッシュ画面で自動ログイン中</summary>
            Splash,
            /// <summary>ログイン済み</summary>
            Login,
            /// <summary>メイン画面表示中</summary>
            MainPage,
        }

        /// <summary>
        /// 起動URLのスキーム
        /// </summary>
        private const string URL_SCHEME = "jp.co.zenvilia.jukenkisoapp";

        /// <summary>
        /// App Linkのホスト
        /// </summary>
        private const string APP_LINK_HOST = "app-links.example";

        /// <summary>
        /// App Linkのパス
        /// </summary>
        private const string APP_LINK_PATH = "/op/juken-kiso/boot.html";

        /// <summary>
        /// 起動URLのパラメータ
        /// </summary>
        private readonly Dictionary<string, string> launchParams = new();

        /// <summary>
        /// 起動状態
        /// </summary>
        private LaunchState launchState = LaunchState.None;

        /// <summary>
        /// 起動元（app：通常起動、url_scheme：起動URL、notification：通知）
        /// </summary>
        public string Referer { get; private set; } = "app";

        /// <summary>
        /// 起動URLを受けてスプラッシュ画面からやり直している最中かどうか
        /// </summary>
        public bool IsRebootRunning { get; set; }

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        private AppLauncherModel()
        {
        }

        /// <summary>
        /// 起動状態を設定します。
        /// </summary>
        public void SetLaunchState(LaunchState state)
        {
            launchState = state;
        }

        /// <summary>
        /// アプリの起動URLかどうか
        /// </summary>
        /// <param name="url">URL</param>
        public bool IsAppLaunchUrl(string? url)
        {
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return false;
            }

            // The custom scheme matches with any host and path; the App Link must match host and
            // path as the intent filter does.
            if (string.Equals(uri.Scheme, URL_SCHEME, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return uri.Scheme == Uri.UriSchemeHttps
                && string.Equals(uri.Host, APP_LINK_HOST, StringComparison.OrdinalIgnoreCase)
                && uri.AbsolutePath.StartsWith(APP_LINK_PATH);
        }

        /// <summary>
        /// 起動元と起動URLのパラメータを設定します。
        /// </summary>
        /// <param name="referer">起動元</param>
        /// <param name="url">起動URL（通知からの起動はnull）</param>
        public void SetLaunchReferer(string referer, string? url)
        {
            Referer = referer;

            // A new launch replaces the parameters of the previous one.
            launchParams.Clear();
            foreach (var param in UriUtil.ParseQueryParameter(url))
            {
                launchParams[param.Key] = param.Value;
            }

            // Before the main page is up, the launch flow reads the parameters itself.
            if (launchState == LaunchState.MainPage)
            {
                OnLaunchUrlWhileRunning();
            }
        }

        /// <summary>
        /// メイン画面の表示中に受けた起動URLを処理します。
        /// </summary>
        private void OnLaunchUrlWhileRunning()
        {
            if (Application.Current?.MainPage?.Navigation.TryGetCurrentPage(out ContentPage currentPage) != true
                || currentPage is not BasePage basePage)
            {
                return;
            }

            // A StudyCast return link is handled on the page shown, which may override it.
            if (TryGetParam("userKey", out _))
            {
                basePage.SetUserKeyToAws();
            }
            // A link to a subject, course, unit or subunit restarts from the splash page, which
            // then opens the linked list or lesson.
            else if (TryGetParam("subjectCd", out _) && TryGetParam("courseCd", out _))
            {
                IsRebootRunning = true;
                _ = basePage.PopToSplashPageAsync();
            }
        }

        /// <summary>
        /// 起動URLのパラメータを取得します。
        /// </summary>
        /// <param name="key">パラメータ名</param>
        /// <param name="value">値</param>
        /// <returns>空でない値があればtrue</returns>
        public bool TryGetParam(string key, out string value)
        {
            return launchParams.TryGetValue(key, out value) && !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// 起動URLのパラメータを削除します。
        /// </summary>
        public void RemoveParam(string key)
        {
            launchParams.Remove(key);
        }

        /// <summary>
        /// 起動URLのパラメータをすべて削除します。
        /// </summary>
        public void ClearParam()
        {
            launchParams.Clear();
        }

        /// <summary>
        /// 単元一覧を開く起動パラメータ（教科・コースのみ）があるかどうか
        /// </summary>
        public bool HasUnitListLaunchParams(out string subjectCd, out string courseCd)
        {
            // Non-short-circuit & so both out values are assigned; unitCd must be absent.
            return TryGetParam("subjectCd", out subjectCd)
                & TryGetParam("courseCd", out courseCd)
                && !TryGetParam("unitCd", out _);
        }

        /// <summary>
        /// 小単元一覧を開く起動パラメータ（教科・コース・単元のみ）があるかどうか
        /// </summary>
        public bool HasSubunitListLaunchParams(out string subjectCd, out string courseCd, out string unitCd)
        {
            // Non-short-circuit & so every out value is assigned; subunitCd must be absent, since
            // all four codes open the lesson from the home page instead.
            return TryGetParam("subjectCd", out subjectCd)
                & TryGetParam("courseCd", out courseCd)
                & TryGetParam("unitCd", out unitCd)
                && !TryGetParam("subunitCd", out _);
        }
    }
}
