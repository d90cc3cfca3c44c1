/*
 * Android web view handler that swaps in ExWebkitWebView as the native view and installs custom
 * web view and chrome clients after the base connection. ExWebkitWebView sets up the WebKit
 * settings, extends the user agent and exposes itself to page scripts as jukenKisoApp. A script
 * call to postMessage is sent back to the ExWebView element through the handler, which the view
 * holds only weakly.
 */
using System.Collections.Generic;

using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;

using Java.Interop;

using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

using jp.co.zenvilia.KzemiApiClient.Debugs;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;

using System;

namespace jp.co.zenvilia.JukenKisoApp.Platforms.Android.Views.Extensions;

public class ExWebViewHandler : WebViewHandler
{
    protected KzemiDebugger Debugger { get; private set; }
    public ExWebViewHandler() : base(PropertyMapper, CommandMapper)
    {
        Debugger = KzemiDebugger.Get(this);
    }

    public ExWebViewHandler(IPropertyMapper mapper, CommandMapper commandMapper) : base(mapper, commandMapper)
    {
        Debugger = KzemiDebugger.Get(this);
    }

    protected override global::Android.Webkit.WebView CreatePlatformView()
    {
        return new ExWebkitWebView(this, Context)
        {
            LayoutParameters = new ViewGroup.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.MatchParent)
        };
    }

    protected override void ConnectHandler(global::Android.Webkit.WebView platformView)
    {
        base.ConnectHandler(platformView);
        // These are set after base.ConnectHandler, so they are the clients in place once
        // connecting finishes.
        PlatformView.SetWebViewClient(new ExWebViewClient(this));
        PlatformView.SetWebChromeClient(new ExWebChromeClient(this));
    }

    protected override void DisconnectHandler(global::Android.Webkit.WebView platformView)
    {
        base.DisconnectHandler(platformView);
    }

    public new static IPropertyMapper<ExWebView, ExWebViewHandler> PropertyMapper = new PropertyMapper<ExWebView, ExWebViewHandler>(WebViewHandler.Mapper)
    {
        ["Source"] = MapSource,
    };
}

public class ExWebkitWebView : MauiWebView
{
    /// <summary>
    /// A weak reference lets the handler be collected while the native view still exists, so each
    /// use goes through TryGetTarget.
    /// </summary>
    protected readonly WeakReference<IWebViewHandler> _handler;
    protected KzemiDebugger Debugger { get; private set; }

    public ExWebkitWebView(WebViewHandler handler, Context context) : base(handler, context)
    {
        Debugger = KzemiDebugger.Get(this);

        // キャッシュ削除
        ClearCache(true);

        _handler = new WeakReference<IWebViewHandler>(handler);
        Settings.JavaScriptEnabled = true;

        Settings.SetSupportMultipleWindows(true);

        // Androidはデフォルトがモバイル版相当でスマホからの错铤が見切れるため、Web版相当にするために偽装する

        var userAgentString = new List<string>
        {
            Settings?.UserAgentString ?? string.Empty
        };

        // Tokens are appended only when the default string lacks them, then joined with spaces; a
        // default already containing Chrome/ only gets the app token added at the end.
        if (!userAgentString[0].Contains("Chrome/"))
        {
            userAgentString.Add("Chrome/64.0.3282.137");
        }

        if (!userAgentString[0].Contains("JukenKisoApp sakusuta"))
        {
            userAgentString.Add("JukenKisoApp sakusuta");
        }

        Settings.UserAgentString = string.Join(" ", userAgentString);
        Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;

        Settings.SetAppCacheEnabled(true);
        Settings.DomStorageEnabled = true;
        Settings.AllowFileAccessFromFileURLs = false;
        Settings.AllowUniversalAccessFromFileURLs = false;

        // ダブルタップでの拡大縮小を許可する
        Settings.BuiltInZoomControls = true;
        // ズーム時の画面端の縦線を表示しない
        Settings.DisplayZoomControls = false;

        // Page scripts reach this object as window.jukenKisoApp; only methods marked
        // JavascriptInterface, here postMessage, are callable from them.
        AddJavascriptInterface(this, "jukenKisoApp");
    }

    /// <summary>
    /// Gives both the handler and its ExWebView when the handler is still alive and attached to
    /// one; otherwise returns false with both outs null.
    /// </summary>
    protected bool TryGetHandler(out ExWebViewHandler handler, out ExWebView webView)
    {
        if (_handler is not null && _handler.TryGetTarget(out var iHandler) && iHandler is ExWebViewHandler h)
        {
            if (h.VirtualView is ExWebView tempWebView)
            {
                handler = h;
                webView = tempWebView;
                return true;
            }
        }

        handler = null!;
        webView = null!;
        return false;
    }

    [JavascriptInterface, Export("postMessage")]
    public void postMessage(string? value)
    {
        if (_handler.TryGetTarget(out IWebViewHandler? handler))
        {
            var nativeWebView = handler.VirtualView;
            if (nativeWebView is ExWebView exWebView)
            {
                // WebView calls interface methods on a background thread, so Post moves
                // OnMessagePosted onto the view's UI thread.
                Post(() => { exWebView.OnMessagePosted(value); });
            }
        }
    }
}
