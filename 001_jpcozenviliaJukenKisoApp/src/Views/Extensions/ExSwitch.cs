/*
 * Extends the standard switch with separate thumb and track colours for the on and off states,
 * held as bindable properties so styles and bindings can set them. On Android,
 * ViewExtensionRegistry maps this type to ExSwitchHandler. The class also carries a dispose flag
 * that subclasses can read.
 */
using Microsoft.Maui.Graphics;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// スイッチ拡張
/// </summary>
public class ExSwitch : Switch, IDisposable
{
    /// <summary>
    /// オン時のサムの色
    /// </summary>
    public static readonly BindableProperty OnThumbColorProperty = ExBindableProperty.Create<ExSwitch, Color>(nameof(OnThumbColor));

    /// <summary>
    /// オフ時のサムの色
    /// </summary>
    public static readonly BindableProperty OffThumbColorProperty = ExBindableProperty.Create<ExSwitch, Color>(nameof(OffThumbColor));

    /// <summary>
    /// オン時の枠の色
    /// </summary>
    /// <remarks>オン時のサムと同じ色を指定する。</remarks>
    public static readonly BindableProperty OnBackColorProperty = ExBindableProperty.Create<ExSwitch, Color>(nameof(OnBackColor));

    /// <summary>
    /// オフ時の枠の色
    /// </summary>
    /// <remarks>オフ時のサムと同じ色を指定する。</remarks>
    public static readonly BindableProperty OffBackColorProperty = ExBindableProperty.Create<ExSwitch, Color>(nameof(OffBackColor));

    /// <summary>
    /// オン時のサムの色
    /// </summary>
    public Color OnThumbColor
    {
        get
        {
            // GetValue returns whatever the bindable property holds, so an unset colour comes back
            // as the default given to ExBindableProperty.Create.
            return (Color)GetValue(OnThumbColorProperty);
        }
        set
        {
            SetValue(OnThumbColorProperty, value);
        }
    }

    /// <summary>
    /// オフ時のサムの色
    /// </summary>
    public Color OffThumbColor
    {
        get
        {
            return (Color)GetValue(OffThumbColorProperty);
        }
        set
        {
            SetValue(OffThumbColorProperty, value);
        }
    }

    /// <summary>
    /// オン時の枠の色
    /// </summary>
    /// <remarks>オン時のサムと同じ色を指定する。</remarks>
    public Color OnBackColor
    {
        get
        {
            return (Color)GetValue(OnBackColorProperty);
        }
        set
        {
            SetValue(OnBackColorProperty, value);
        }
    }

    /// <summary>
    /// オフ時の枠の色
    /// </summary>
    /// <remarks>オフ時のサムと同じ色を指定する。</remarks>
    public Color OffBackColor
    {
        get
        {
            return (Color)GetValue(OffBackColorProperty);
        }
        set
        {
            SetValue(OffBackColorProperty, value);
        }
    }

    /// <summary>
    /// 解放済みかどうか
    /// </summary>
    protected bool IsDisposed { get; private set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExSwitch()
    {
    }

    /// <summary>
    /// 解放
    /// </summary>
    /// <param name="disposing">解放イベント中</param>
    protected virtual void Dispose(bool disposing)
    {
        // Dispose only flips IsDisposed on the first call; later calls do nothing, and the
        // disposing flag is not consulted. Subclasses can override this to release their own
        // resources.
        if (IsDisposed == false)
        {
            IsDisposed = true;
        }
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        // SuppressFinalize follows the standard dispose pattern, so a finalizer added in a
        // subclass does not also run once Dispose has been called.
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
