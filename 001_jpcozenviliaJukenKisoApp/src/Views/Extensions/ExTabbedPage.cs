/*
 * Turns the page's appear and disappear events into paired OnResume and OnSleep hooks for
 * subclasses, and adds ways to select a tab by index or by page. IsRunning records which hook ran
 * last, so neither fires twice in a row. Both hooks are held back until the page has appeared
 * once, and while a modal page is open. IsInit stays true until the first hook runs.
 */
using Microsoft.Maui.Graphics;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions;

/// <summary>
/// タブページ拡張
/// </summary>
public class ExTabbedPage : TabbedPage, IDisposable
{
    #region インスタンス変数

    /// <summary>
    /// OnAppearingが完了済み
    /// </summary>
    bool IsDoneFirstAppearing = false;

    /// <summary>
    /// 解放済みかどうか
    /// </summary>
    protected bool IsDisposed { get; private set; }

    /// <summary>
    /// 初期化中かどうか
    /// </summary>
    public bool IsInit { get; private set; } = true;

    #endregion インスタンス変数

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExTabbedPage()
    {
    }

    /// <summary>
    /// 強制的にページ番号を指定
    /// </summary>
    /// <param name="index">ページ番号</param>
    /// <remarks>OSの再起動などで予期パス表示が正常に表示されない場合などに、暫定的に指定するものです。</remarks>
    public void SetCurrentPage(int index)
    {
        // The index is clamped to the child range: with three children, -2 selects the first tab
        // and 5 the third. With no children it ends at -1, but the count check below then skips
        // the assignment.
        if(index < 0)
        {
            index = 0;
        }
        if(index > Children.Count -1)
        {
            index = Children.Count - 1;
        }

        if (Children.Count > 0 && CurrentPage != Children[index])
        {
            CurrentPage = Children[index];
        }
    }

    /// <summary>
    /// 強制的にページを指定
    /// </summary>
    /// <param name="page">ページ</param>
    public void SetCurrentPage(Page page)
    {
        // Matches either a direct child, or a NavigationPage whose current page is the target; in
        // the second case the wrapping NavigationPage is selected. A page found nowhere leaves the
        // selection unchanged.
        if(CurrentPage == page)
        {
            return;
        }

        if (Children.Count > 0)
        {
            foreach (var children in Children)
            {
                if(children == page)
                {
                    CurrentPage = children;
                }
                else if(children is NavigationPage np)
                {
                    if(np.CurrentPage == page)
                    {
                        CurrentPage = np;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 再開処理
    /// </summary>
    protected virtual void OnResume()
    {
    }

    /// <summary>
    /// サスペンド処理
    /// </summary>
    protected virtual void OnSleep()
    {
    }

    /// <summary>
    /// 実行中かどうか
    /// </summary>
    public bool IsRunning { get; private set; } = false;

    /// <inheritdoc/>
    protected sealed override void OnAppearing()
    {
        // OnAppearing and OnDisappearing are sealed, so subclasses hook into OnResume and OnSleep
        // instead. The flag set here lets the public Invoke methods act only after the first
        // appearance.
        base.OnAppearing();
        IsDoneFirstAppearing = true;
        InvokeOnResume();
    }

    /// <inheritdoc/>
    protected sealed override void OnDisappearing()
    {
        base.OnDisappearing();
        InvokeOnSleep();
    }

    /// <summary>
    /// OnResume呼び出し
    /// </summary>
    public void InvokeOnResume()
    {
        if (IsDoneFirstAppearing)
        {
            // A null Navigation or ModalStack makes the comparison false, so nothing runs. The
            // same holds while any modal page is on the stack.
            if (Navigation?.ModalStack?.Count == 0 && IsRunning == false)
            {
                OnResume();
                IsRunning = true;
                IsInit = false;
            }
        }
    }

    /// <summary>
    /// OnSleep呼び出し
    /// </summary>
    public void InvokeOnSleep()
    {
        if (IsDoneFirstAppearing)
        {
            if (Navigation?.ModalStack?.Count == 0 && IsRunning)
            {
                OnSleep();
                IsRunning = false;
                IsInit = false;
            }
        }
    }

    /// <summary>
    /// 解放
    /// </summary>
    /// <param name="disposing">解放イベント中</param>
    protected virtual void Dispose(bool disposing)
    {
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
