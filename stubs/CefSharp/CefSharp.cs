// Stand-in for CefSharp (namespace CefSharp), the embedded Chromium browser, which can't be had here.
// A plain stand-in: only the types and members the code uses, with the library's signatures.
// It runs no JavaScript; see ChromiumWebBrowser.cs for what it does instead.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    /// <summary>Global settings; only kept.</summary>
    public static class CefSharpSettings
    {
        public static bool WcfEnabled { get; set; }
    }

    /// <summary>Options of a bound object.</summary>
    public class BindingOptions
    {
        public static BindingOptions DefaultBinder => new BindingOptions();
    }

    /// <summary>Keeps the objects bound to the page under their names.</summary>
    public class JavascriptObjectRepository
    {
        /// <summary>The registered objects by name (read by tests).</summary>
        public Dictionary<string, object> Objects { get; } = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            Objects[name] = objectToBind;
        }

        public bool IsBound(string name) => Objects.ContainsKey(name);
    }

    public interface IWebBrowser
    {
        string Address { get; }
        ILifeSpanHandler LifeSpanHandler { get; set; }
        IContextMenuHandler MenuHandler { get; set; }
        void Load(string url);
        IBrowser GetBrowser();
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }

    public interface IFrame
    {
        bool IsMain { get; }
        string Url { get; }
        void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1);
    }

    public interface IPopupFeatures { }
    public interface IWindowInfo { }
    public interface IBrowserSettings { }
    public interface IContextMenuParams { }

    public interface IMenuModel
    {
        int Count { get; }
        bool Clear();
    }

    public interface IRunContextMenuCallback
    {
        void Cancel();
        void Continue(CefMenuCommand commandId, CefEventFlags eventFlags);
    }

    public enum WindowOpenDisposition { Unknown, CurrentTab, SingletonTab, NewForegroundTab, NewBackgroundTab, NewPopup, NewWindow, SaveToDisk, OffTheRecord, IgnoreAction }

    public enum CefMenuCommand { NotFound = -1, Back = 100, Forward = 101, Reload = 102, StopLoad = 104, Undo = 110, Redo = 111, Cut = 112, Copy = 113, Paste = 114, Delete = 115, SelectAll = 116, Print = 131, ViewSource = 132, UserFirst = 26500, UserLast = 28500 }

    [Flags]
    public enum CefEventFlags { None = 0, CapsLockOn = 1, ShiftDown = 2, ControlDown = 4, AltDown = 8, LeftMouseButton = 16, MiddleMouseButton = 32, RightMouseButton = 64 }

    /// <summary>Browser life span events (popups, closing).</summary>
    public interface ILifeSpanHandler
    {
        bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
    }

    /// <summary>Context menu events.</summary>
    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
        bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame, int httpStatusCode)
        {
            Browser = browser; Frame = frame; Url = frame.Url; HttpStatusCode = httpStatusCode;
        }
        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public string Url { get; }
        public int HttpStatusCode { get; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(IBrowser browser, bool canGoBack, bool canGoForward, bool isLoading)
        {
            Browser = browser; CanGoBack = canGoBack; CanGoForward = canGoForward; IsLoading = isLoading;
        }
        public IBrowser Browser { get; }
        public bool CanGoBack { get; }
        public bool CanGoForward { get; }
        public bool IsLoading { get; }
    }

    public class TitleChangedEventArgs : EventArgs
    {
        public TitleChangedEventArgs(string title) { Title = title; }
        public string Title { get; }
    }

    /// <summary>The extension methods the code calls on a browser control.</summary>
    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script)
        {
            browser.GetBrowser().MainFrame.ExecuteJavaScriptAsync(script);
        }

        public static void ShowDevTools(this IWebBrowser browser)
        {
            if (browser is WinForms.ChromiumWebBrowser c) c.DevToolsShown = true;
        }
    }
}
