// Android プラットフォームの代役 (stubs/Host): Essentials の実装。
// 素の net10.0 では AppInfo / DeviceInfo / FileSystem / SecureStorage / Connectivity / MainThread /
// Browser / Clipboard / DeviceDisplay はプラットフォームが実装を入れるまで例外を投げるので、
// プラットフォームと同じく内部の SetCurrent / SetDefault / SetCustomImplementation で入れる。
using System.Reflection;
using System.Text.Json;

using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace jp.co.zenvilia.JukenKisoApp.Host;

/// <summary>
/// Essentials の実装 (データフォルダー配下のファイル、ネットワークは常に Internet)
/// </summary>
public sealed class HostEssentials : IAppInfo, IDeviceInfo, IFileSystem, ISecureStorage, IConnectivity, IBrowser, IClipboard, IDeviceDisplay
{
    //==============================================================================
    #region インスタンス変数

    private readonly string dataDirectory;
    private readonly Action<string> note;
    private readonly Action browserOpened;
    private readonly object secureLock = new();
    private string clipboardText;

    #endregion インスタンス変数

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dataDirectory">データフォルダー</param>
    /// <param name="note">画面に出す通知 (ブラウザーで開いた URL など)</param>
    /// <param name="browserOpened">ブラウザーが前面に出たとき (アプリはバックグラウンドへ)</param>
    public HostEssentials(string dataDirectory, Action<string> note, Action browserOpened)
    {
        this.dataDirectory = dataDirectory;
        this.note = note;
        this.browserOpened = browserOpened;
        Directory.CreateDirectory(AppDataDirectory);
        Directory.CreateDirectory(CacheDirectory);
    }

    /// <summary>
    /// 各 Essentials に実装を入れる
    /// </summary>
    public void Install(IDispatcher loop)
    {
        Set(typeof(AppInfo), "SetCurrent", this);
        Set(typeof(DeviceInfo), "SetCurrent", this);
        Set(typeof(DeviceDisplay), "SetCurrent", this);
        Set(typeof(FileSystem), "SetCurrent", this);
        Set(typeof(SecureStorage), "SetDefault", this);
        Set(typeof(Connectivity), "SetCurrent", this);
        Set(typeof(Browser), "SetDefault", this);
        Set(typeof(Clipboard), "SetDefault", this);
        Set(typeof(MainThread), "SetCustomImplementation",
            new Func<bool>(() => !loop.IsDispatchRequired), new Action<Action>(a => loop.Dispatch(a)));
    }

    private static void Set(Type type, string method, params object[] args)
    {
        type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, args);
    }

    //==============================================================================
    #region AppInfo

    public string PackageName => "jp.co.zenvilia.jukenkisoapp";
    public string Name => "JukenKisoApp";
    string IAppInfo.VersionString => "1.0.0";
    Version IAppInfo.Version => new Version(1, 0, 0);
    public string BuildString => "1";
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    public void ShowSettingsUI() => note("[settings] アプリ設定画面を開く");

    #endregion AppInfo

    //==============================================================================
    #region DeviceInfo / DeviceDisplay

    public string Model => "HostPhone";
    public string Manufacturer => "Host";
    string IDeviceInfo.Name => "host";
    string IDeviceInfo.VersionString => "14";
    Version IDeviceInfo.Version => new Version(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;

    public bool KeepScreenOn { get; set; }
    /// <summary>
    /// The display is fixed at 1080 by 2340 at density 2.75, portrait, and MainDisplayInfoChanged
    /// below keeps no handlers, whereas MAUI raises that event when the display changes.
    /// </summary>
    public DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 2340, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged { add { } remove { } }

    #endregion DeviceInfo / DeviceDisplay

    //==============================================================================
    #region FileSystem

    public string AppDataDirectory => Path.Combine(dataDirectory, "files");
    public string CacheDirectory => Path.Combine(dataDirectory, "cache");

    public Task<Stream> OpenAppPackageFileAsync(string filename)
        => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename)
        => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));

    #endregion FileSystem

    //==============================================================================
    #region SecureStorage (データフォルダーの secure_storage.json)

    private string SecureFile => Path.Combine(dataDirectory, "secure_storage.json");

    /// <summary>
    /// Values are kept as plain JSON in the data folder, unlike MAUI SecureStorage on Android,
    /// which encrypts them with the Android Keystore.
    /// </summary>
    private Dictionary<string, string> ReadSecure()
        => File.Exists(SecureFile)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(SecureFile))
            : new Dictionary<string, string>();

    private void UpdateSecure(Action<Dictionary<string, string>> change)
    {
        lock (secureLock)
        {
            var values = ReadSecure();
            change(values);
            File.WriteAllText(SecureFile, JsonSerializer.Serialize(values));
        }
    }

    public Task<string> GetAsync(string key)
    {
        lock (secureLock)
        {
            return Task.FromResult(ReadSecure().GetValueOrDefault(key));
        }
    }

    public Task SetAsync(string key, string value)
    {
        UpdateSecure(values => values[key] = value);
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        bool removed = false;
        UpdateSecure(values => removed = values.Remove(key));
        return removed;
    }

    public void RemoveAll() => UpdateSecure(values => values.Clear());

    #endregion SecureStorage

    //==============================================================================
    #region Connectivity

    public IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
    /// <summary>
    /// Access is always Internet over Wi-Fi, and ConnectivityChanged drops its handlers, so unlike
    /// MAUI no network change is ever reported.
    /// </summary>
    public NetworkAccess NetworkAccess => NetworkAccess.Internet;
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }

    #endregion Connectivity

    //==============================================================================
    #region Browser / Clipboard

    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        // 電話ではブラウザー (Custom Tabs を含む) が前面に出て、アプリはバックグラウンドになる
        note($"[browser] {options?.LaunchMode} {uri} (アプリはバックグラウンドへ、resume で戻る)");
        // No browser is opened and true is always returned, unlike MAUI, which launches the system
        // browser.
        browserOpened();
        return Task.FromResult(true);
    }

    /// <summary>
    /// The clipboard is a field of this instance, not the system clipboard.
    /// </summary>
    public bool HasText => clipboardText != null;
    public event EventHandler<EventArgs> ClipboardContentChanged;

    public Task SetTextAsync(string text)
    {
        clipboardText = text;
        note($"[clipboard] {text}");
        ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
        return Task.CompletedTask;
    }

    public Task<string> GetTextAsync() => Task.FromResult(clipboardText);

    #endregion Browser / Clipboard
}
