using jp.co.zenvilia.JukenKisoApp.Utils;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// 画面のセーフエリア（ステータスバーなどを除いた領域）の余白
/// </summary>
public class ExSafeAreaInsets
{
    /// <summary>
    /// シングルトンインスタンス
    /// </summary>
    private static ExSafeAreaInsets singletonInstance;

    /// <summary>
    /// シングルトンインスタンス
    /// </summary>
    public static ExSafeAreaInsets Instance
    {
        get
        {
            if (singletonInstance == null)
            {
                singletonInstance = new ExSafeAreaInsets();
            }
            return singletonInstance;
        }
    }

    /// <summary>
    /// 値が取得できているか
    /// </summary>
    public bool IsConfigured { get; private set; } = false;

    /// <summary>
    /// 上の余白（デバイス非依存単位）
    /// </summary>
    public double Top { get; private set; } = 0;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private ExSafeAreaInsets()
    {
    }

    /// <summary>
    /// 値を更新する（失敗しても例外は投げない）
    /// </summary>
    public void SafeUpdate()
    {
        try
        {
#if ANDROID
            // The window insets are in pixels; dividing by the density gives the same units as a
            // Thickness. Before the window is attached they are null and the old values stay.
            var insets = Platform.CurrentActivity?.Window?.DecorView?.RootWindowInsets;
            if (insets != null)
            {
                Top = insets.SystemWindowInsetTop / DeviceDisplay.MainDisplayInfo.Density;
                IsConfigured = true;
            }
#endif
        }
        catch (Exception ex)
        {
            AppCenterUtil.TrackError(ex);
        }
    }
}
