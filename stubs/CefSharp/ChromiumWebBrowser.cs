// Stand-in for CefSharp.WinForms.ChromiumWebBrowser, the embedded Chromium browser control, which
// can't be had here. A plain WinForms control: it keeps its address, the bound objects and its
// handlers, raises the load events for the main frame, writes every script it is given to standard
// output as "[browser] <script>" and keeps it in Scripts. It runs no JavaScript and draws only its background.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly StubBrowser browser;
        private bool loadPending = true;

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            browser = new StubBrowser(this);
        }

        public string Address { get; private set; }
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        /// <summary>Every script handed to the browser, in order (read by tests).</summary>
        public List<string> Scripts { get; } = new List<string>();
        /// <summary>True once ShowDevTools was called.</summary>
        public bool DevToolsShown { get; set; }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<TitleChangedEventArgs> TitleChanged;

        public IBrowser GetBrowser() => browser;

        public void Load(string url)
        {
            Address = url;
            loadPending = true;
            if (IsHandleCreated) PostLoad();
        }

        public Task LoadUrlAsync(string url)
        {
            Load(url);
            return Task.CompletedTask;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (loadPending) PostLoad();
        }

        // A real load finishes later, so the events are posted to the UI thread.
        private void PostLoad()
        {
            loadPending = false;
            BeginInvoke(new Action(() =>
            {
                LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(browser, false, false, true));
                TitleChanged?.Invoke(this, new TitleChangedEventArgs(Address));
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(browser, browser.MainFrame, 200));
                LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(browser, false, false, false));
            }));
        }

        internal void RecordScript(string script)
        {
            lock (Scripts) Scripts.Add(script);
            Console.WriteLine("[browser] " + script);
        }

        private class StubBrowser : IBrowser
        {
            public StubBrowser(ChromiumWebBrowser owner) { MainFrame = new StubFrame(owner); }
            public IFrame MainFrame { get; }
        }

        private class StubFrame : IFrame
        {
            private readonly ChromiumWebBrowser owner;
            public StubFrame(ChromiumWebBrowser owner) { this.owner = owner; }
            public bool IsMain => true;
            public string Url => owner.Address;
            public void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1) => owner.RecordScript(code);
        }
    }
}
