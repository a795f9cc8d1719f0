/*
 * Hosts a Chromium browser in a form with a toolbar, and relays element picks from web pages to
 * another window. When choose mode is on, picker scripts are injected into each loaded page and
 * each child frame. The page calls back through JSEvent, and FormWeb forwards each result to
 * mainWindowHandle with a synchronous SendMessage that carries an operation code and a JSON
 * payload. The form also keeps its own list of visited URLs, which drives the back, forward and
 * history views. OpenPageSelf makes popup requests load in the same browser instead of a new
 * window.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValraNia.TWinControls;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json.Linq;
using System.Collections;

namespace ValraNia.Selector
{
    /// <summary>
    /// 网页窗体
    /// </summary>
    public partial class FormWeb : Form
    {
        /// <summary>
        /// Message number used in every SendMessage to the main window; the OP_ constants below go
        /// into WebChooseParam.operate to say which kind of result the JSON in data holds.
        /// </summary>
        public const int MSG_WEB_PICKER = 2200;
        public const int OP_SCREENSHOT = 1;
        public const int OP_ELEMENT_CHOOSED = 2;
        public const int OP_CHOOSE_SIMILAR_DONE = 3;
        public const int OP_TARGET_VALIDATED = 4;
        /// <summary>
        /// Win32 SendMessage blocks until the target window has handled the message, so the
        /// marshalled WebChooseParam is still valid while the receiver reads it.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SendMessage(System.IntPtr hWnd, int Msg, int wParam, ref WebChooseParam lParam);
        /// <summary>
        /// Window that receives picker results; it stays IntPtr.Zero when the parameterless
        /// constructor is used.
        /// </summary>
        private IntPtr mainWindowHandle = IntPtr.Zero;
        public ChromiumWebBrowser webview;
        private string title = null;
        JSEvent jsEvent = null;
        private string url = string.Empty;
        /// <summary>
        /// Normalized URLs of completed page loads, added in step with history so that both lists
        /// share indices. A URL is only added the first time it is seen.
        /// </summary>
        private ArrayList record = new ArrayList();
        /// <summary>
        /// Hashtable entries with keys "url" (the raw main-frame URL), "title" and "time", parallel
        /// to record.
        /// </summary>
        private ArrayList history = new ArrayList();
        private Panel panelHistory = null;
        private Panel layer = null;
        /// <summary>
        /// Offset from the newest record entry used by back and forward: 0 is the newest, -1 the
        /// one before it, and it never rises above 0.
        /// </summary>
        private int index = 0;
        private bool inChooseMode = false;
        private bool chooseSimilar = false;
        /// <summary>
        /// Reused for the element and screenshot messages, so operate and data from an earlier send
        /// remain until they are overwritten.
        /// </summary>
        private WebChooseParam param;
        string currentNodeXmlForSimilar = string.Empty;
        /// <summary>
        /// Leaves webview and layer null; members that touch them depend on the two-argument
        /// constructor.
        /// </summary>
        public FormWeb()
        {
            InitializeComponent();
        }
        public FormWeb(IntPtr handle, string url)
        {
            InitializeComponent();
            mainWindowHandle = handle;
            //导航高亮背景层
            layer = new Panel();
            layer.Width = 34;
            layer.Height = 34;
            layer.Top = 5;
            layer.BackColor = Color.FromArgb(224, 224, 224);
            split.Panel1.Controls.Add(layer);
            layer.Visible = false;
            //浏览器及事件
            this.url = url;
            // Only this one host prefix gets a scheme added; any other URL without a scheme is
            // passed to the browser unchanged.
            if (url.StartsWith("www.baidu.com")) url = "https://" + url;
            webview = new ChromiumWebBrowser(url);
            this.Text = "闪电浏览器";
            txtUrl.Text = url;
            CefSharpSettings.WcfEnabled = true;
            jsEvent = new JSEvent(this);
            // Page scripts reach the JSEvent methods through the name registered here; a new
            // JSEvent is registered for each new browser.
            webview.JavascriptObjectRepository.Register("winForm", jsEvent);
            split.Panel2.Controls.Add(webview);
            webview.Dock = DockStyle.Fill;
            // Popup requests are routed back into this same browser.
            webview.LifeSpanHandler = new OpenPageSelf();
            webview.FrameLoadEnd += Webview_FrameLoadEnd;
            webview.TitleChanged += Webview_TitleChanged;
            webview.LoadingStateChanged += Webview_LoadingStateChanged;

        }
        //页面加载完成
        private void Webview_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            // When the event is raised off the UI thread, the handler re-posts itself through
            // BeginInvoke and returns, so the body below only runs on the form's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Webview_LoadingStateChanged(sender, e)));
                return;
            }
            // Loading has just finished in choose mode, so the picker scripts are injected again
            // into the new page. The similar-choice globals are then set or cleared to match the
            // stored flag.
            if (!e.IsLoading && inChooseMode)
            {
                initRPA();
                if (chooseSimilar)
                {
                    webview.ExecuteScriptAsync("chooseSimilar=true;bindElements=[];");
                    // Double quotes in the XML become single quotes so the text can sit inside the
                    // double-quoted JavaScript string literal.
                    webview.ExecuteScriptAsync("window.nodexml=\"" + currentNodeXmlForSimilar.Replace("\"", "'") + "\";");
                }
                else
                {
                    webview.ExecuteScriptAsync("chooseSimilar=false;");
                }
            }
            //加载完成并记录访问过的地址
            if (!e.IsLoading)
            {
                string url = e.Browser.MainFrame.Url;
                url = url.Replace("https", "http").Trim().TrimEnd('/');
                url = url.Replace("http://www", "www");
                if (!record.Contains(url) && !record.Contains("http://" + url))
                {
                    record.Add(url);
                    Hashtable entry = new Hashtable();
                    entry.Add("url", e.Browser.MainFrame.Url);
                    // The title stored here is whatever TitleChanged last saw, so it can belong to
                    // an earlier page if the new title has not arrived yet.
                    entry.Add("title", title);
                    entry.Add("time", DateTime.Now);
                    history.Add(entry);
                }
                this.txtUrl.Text = e.Browser.MainFrame.Url;
            }
        }
        //标题改变
        private void Webview_TitleChanged(object sender, TitleChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Webview_TitleChanged(sender, e)));
                return;
            }
            // Repeats of the same non-empty title are ignored, so the scripts are not re-injected
            // for them.
            if (!string.IsNullOrEmpty(title) && title.Equals(e.Title)) return;
            title = e.Title;
            if (inChooseMode)
            {
                initRPA();
            }
        }

        //框架加载完成
        private void Webview_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // The main frame gets its scripts through initRPA; only child frames get the iframe
            // variants here.
            if (!e.Frame.IsMain)
            {
                e.Frame.ExecuteJavaScriptAsync(Resource.init_cefsharp_iframe);
                e.Frame.ExecuteJavaScriptAsync(Resource.init_event_iframe);
            }
        }
        public void WebviewFocus()
        {
            webview.Focus();
        }
        /// <summary>
        /// Only stores the flag and XML for the next load to apply; the XML is kept only when the
        /// flag is true, so a false call leaves the previous XML in place.
        /// </summary>
        public void SetChooseSimilar(bool chooseSimilar,string xml)
        {
            this.chooseSimilar = chooseSimilar;
            if (this.chooseSimilar)
            {
                this.currentNodeXmlForSimilar = xml;
            }
        }
        /// <summary>
        /// Applies similar-choice mode at once to the page that is already loaded, unlike
        /// SetChooseSimilar, which waits for the next load.
        /// </summary>
        public void InitChooseSimilar(string xml)
        {
            runJavascript("chooseSimilar=true;bindElements=[];");
            runJavascript("window.nodexml=\""+xml.Replace("\"", "'")+"\";");
            currentNodeXmlForSimilar = xml;
        }
        public void SetChooseMode(bool mode)
        {
            this.inChooseMode = mode;
        }
        /// <summary>
        /// 判断url地址是否已记录
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private bool urlInHistory(string url)
        {
            // Compares against the raw URL stored in each entry, not the normalized form kept in
            // record.
            foreach (Hashtable ht in history)
            {
                if (ht["url"].Equals(url))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 导航到指定url(C#调用)
        /// </summary>
        /// <param name="url"></param>
        public void navigateTo(string url)
        {
            // When the target matches the last recorded URL, the page is not reloaded. The scripts
            // are re-injected only if a main window exists to receive results.
            if (!needToNavigate(url))
            {
                if (mainWindowHandle != IntPtr.Zero) initRPA();
                webview.Focus();
            }
            else
            {
                split.Panel2.Controls.Clear();
                if (url.StartsWith("www.baidu.com")) url = "https://" + url;
                CefSharpSettings.WcfEnabled = true;
                //保存原来的tag
                int tagType = 0;
                if (webview != null && webview.Tag != null)
                {
                    tagType = (int)webview.Tag;
                }
                // The old browser is disposed and a new one is built with the same handlers and JS
                // object, rather than loading the URL into the existing browser.
                if (webview != null) webview.Dispose();
                webview = new ChromiumWebBrowser(url);
                jsEvent = new JSEvent(this);
                webview.JavascriptObjectRepository.Register("winForm", jsEvent);
                split.Panel2.Controls.Clear();
                split.Panel2.Controls.Add(webview);
                webview.Dock = DockStyle.Fill;
                webview.Tag = tagType;
                webview.LifeSpanHandler = new OpenPageSelf();
                webview.FrameLoadEnd += Webview_FrameLoadEnd;
                webview.TitleChanged += Webview_TitleChanged;
                webview.LoadingStateChanged += Webview_LoadingStateChanged;
                this.Text = "闪电浏览器";
                txtUrl.Text = url;
                webview.Focus();
            }
        }
        /// <summary>
        /// Returns the trimmed address box text, which each finished load sets to the main-frame
        /// URL.
        /// </summary>
        public string currentUrl()
        {
            return txtUrl.Text.Trim();
        }
        private void FormWeb_Load(object sender, EventArgs e)
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            // Fixes the top bar at 50 pixels. The address box is moved into panelUrl and loses its
            // own border, so the panel's border frames it. With a 1978-pixel bar, panelUrl is 1598
            // wide, txtUrl 1524, picGO sits at 1866 and picSetup at 1926.
            split.SplitterDistance = 50;
            panelUrl.Left = 240;
            panelUrl.Top = 0;
            panelUrl.Width = split.Panel1.Width - 380;
            panelUrl.Height = 40;
            panelUrl.BackColor = Color.FromArgb(244, 244, 244);
            panelUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            txtUrl.Width = split.Panel1.Width - 454;
            txtUrl.AutoSize = false;
            txtUrl.Height = 30;
            txtUrl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            panelUrl.Controls.Add(txtUrl);
            txtUrl.Left = 2;
            txtUrl.Top = 8;

            picGO.Left = split.Panel1.Width - 112;
            picSetup.Left = picGO.Left + 60;
            webview.Focus();
        }


        /// <summary>
        /// 初始化RPA
        /// </summary>
        public void initRPA()
        {
            // Injects the main-frame picker and event scripts, then blocks the calling thread for
            // 500 ms before handing focus back to the browser.
            runJavascript(Resource.init_cefsharp);
            runJavascript(Resource.init_event);
            System.Threading.Thread.Sleep(500);
            webview.Focus();
        }
        /// <summary>
        /// 执行JS
        /// </summary>
        /// <param name="js"></param>
        public void runJavascript(string js)
        {
            // Runs asynchronously in the main frame only; the call returns no result.
            webview.GetBrowser().MainFrame.ExecuteJavaScriptAsync(js);
        }
     

        /// <summary>
        /// 元素选择完成
        /// </summary>
        /// <param name="xpath"></param>
        /// <param name="label"></param>
        public void elementChoosed(string xpath, string label)
        {
            // Sends {"xpath":..., "label":...} to the main window as an element-chosen result.
            param.operate = OP_ELEMENT_CHOOSED;
            JObject json = new JObject();
            json.Add("xpath", xpath);
            json.Add("label", label);
            param.data = json.ToString();
            SendMessage(mainWindowHandle, MSG_WEB_PICKER, 0, ref param);
        }
        /// <summary>
        /// 截图
        /// </summary>
        /// <param name="body_x"></param>
        /// <param name="body_y"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void screenshot(int body_x, int body_y, int x, int y, int width, int height)
        {
            // Sends the page-body offset and the element rectangle, all in page coordinates as
            // given by the script, so the main window can take the capture.
            param.operate = OP_SCREENSHOT;
            JObject json = new JObject();
            json.Add("body_x", body_x);
            json.Add("body_y", body_y);
            json.Add("x", x);
            json.Add("y", y);
            json.Add("width", width);
            json.Add("height", height);
            param.data = json.ToString();
            SendMessage(mainWindowHandle, MSG_WEB_PICKER, 0, ref param);
        }
        /// <summary>
        /// 截图完成
        /// </summary>
        /// <param name="img_name"></param>
        public void screenshotDone(string img_name, string app_path)
        {
            Console.WriteLine("********-->SIMILAR:" + this.chooseSimilar.ToString());
            // The placeholder tokens are replaced with the image name and app path. Backslashes in
            // the path are doubled so a Windows path survives inside the single-quoted JavaScript
            // string.
            string js = @"tempdiv.style.display = 'block';
                          selflag.style.display = 'block';
                          generatePathNodes('OIMGOPATH','XAPPPATHX');";
            runJavascript(js.Replace("OIMGOPATH", img_name).Replace("XAPPPATHX", app_path.Replace("\\", "\\\\")));

        }
        /// <summary>
        /// 取消pick模式
        /// </summary>
        public void clearChooseMode()
        {
            // Runs the cleanup script and turns choose mode off, so later loads stop injecting the
            // picker.
            runJavascript(Resource.clear_event);
            this.inChooseMode = false;
        }
        public void chooseSimilarDone(int count)
        {
            param.operate = OP_CHOOSE_SIMILAR_DONE;
            // Built by concatenation; this is valid JSON because count is an int, for example 5
            // gives {"count":5}.
            param.data = "{\"count\":" + count + "}";
            SendMessage(mainWindowHandle, MSG_WEB_PICKER, 0, ref param);
        }
        /// <summary>
        /// 跳转到指定网页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picGO_Click(object sender, EventArgs e)
        {
            // Navigation is skipped when the trimmed text matches the last recorded URL. The
            // browser still regains focus and any history panel stays open.
            if (!string.IsNullOrEmpty(txtUrl.Text.Trim()))
            {

                if (needToNavigate(txtUrl.Text.Trim()))
                {
                    webview.LoadUrlAsync(txtUrl.Text);
                    BtnClose_Click(this, null);
                }
                webview.Focus();
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picRefresh_Click(object sender, EventArgs e)
        {
            // Always reloads, without the duplicate check that GO and Enter use, and closes any
            // open history panel.
            webview.LoadUrlAsync(txtUrl.Text.Trim());
            webview.Focus();
            BtnClose_Click(this, null);
        }

        /// <summary>
        /// All hover handlers share the single layer panel, so only one icon is highlighted at a
        /// time.
        /// </summary>
        private void picRefresh_MouseEnter(object sender, EventArgs e)
        {
            picRefresh.BackColor = Color.FromArgb(224, 224, 224);
            layer.Visible = true;
            layer.Left = picRefresh.Left - 5;
        }

        private void picRefresh_MouseLeave(object sender, EventArgs e)
        {
            picRefresh.BackColor = Color.White;
            layer.Visible = false;
        }

        private void picGO_MouseEnter(object sender, EventArgs e)
        {
            picGO.BackColor = Color.FromArgb(224, 224, 224);
            layer.Visible = true;
            layer.Left = picGO.Left - 5;
        }

        private void picGO_MouseLeave(object sender, EventArgs e)
        {
            picGO.BackColor = Color.White;
            layer.Visible = false;
        }
        //判断URL是否需要跳转
        private bool needToNavigate(string url)
        {
            bool navigate = true;
            if (record.Count > 0)
            {
                string last = record[record.Count - 1].ToString();
                last = last.Replace("https", "http").TrimEnd('/');
                string newUrl = url.Replace("https", "http").TrimEnd('/');
                if (last.Equals(newUrl)) navigate = false;
            }
            return navigate;
        }
        private void txtUrl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the address box behaves like clicking GO.
            if (e.KeyCode == Keys.Return && !string.IsNullOrEmpty(txtUrl.Text.Trim()))
            {
                if (needToNavigate(txtUrl.Text.Trim()))
                {
                    webview.LoadUrlAsync(txtUrl.Text);
                    BtnClose_Click(this, null);
                }
                webview.Focus();
            }
        }
        /// <summary>
        /// 显示访问记录页
        /// </summary>
        public void showHistory()
        {
            // The panel object is reused if it exists and is rebuilt from scratch on every call,
            // so it always shows the current history list.
            if (panelHistory == null)
            {
                panelHistory = new Panel();//创建一个Panel面板组件
            }
            panelHistory.Controls.Clear();
            panelHistory.Dock = DockStyle.Fill;
            split.Panel2.Controls.Add(panelHistory);
            Label lab = new Label();
            lab.Text = "闪电浏览器浏览记录";
            lab.Font = new Font("宋体", 13, FontStyle.Bold);
            lab.Left = 20;
            lab.Top = 20;
            lab.AutoSize = true;
            panelHistory.Controls.Add(lab);
            for (int i = 0; i < history.Count; i++)
            {
                Hashtable ht = (Hashtable)history[i];
                Panel panel = new Panel();
                panel.Left = 20;
                // Each entry gets a 90-pixel card on a 100-pixel pitch below the heading; for
                // example, the third entry (i=2) starts at top 260.
                panel.Top = 60 + i * 100;
                panel.Width = panelHistory.Width - 40;
                panel.Height = 90;
                panel.BackColor = Color.FromArgb(244, 244, 244);
                panelHistory.Controls.Add(panel);
                Label label1 = new Label();
                label1.Text = Convert.ToString(ht["title"]);
                label1.AutoSize = true;
                label1.Left = 5;
                label1.Top = 5;
                panel.Controls.Add(label1);
                Label label2 = new Label();
                label2.Text = ht["url"].ToString();
                label2.AutoSize = true;
                label2.Left = 5;
                label2.Top = 35;
                panel.Controls.Add(label2);
                Label label3 = new Label();
                label3.Text = Convert.ToDateTime(ht["time"]).ToString("yyyy-MM-dd HH:mm:ss");
                label3.AutoSize = true;
                label3.Left = 5;
                label3.Top = 65;
                panel.Controls.Add(label3);
            }
            Button btnClose = new Button();
            btnClose.Text = "关闭";
            btnClose.AutoSize = true;
            btnClose.Top = 20;
            // Places the button flush with the right edge, with a 20-pixel margin.
            btnClose.Left = panelHistory.Width - 20 - btnClose.Width;
            panelHistory.Controls.Add(btnClose);
            btnClose.Click += BtnClose_Click;

            //置顶
            panelHistory.BringToFront();
            btnClose.BringToFront();
        }
        /// <summary>
        /// 关闭按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            if (panelHistory != null)
            {
                // The field is cleared so the next showHistory builds a new panel; navigation
                // handlers call this method to hide the history.
                split.Panel2.Controls.Remove(panelHistory);
                panelHistory = null;
            }
        }
        /// <summary>
        /// 窗体关闭前事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormWeb_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        //左键历史纪录菜单
        private void picSetup_Click(object sender, EventArgs e)
        {
            showHistory();
        }

        private void picSetup_MouseEnter(object sender, EventArgs e)
        {
            picSetup.BackColor = Color.FromArgb(224, 224, 224);
            layer.Visible = true;
            layer.Left = picSetup.Left - 5;
        }

        private void picSetup_MouseLeave(object sender, EventArgs e)
        {
            picSetup.BackColor = Color.White;
            layer.Visible = false;
        }

        private void picBack_Click(object sender, EventArgs e)
        {
            // Needs at least two recorded pages. For example, with 3 records and index 0, one step
            // back gives index -1, so i is 1 and history[1] is loaded. When i would fall below 0,
            // the decrement is undone.
            if (record.Count > 1)
            {
                index--;
                int i = record.Count - 1 + index;
                if (i >= 0)
                {
                    // Loading an already recorded URL adds no new entry, so the offset stays tied
                    // to the same list positions.
                    webview.LoadUrlAsync(((Hashtable)history[i])["url"].ToString());
                    txtUrl.Text = ((Hashtable)history[i])["url"].ToString();
                    BtnClose_Click(this, null);
                    webview.Focus();
                }
                else
                {
                    index++;
                }
            }
        }

        private void picBack_MouseEnter(object sender, EventArgs e)
        {
            picBack.BackColor = Color.FromArgb(224, 224, 224);
            layer.Visible = true;
            layer.Left = picBack.Left - 5;
        }

        private void picBack_MouseLeave(object sender, EventArgs e)
        {
            picBack.BackColor = Color.White;
            layer.Visible = false;
        }

        private void picForward_Click(object sender, EventArgs e)
        {
            // Forward can only move toward the newest entry: i must stay at or below Count-1,
            // which keeps index at or below 0, and an out-of-range step is undone.
            if (record.Count > 1)
            {
                index++;
                int i = record.Count - 1 + index;
                if (i >= 0 && i <= (record.Count - 1))
                {
                    webview.LoadUrlAsync(((Hashtable)history[i])["url"].ToString());
                    txtUrl.Text = ((Hashtable)history[i])["url"].ToString();
                    BtnClose_Click(this, null);
                    webview.Focus();
                }
                else
                {
                    index--;
                }
            }
        }

        private void picForward_MouseEnter(object sender, EventArgs e)
        {
            picForward.BackColor = Color.FromArgb(224, 224, 224);
            layer.Visible = true;
            layer.Left = picForward.Left - 5;
        }

        private void picForward_MouseLeave(object sender, EventArgs e)
        {
            picForward.BackColor = Color.White;
            layer.Visible = false;
        }
        public void saveSelector(string json,string app_path)
        {
            // The selector JSON is handed to ElementLib, and the name it returns is sent back. The
            // operation code is the same as for elementChoosed, but the data holds {"name":...}
            // instead of an xpath and a label.
            ElementLib lib = new ElementLib(mainWindowHandle,app_path);
            string name = lib.InsertSelector(json);
            WebChooseParam selectorParam = default(WebChooseParam);
            selectorParam.operate = OP_ELEMENT_CHOOSED;
            JObject j = new JObject();
            j.Add("name", name);
            selectorParam.data = j.ToString();
            SendMessage(mainWindowHandle, MSG_WEB_PICKER, 0, ref selectorParam);
        }
        public void ValidateTarget(string xpath)
        {
            // Puts the xpath into the validation script at its placeholder token and runs it in
            // the main frame.
            runJavascript(Resource.validate.Replace("PXPATHP", xpath));
        }
        public void ValidateSameListTarget(string xpath)
        {
            runJavascript(Resource.validate_samelist.Replace("PXPATHP", xpath));
        }
        public void TargetValidated()
        {
            // A local struct is used here, so the shared param field is left unchanged; the
            // payload is an empty JSON object.
            WebChooseParam param = default(WebChooseParam);
            param.operate = OP_TARGET_VALIDATED;
            param.data = "{}";
            SendMessage(mainWindowHandle, MSG_WEB_PICKER, 0, ref param);
        }
    }
    /// <summary>
    /// JS回调C#事件
    /// </summary>
    public class JSEvent
    {
        /// <summary>
        /// Holds the form that every call is forwarded to; each public method maps one page
        /// callback onto the FormWeb method of the same purpose.
        /// </summary>
        FormWeb web = null;
        public JSEvent(FormWeb web)
        {
            this.web = web;
        }       
        public void elementChoosed(string path, string label)
        {
            web.elementChoosed(path, label);
        }       
        public void chooseSimilarDone(int count)
        {
            web.chooseSimilarDone(count);
        }
        public void screenshot(int body_x, int body_y, int x, int y, int width, int height)
        {
            web.screenshot(body_x, body_y, x, y, width, height);
        }
        public void webviewFocus()
        {
            web.WebviewFocus();
        }
        public void saveSelector(string json, string app_path)
        {
            web.saveSelector(json, app_path);
        }
        public void targetValidated()
        {
            web.TargetValidated();
        }
    }
    internal class OpenPageSelf :CefSharp.ILifeSpanHandler
    {
        public bool DoClose(IWebBrowser browserControl, IBrowser browser)
        {
            // Returning false lets the browser close in the default way.
            return false;
        }

        public void OnAfterCreated(IWebBrowser browserControl, IBrowser browser)
        {
        }

        public void OnBeforeClose(IWebBrowser browserControl, IBrowser browser)
        {
        }

        /// <summary>
        /// The popup's URL is loaded into the current browser, and returning true cancels creation
        /// of the popup window, so links that open new windows stay in this form.
        /// </summary>
        public bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            newBrowser = null;
            var chromiumWebBrowser = (ChromiumWebBrowser)browserControl;
            chromiumWebBrowser.Load(targetUrl);
            return true;
        }
    }
}
