namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// ContentView拡張
/// </summary>
public class ExContentView : ContentView, IDisposable
{
    /// <summary>
    /// 解放済みかどうか
    /// </summary>
    protected bool IsDisposed { get; private set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExContentView()
    {
    }

    /// <summary>
    /// 解放
    /// </summary>
    /// <param name="disposing">解放イベント中</param>
    protected virtual void Dispose(bool disposing)
    {
        // Only the flag is set; subclasses release their own resources before calling the base.
        if (IsDisposed == false)
        {
            IsDisposed = true;
        }
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
