/*
 * Hosts the main client window: a custom title bar with search, buttons, a user panel and window
 * controls, above a CefSharp browser that shows the configured H5 page and exposes a "winForm"
 * object to it. On load a splash control covers the browser panel, and two background threads
 * start: one builds the path helper, directories and business objects and sets isDataLoaded last,
 * the other waits for serviceUrl and then creates ClassifyTasks on the UI thread. Requests reach
 * WndProc as custom window messages carrying a MsgParams; most go to MessageBLL, a few are
 * answered directly through JSBridge calls, and those needing business objects are dropped until
 * loading is done. Closing either hides to the tray or exits the process, depending on the
 * AboutClose setting in the user's config XML, while logout sets closeType so the form closes and
 * the login form returns.
 */
using CefSharp;
using CefSharp.WinForms;
using Microsoft.VisualBasic.Devices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ValraNia.BLL.Application;
using ValraNia.BLL.DataRecord;
using ValraNia.BLL.Flow;
using ValraNia.BLL.Global;
using ValraNia.BLL.Log;
using ValraNia.BLL.MessageHandler;
using ValraNia.BLL.OperateHelper;
using ValraNia.BLL.UserInfo;
using ValraNia.BLL.Variables;
using ValraNia.Controller;
using ValraNia.MagicBox.LoginAndRegister;
using ValraNia.MagicBox.Properties;
using ValraNia.MagicBox.Runner;
using ValraNia.MagicBox.Setting;
using ValraNia.Models;
using ValraNia.Runner;
using ValraNia.TWinControls.TWinPanel;
using ValraNia.TWinControls.WinformOrder;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace ValraNia.MagicBox
{
    public partial class MagicBoxForm : TWinControls.TWinForm.TWinBaseForm
    {
        /// <summary>
        /// Cursor offset inside the title panel at the moment the left button went down; subtracted
        /// from the screen cursor position while dragging.
        /// </summary>
        private Point mouseOff;
        /// <summary>
        /// True only between a left MouseDown and MouseUp on the title panel; gates the drag in
        /// panelTitle_MouseMove.
        /// </summary>
        private bool leftFlag;
        /// <summary>
        /// Window width computed by CaculateSize at construction; WindowsStateChanged uses it as
        /// the width budget when the window is restored.
        /// </summary>
        private int initWidth;
        /// <summary>
        /// Window state saved just before minimising, so a tray click can restore Normal or
        /// Maximized; starts as the default value, which is Normal.
        /// </summary>
        private FormWindowState formState = new FormWindowState();

        /// <summary>
        /// Stays empty when the H5Url app setting is missing, and the browser is then created with
        /// that empty address.
        /// </summary>
        private string htmlUrl = string.Empty;
        private ChromiumWebBrowser webView = null;
        private Javascript javascript = null;
        /// <summary>
        /// Logged-in account; set only by the constructor that takes a login response, so it stays
        /// null if the name/balance constructor is used alone.
        /// </summary>
        private LoginResponseModel accountData = null;
        /// <summary>
        /// Created lazily on the first mouse-enter of the user panel and reused afterwards; set
        /// back to null on logout.
        /// </summary>
        private OrderForm orderForm = null;
        /// <summary>
        /// Overwritten with the unmarshalled parameters by every WndProc branch that reads a
        /// MsgParams.
        /// </summary>
        private MsgParams jsParams = new MsgParams();
        /// <summary>
        /// Null until the InitVariables thread runs; the close and settings handlers build a
        /// fallback path under My Documents while it is still null.
        /// </summary>
        private PathHelper pathHelper = null;
        /// <summary>
        /// Empty until the InitVariables thread reads it from config; StartUpBackgroundTasks polls
        /// this field to know the helpers can be used.
        /// </summary>
        private string serviceUrl = string.Empty;

        /// <summary>
        /// All business objects below are built on the InitVariables background thread, so they are
        /// null until isDataLoaded becomes true.
        /// </summary>
        private ApplicationController appController = null;
        private ApplicationBLL appBussiness = null;
        private CustomOrderBLL orderBusiness = null;
        private FlowBLL flowBusiness = null;
        private VariablesBLL variableBusiness = null;
        private LogBLL logBusiness = null;
        private UserInfoBLL userInfoBusiness = null;
        private MessageBLL msgBusiness = null;
        /// <summary>
        /// Login window that is shown again, prefilled with the account, when the user logs out
        /// from this form.
        /// </summary>
        MagicBoxLoginByMobileCode mobileLoginFrm = null;

        /// <summary>
        /// Splash control covering the browser panel until the first FrameLoadEnd; null once it has
        /// been removed.
        /// </summary>
        private StartingUserControl ucStarting = null;
        /// <summary>
        /// Set to "relogin" only by the logout path, so FormClosing raises reloadEvent instead of
        /// applying the close setting.
        /// </summary>
        private string closeType = string.Empty;
        /// <summary>
        /// Operating system name plus a bitness suffix, filled in on load and sent with account
        /// info and app-run error reports.
        /// </summary>
        private string systemInfo = string.Empty;
        /// <summary>
        /// Set by the background loader after every business object exists; WndProc drops
        /// object-dependent messages while it is false.
        /// </summary>
        private bool isDataLoaded = false;

        #region 热键API
        /// <summary>
        /// 取消注册System wide hotkey  
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, uint id);

        /// <summary>
        /// 注册System wide hotkey  
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, uint id, uint fsModifiers, uint vk);
        #endregion

        /// <summary>
        /// Sizes the window from the screen, builds the controls, and turns on user painting; the
        /// other constructor chains to this one.
        /// </summary>
        public MagicBoxForm(string name, decimal balance)
        {
            int height;
            CaculateSize(out initWidth, out height);
            // The balance is formatted with two decimals, e.g. 5 becomes "5.00" and 0.5 becomes
            // "0.50". InitializeComponent picks a 48 or 96 pixel title bar from the measured name
            // height (twice the text height plus 8, e.g. 17 gives 42, so 48).
            InitializeComponent(initWidth, height, name, balance.ToString("#0.00"));

            // Together with WndProc ignoring WM_ERASEBKGND, these styles make the window paint
            // entirely in WM_PAINT without a separate background erase.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// 根据分辨率计算窗口大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void CaculateSize(out int width, out int height)
        {
            // Example: a working area 1920 wide gives 1536 × 845 (1536 × 0.55 = 844.8, rounded by
            // Convert.ToInt32); a 1280 wide area gives 1024, raised to the 1200 minimum, so 1200 ×
            // 660.
            int screenWidth = Utils.Utils.ScreenParameters.WorkingArea.Width;
            width = screenWidth * 4 / 5;
            width = width >= 1200 ? width : 1200;
            height = Convert.ToInt32(width * 0.55);
        }


        #region 集成数据刷新委托

        /// <summary>
        /// 重新加载界面Delegate
        /// </summary>
        public event Delegate.ReloadDelegate reloadEvent;

        /// <summary>
        /// 任务刷新Delegate
        /// </summary>
        public event Delegate.ReLoadTaskDelegate taskReLoadEvent;
        #endregion

        /// <summary>
        /// Stores the account and the login form, then shows the welcome dialog modally before this
        /// form is ever displayed.
        /// </summary>
        public MagicBoxForm(LoginResponseModel _accountData, MagicBoxLoginByMobileCode _mobileLoginFrm) : this(_accountData.data.name, _accountData.data.balance)
        {
            accountData = _accountData;
            mobileLoginFrm = _mobileLoginFrm;
            using (var welcomeForm = new MagicBoxWelcome(accountData))
            {
                welcomeForm.ShowDialog();
            }
            // PythonRunnerProcess.chooseFolderEvent is static, so this subscription keeps the form
            // referenced until the relogin branch of FormClosing removes it.
            PythonRunnerProcess.chooseFolderEvent += PythonRunnerProcess_chooseFolderEvent;
        }

        /// <summary>
        /// Wraps the runner's action in a MsgParams and sends it to this form's own handle, so the
        /// WM_CODE_CHOOSEFOLDER branch of WndProc invokes it from the window's message handling.
        /// </summary>
        private void PythonRunnerProcess_chooseFolderEvent(Action action)
        {
            MsgParams param = new MsgParams();
            param.action = action;
            Win32Helper.SendMessage(Handle, (int)MessageType.WM_CODE_CHOOSEFOLDER, 100, ref param);
        }

        /// <summary>
        /// Load order matters: the splash goes up before the browser, the browser must exist before
        /// InitVariables because MessageBLL and ClassifyTasks receive webView, and systemInfo is
        /// filled before any message can use it.
        /// </summary>
        private void MagicBoxForm_Load(object sender, EventArgs e)
        {
            // Disables the WinForms cross-thread access check for all controls in the process, so
            // handlers raised on worker or CEF threads can touch controls directly.
            Control.CheckForIllegalCrossThreadCalls = false;
            SetForm();
            InitUserControlWelcome();
            LoadWebView();
            GetSystemInfo();
            InitVariables();
            RunTask();
        }

        private void GetSystemInfo()
        {
            // The suffix reports the OS bitness, not the bitness of this process.
            if (Environment.Is64BitOperatingSystem)
            {
                systemInfo = (new ComputerInfo().OSFullName) + " 64位 ";
            }
            else
            {
                systemInfo = (new ComputerInfo().OSFullName) + " 32位 ";
            }
        }

        /// <summary>
        /// 添加欢迎界面用户控件
        /// </summary>
        private void InitUserControlWelcome()
        {
            // The splash fills the panel and is brought to front so it hides the browser added
            // next; Webview_FrameLoadEnd removes it.
            this.panelCef.SuspendLayout();
            ucStarting = new StartingUserControl(panelCef.Width, panelCef.Height);
            ucStarting.Dock = DockStyle.Fill;
            this.panelCef.Controls.Add(ucStarting);
            ucStarting.BringToFront();
            this.panelCef.ResumeLayout();
        }

        /// <summary>
        /// 加载webView，webView宿主表单
        /// </summary>
        private void LoadWebView()
        {
            // H5Url is optional; without it htmlUrl keeps its empty default.
            if(ConfigurationManager.AppSettings.AllKeys.Contains("H5Url"))
            {
                htmlUrl = ConfigurationManager.AppSettings["H5Url"].ToStringEx();
            }
            webView = new ChromiumWebBrowser(htmlUrl);
            // The bridge object is given this window's handle, the target that WndProc serves.
            javascript = new Javascript(this.Handle);
            // Registered as a synchronous binding named "winForm"; the page only sees it after
            // CefSharp.BindObjectAsync runs, which Webview_FrameLoadEnd issues.
            webView.JavascriptObjectRepository.Register("winForm", javascript, isAsync: false, options: BindingOptions.DefaultBinder);

            webView.Dock = DockStyle.Fill;
            this.panelCef.SuspendLayout();
            this.panelCef.Controls.Add(webView);
            this.panelCef.ResumeLayout(true);
            // Context-menu handling for the page is delegated to CustomMenuHandler.
            webView.MenuHandler = new CustomMenuHandler();
            webView.FrameLoadEnd += Webview_FrameLoadEnd;
        }


        /// <summary>
        /// 初始化变量相关信息
        /// </summary>
        private void InitVariables()
        {
            // Step order inside the thread matters: pathHelper is assigned before serviceUrl, and
            // StartUpBackgroundTasks waits only on serviceUrl before passing pathHelper to
            // ClassifyTasks; MessageBLL needs every other business object, so it is built after
            // them.
            System.Threading.Thread thdLoadData = new System.Threading.Thread(() =>
            {
                // Per-user path helper rooted on the user id with the "magicbox" tag; every
                // directory and config path below comes from it.
                pathHelper = new PathHelper(accountData.data.userId, "magicbox");                       //目录助手
                CreateThunderDirtory(); //创建所需目录

                //从config中获取业务系统的url
                serviceUrl = ConfigurationManager.AppSettings["ServiceUrl"].ToStringEx();
                // If the ServiceUrl setting yields an empty or whitespace string,
                // StartUpBackgroundTasks keeps polling and ClassifyTasks is never created.
                appController = new ApplicationController(serviceUrl);

                appBussiness = new ApplicationBLL(pathHelper, accountData, serviceUrl);                        //应用相关业务
                orderBusiness = new CustomOrderBLL(pathHelper, accountData, serviceUrl);                       //工单相关业务
                flowBusiness = new FlowBLL(pathHelper);                                                        //工作流相关业务
                variableBusiness = new VariablesBLL(pathHelper);                                               //变量相关业务
                logBusiness = new LogBLL(serviceUrl, accountData); //日志相关业务
                userInfoBusiness = new UserInfoBLL(serviceUrl, accountData.data.token);
                msgBusiness = new MessageBLL(webView, appBussiness, flowBusiness, variableBusiness, orderBusiness,
                    logBusiness,pathHelper, accountData, userInfoBusiness);                                    //js相关业务

                // The order business object is registered globally before InitOrder is called.
                GlobalVariables.setCustomOrderBLL(orderBusiness);
                //获取任务调度队列
                GlobalVariables.InitOrder();
                // Set last so WndProc only forwards messages once every field above is assigned.
                isDataLoaded = true;
            });
            // Background thread, so it does not keep the process alive on exit.
            thdLoadData.IsBackground = true;
            thdLoadData.Start();
        }

        /// <summary>
        /// 主窗口js相关回调函数
        /// </summary>
        private void Webview_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // FrameLoadEnd fires for every frame load; the null check limits the splash removal
            // and first maximise to the first load that sees the splash.
            if (ucStarting != null)
            {
                // CefSharp raises this event off the UI thread, so control changes are marshalled
                // with Invoke.
                webView?.Invoke(new System.Action(() =>
                {
                    this.panelCef.Controls.Remove(ucStarting);
                    ucStarting = null;
                    this.panelCef.Refresh();

                    //设置当前窗体的最大尺寸为全屏状态下的桌面尺寸
                    MaximumSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
                    //将窗体的状态设置最大化  界面加载完成之后最大化展示
                    WindowState = System.Windows.Forms.FormWindowState.Maximized;
                    // Shows the restore icon to match the maximised state, the same swap the
                    // maximise button makes.
                    picMax.Image = Properties.Resources.ic_sys_win;//最大化按钮样式更新
                    lblFocus.Focus();
                }));
            }
            // Runs on every frame load so each newly loaded page gets the "winForm" binding again.
            webView.GetBrowser().MainFrame.ExecuteJavaScriptAsync(@"CefSharp.BindObjectAsync(""winForm"");");
        }

        /// <summary>
        /// 设置窗体样式，增加系统菜单和最小化按钮
        /// </summary>
        public void SetForm()
        {
            // GetWindowLong/SetWindowLong index -16 is the window style; OR-ing keeps existing
            // style bits and adds the system menu and minimise box.
            int sysMenu = 0x00080000;//系统菜单
            int minimizeBox = 0x00020000;//最小化按钮
            int currstyle = BLL.OperateHelper.Win32Helper.GetWindowLong(new HandleRef(this, Handle), -16);
            BLL.OperateHelper.Win32Helper.SetWindowLong(new HandleRef(this, Handle), -16, (currstyle | sysMenu | minimizeBox));
        }

        #region windows窗体按钮事件
        /// <summary>
        /// A relogin close proceeds normally after notifying listeners; a user close is governed by
        /// the AboutClose node of the user's config XML, and any other close reason passes through
        /// untouched.
        /// </summary>
        private void MagicBoxForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(closeType=="relogin")
            {
                // Raised before unsubscribing so listeners rebuild their view while this form is
                // going away.
                reloadEvent?.Invoke();
                PythonRunnerProcess.chooseFolderEvent -= PythonRunnerProcess_chooseFolderEvent;
                GC.Collect();
            }
            else if (e.CloseReason == CloseReason.UserClosing)
            {
                // Relies on pathHelper already being built by the InitVariables thread.
                string xmlFilePath = pathHelper.GetUserConfigXmlPath();
                // With no config file the close is treated as exit: hide the tray icon, report,
                // and end the process.
                if (!System.IO.File.Exists(xmlFilePath))
                {
                    notifyIconMagicBox.Visible = false;
                    UploadDataByLogout("fb3fd6f7b254471ba54f0f99fa0ac62b");
                    Environment.Exit(0);//退出程序
                }
                string canCloseString = XmlUtil.ReadNodeText(xmlFilePath, "Setting/AboutClose");
                // "0" means minimise to tray: hide the window, report, and cancel the close so the
                // form survives.
                if (canCloseString == "0")
                {
                    Hide();
                    UploadDataByLogout("fe9aa0aebb5c488399a9cd8601163677");
                    e.Cancel = true;
                }
                else if (canCloseString == "1")
                {
                    notifyIconMagicBox.Visible = false;
                    UploadDataByLogout("fb3fd6f7b254471ba54f0f99fa0ac62b");
                    Environment.Exit(0);//退出程序
                }
            }
        }
        /// <summary>
        /// Only the left button starts a drag; the offset is relative to the title panel.
        /// </summary>
        private void panelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.mouseOff = new Point(e.X, e.Y);
                leftFlag = true;
            }
        }

        /// <summary>
        /// Example: pressing at (100, 20) in the panel and moving the cursor to screen (700, 320)
        /// puts the form at (600, 300).
        /// </summary>
        private void panelTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (leftFlag)
            {
                Point _point = Control.MousePosition;
                _point.Offset(-mouseOff.X, -mouseOff.Y);
                this.Location = _point;
            }
        }

        private void panelTitle_MouseUp(object sender, MouseEventArgs e)
        {
            if (leftFlag)
            {
                leftFlag = false;
            }
        }

        /// <summary>
        /// Hover colours: green highlight for minimise and maximise, red for close; leaving
        /// restores the title bar colour (241, 246, 245).
        /// </summary>
        private void pictureBoxMin_MouseEnter(object sender, EventArgs e)
        {
            picMin.BackColor = Color.FromArgb(3, 190, 142);
        }

        private void pictureBoxMin_MouseLeave(object sender, EventArgs e)
        {
            picMin.BackColor = Color.FromArgb(241, 246, 245);
        }

        private void pictureBoxMax_MouseEnter(object sender, EventArgs e)
        {
            picMax.BackColor = Color.FromArgb(3, 190, 142);
        }

        private void pictureBoxMax_MouseLeave(object sender, EventArgs e)
        {
            picMax.BackColor = Color.FromArgb(241, 246, 245);
        }

        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            picClose.BackColor = Color.Red;
        }

        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            picClose.BackColor = Color.FromArgb(241, 246, 245);
        }

        //==============================界面大小控制===============================
        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            // Unlike FormClosing, a missing config file here hides the window instead of exiting,
            // and a value other than "0" or "1" does nothing.
            string xmlpath = string.Empty;
            if (this.pathHelper == null)
            {
                // Fallback when the InitVariables thread has not built pathHelper yet: the same
                // user config location under My Documents.
                xmlpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\MagicBox\users\" + this.accountData.data.userId + @"\config.xml";
            }
            else
            {
                xmlpath = this.pathHelper.GetUserConfigXmlPath();
            }
            if (!System.IO.File.Exists(xmlpath))
            {
                this.Hide();
                UploadDataByLogout("7f1fe7ba9e1a49739399a760f03a5e1f");
                return;
            }
            string canCloseString = XmlUtil.ReadNodeText(xmlpath, "Setting/AboutClose");
            if (canCloseString == "0")
            {
                this.Hide();
                UploadDataByLogout("7f1fe7ba9e1a49739399a760f03a5e1f");
            }
            else if (canCloseString == "1")
            {
                this.notifyIconMagicBox.Visible = false;
                UploadDataByLogout("2a917a1edc18468d9459bbf2d959735a");
                Environment.Exit(0);//退出程序
            }


        }

        /// <summary>
        /// MaximizedBounds keeps the maximised window inside the primary screen's working area,
        /// which excludes the taskbar.
        /// </summary>
        private void pictureBoxMax_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Maximized)//窗口最大化
            {
                //设置窗口最大化后的样式
                this.MaximizedBounds = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                //设置窗口的状态为最大化
                this.WindowState = FormWindowState.Maximized;
                this.picMax.Image = Properties.Resources.ic_sys_win;//最大化按钮样式更新
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                this.picMax.Image = Properties.Resources.ic_sys_max;//最大化按钮样式更新
                // Only called when returning to Normal, so the search box is refitted to the
                // original width.
                WindowsStateChanged();
            }
        }

        private void pictureBoxMin_Click(object sender, EventArgs e)
        {
            // Saved so a tray click can bring back Normal or Maximized rather than always Normal.
            this.formState = this.WindowState;
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Same toggle as the maximise button, triggered by double-clicking the title bar.
        /// </summary>
        private void panelTitle_DoubleClick(object sender, EventArgs e)
        {

            if (this.WindowState != FormWindowState.Maximized)//窗口最大化
            {
                //设置窗口最大化后的样式
                this.MaximizedBounds = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                //设置窗口的状态为最大化
                this.WindowState = FormWindowState.Maximized;
                this.picMax.Image = Properties.Resources.ic_sys_win;//最大化按钮样式更新
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                this.picMax.Image = Properties.Resources.ic_sys_max;//最大化按钮样式更新
                WindowsStateChanged();
            }
        }

        /// <summary>
        /// Shrinks the search box when the title bar's children are wider than the initial window
        /// width, leaving 25 pixels spare. Example: initWidth 1536, other controls 1200 wide and
        /// search 380 gives 1580 &gt; 1536, so the search becomes 1536 − 1200 − 25 = 311.
        /// </summary>
        private void WindowsStateChanged()
        {
            int tempWidth = this.userControlSearch.Width + this.picLogo.Width + this.btnCustomerService.Width
                + this.btnTool.Width + this.btnNoviceGuide.Width + this.btnSet.Width + this.panelUserInfo.Width + this.panelMaxMin.Width;
            if (tempWidth > this.initWidth)
            {
                userControlSearch.Width = this.initWidth - this.picLogo.Width - this.btnCustomerService.Width
                    - this.btnTool.Width - this.btnNoviceGuide.Width - this.btnSet.Width - this.panelUserInfo.Width - this.panelMaxMin.Width - 25;
            }
        }
        #endregion

        #region 通用控件事件
        /// <summary>
        /// The search control passes its text as the sender. Non-blank text is reported with the
        /// user id (or an empty id when accountData is null) and sent to the page; blank text tells
        /// the page to turn search off.
        /// </summary>
        private void UserControlSearch_SearchEvent(object sender, EventArgs e)
        {
            string searchText = sender.ToStringEx();
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                if (accountData != null)
                {
                    new DataRecordBLL(serviceUrl).UploadDataByDescription(accountData.data.userId, "b5e99b69954e47e986aa8b550c2ff5f4", searchText);
                }
                else
                {
                    new DataRecordBLL(serviceUrl).UploadDataByDescription("", "b5e99b69954e47e986aa8b550c2ff5f4", searchText);
                }
                // Backslashes are doubled first, then single quotes escaped, so the text survives
                // inside a single-quoted JS string: it's becomes it\'s.
                string jsSearchText = searchText.Replace("\\", "\\\\").Replace("'", "\\'");
                // The timestamp in yyyyMMddHHmmss form travels with each search call to the page.
                webView.ExecuteScriptAsync($"JSBridge.callJsApi('Search','{jsSearchText}','{DateTime.Now.ToString("yyyyMMddHHmmss")}');");
            }
            else
            {
                webView.ExecuteScriptAsync($"JSBridge.callJsApi('SearchOff');");
            }
        }

        /// <summary>
        /// 判断鼠标是否还在窗体区域
        /// </summary>
        private void PanelUserInfo_MouseLeave(object sender, EventArgs e)
        {
            // Compares the screen cursor against the user panel's rectangle, computed as form
            // location plus panel location; strict comparisons mean the border counts as outside.
            int mouseCurrentX = Control.MousePosition.X;
            int mouseCurrentY = Control.MousePosition.Y;

            int userInfoStartX = this.Location.X + this.panelUserInfo.Location.X;
            int userInfoEndX = this.Location.X + this.panelUserInfo.Location.X + this.panelUserInfo.Width;
            int userInfoStartY = this.Location.Y + this.panelUserInfo.Location.Y;
            int userInfoEndY = this.Location.Y + this.panelUserInfo.Location.Y + this.panelUserInfo.Height;

            if ((mouseCurrentX > userInfoStartX && mouseCurrentX < userInfoEndX && mouseCurrentY > userInfoStartY && mouseCurrentY < userInfoEndY))
            { return; }
            // Outside the panel, the order popup is hidden unless the cursor has moved onto the
            // popup itself.
            if (orderForm != null)
            {
                if (!orderForm.IsMouseInForm(mouseCurrentX, mouseCurrentY))
                {
                    this.orderForm.Visible = false; 
                }
            }
        }

        /// <summary>
        /// The first hover creates the popup owned by this form and wired to logout; later hovers
        /// reposition it, show it and keep it topmost.
        /// </summary>
        private void PanelUserInfo_MouseEnter(object sender, EventArgs e)
        {
            this.lblFocus.Focus();
            if (orderForm == null)
            {
                orderForm = new OrderForm(Location, panelUserInfo.Location, panelUserInfo.Width, panelUserInfo.Height, webView);
                orderForm.LogoutEvent += OrderForm_LogoutEvent;
                orderForm.Owner = this;
                orderForm.Show();
            }
            else
            {
                orderForm.SetLocation(Location, panelUserInfo.Location);
                orderForm.Visible = true;
                orderForm.TopMost = true;
            }
        }

        /// <summary>
        /// Order matters: closeType is set before Close so FormClosing takes the relogin branch
        /// instead of applying the close setting that could exit the process; then the login form
        /// is shown with the account prefilled before this form is disposed.
        /// </summary>
        private void OrderForm_LogoutEvent()
        {
            if (orderForm != null)
            {
                orderForm.Close();
                orderForm = null;
            }
            closeType = "relogin";
            UploadDataByLogout("0661cba595204f47b2fa5c8b13592057");
            this.Close();
            mobileLoginFrm.ReturnLoginFromMain(accountData.data.account);
            mobileLoginFrm.ShowInTaskbar = true;
            mobileLoginFrm.Show();
            this.Dispose();
            GC.Collect();
        }


        /// <summary>
        /// Each title button moves focus to lblFocus, reports its own tracking id and asks the page
        /// to handle the button by its label.
        /// </summary>
        private void btnCustomerService_Click(object sender, EventArgs e)
        {
            this.lblFocus.Focus();
            UploadDataByLogout("7b170ed7c58c46568aa7315652d90c08");
            webView.ExecuteScriptAsync($"JSBridge.callJsApi('Button','联系客服');");
        }

        private void btnTool_Click(object sender, EventArgs e)
        {
            this.lblFocus.Focus();
            UploadDataByLogout("a45cd9b8abc54e77b610600a46cae4ec");
            webView.ExecuteScriptAsync($"JSBridge.callJsApi('Button','工具');");
        }

        private void btnNoviceGuide_Click(object sender, EventArgs e)
        {
            this.lblFocus.Focus();
            UploadDataByLogout("f66d61fe0942410eaa51d9a570f20024");
            webView.ExecuteScriptAsync($"JSBridge.callJsApi('Button','新手引导');");
        }

        /// <summary>
        /// Uses pathHelper's user folder, or the same My Documents fallback as the close button
        /// while pathHelper is null, and shows the settings dialog modally.
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            string userIdPath = string.Empty;
            if (this.pathHelper == null)
            {
                userIdPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\MagicBox\users\" + this.accountData.data.userId;
            }
            else
            {
                userIdPath = this.pathHelper.GetUserIdPath();
            }
            this.lblFocus.Focus();
            UploadDataByLogout("a5aad3f7e634480e9699bf489a362da3");
            var setForm = new SettingForm(this.Width, this.Height, this.Location, this.accountData, userIdPath);
            setForm.updateUserNameEvent += Setting_updateUserNameEvent;
            setForm.ShowDialog();
        }

        /// <summary>
        /// Keeps accountData in step with the rename so later uses of the name see the new value.
        /// </summary>
        private void Setting_updateUserNameEvent(string newName)
        {
            accountData.data.name = newName;
            //更新界面用户名称
            panelUserInfo.RefreshName(newName);
        }
        #endregion
        #region 任务栏图标界面的按钮事件

        /// <summary>
        /// Ignored while GlobalVariables.isMagicboxRun is true; otherwise a minimised window gets
        /// its saved state back and a hidden one is shown and activated.
        /// </summary>
        private void notifyIconMagicBox_DoubleClick(object sender, EventArgs e)
        {
            if (GlobalVariables.isMagicboxRun)
                return;
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = formState;
            }
            else
            {
                this.Show();
                this.Activate();
            }
        }

        /// <summary>
        /// Single click on the tray icon behaves the same as a double click.
        /// </summary>
        private void NotifyIconMagicBox_Click(object sender, EventArgs e)
        {
            if (GlobalVariables.isMagicboxRun)
                return;
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = formState;
            }
            else
            {
                this.Show();
                this.Activate();
            }
        }
        /// <summary>
        /// The tray icon is hidden before Environment.Exit so it does not stay in the notification
        /// area after the process ends.
        /// </summary>
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            notifyIconMagicBox.Visible = false;
            UploadDataByLogout("435619413ff44daeab2852f9aa102d55");
            Environment.Exit(0);//退出程序
        }

        #endregion

        #region js回调
        /// <summary>
        /// Routes custom messages by id. MsgParams-based branches unmarshal lParam, keep it in
        /// jsParams and usually hand it to MessageBLL; every path except the two early returns ends
        /// in base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Swallowing the background-erase message avoids a separate erase pass before
            // painting.
            const int WM_ERASEBKGND = 0x0014;
            if (m.Msg == WM_ERASEBKGND)
            {
                return;
            }
            // Page requests handed to the business objects are dropped, as WM_CODE_HASLOGIN is
            // below, until the InitVariables thread has built them.
            if (isDataLoaded == false && Array.IndexOf(new[] { MessageType.WM_CODE_EXECUTECHAIN, MessageType.WM_CODE_ManualData, MessageType.WM_CODE_SWITCH,
                MessageType.WM_CODE_SYSTEMINFO, MessageType.WM_CODE_GetMachineCode, MessageType.WM_CODE_GetRPAAccountBalance, MessageType.WM_CODE_RPAVideo,
                MessageType.WM_CODE_STOPEXECUTE, MessageType.WM_CODE_RUNNINGSTATUS, MessageType.WM_CODE_STARTEXECUTE, MessageType.WM_CODE_PAGEURL,
                MessageType.WM_CODE_SENDMOBILECODE, MessageType.WM_CODE_GETWINDOWINFO, MessageType.WM_CODE_INTELLIGENTRECORD }, (MessageType)m.Msg) >= 0)
            {
                return;
            }
            // Output slots filled by MessageProcessing; only jsParam is read here, as the new
            // balance in the balance branch.
            var jsParam = string.Empty;
            var nJs = string.Empty;
            var eJs = string.Empty;
            if (m.Msg == (int)MessageType.WM_CODE_EXECUTECHAIN)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));

                jsParams = param;
                string appRunInfo = string.Empty;
                // When CheckAppRun refuses the app, the refusal text is logged, reported with the
                // app's id and version (the requested id and version 0 if the app is not in
                // appModelList) and sent to the page as a Recharge call.
                if (!appBussiness.CheckAppRun(param.project, ref appRunInfo))
                {
                    var appModel = GlobalVariables.appModelList.FirstOrDefault(n => n.appId == param.project);
                    logBusiness.UploadRunnerLog(appRunInfo, appModel != null ? appModel.appName : string.Empty, "手动运行应用", param.project, appModel != null ? appModel.versionNum : 0);
                    new DataRecordBLL(serviceUrl).UpLoadDataV2ByErrorMsg(appRunInfo, accountData.data.token, appModel != null ? appModel.appId : param.project, appModel != null ? appModel.versionNum : 0, systemInfo);
                    webView.ExecuteScriptAsync($"JSBridge.callJsApi('Recharge','{appRunInfo}');");
                }
                else
                {
                    msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
                }
            }
            else if (m.Msg == (int)MessageType.WM_CODE_HASLOGIN)
            {
                if(isDataLoaded==false)
                {
                    return;
                }
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_ManualData)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_SWITCH)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_SYSTEMINFO)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_GetAccountUserInfo)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                // Answered directly rather than through MessageBLL: token, account as userId, MAC
                // address, system info and client version, sent back as JSON through finishEvent
                // with status '0'.
                JObject json = new JObject();
                json.Add("token", accountData.data.token);
                json.Add("userId", accountData.data.account);
                json.Add("macAddress", AddressHelp.GetMacAddress());
                json.Add("systemInfo", systemInfo);
                json.Add("clientVersion", ConfigurationManager.AppSettings["Version"].ToStringEx());
                param.content = json.ToJson();
                // The reply text is also copied into bParam as UTF-8 bytes.
                param.bParam.content = Encoding.UTF8.GetBytes(param.content);
                webView.ExecuteScriptAsync($"JSBridge.finishEvent('{param.id}','0','{param.content}');");
            }
            else if (m.Msg == (int)MessageType.WM_CODE_GetMachineCode)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_OPENDEVTOOLS)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                // Opens the CEF developer tools for the hosted page.
                webView.ShowDevTools();
            }
            else if (m.Msg == (int)MessageType.WM_CODE_GetRPAAccountBalance)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
                // MessageProcessing returns the new balance in jsParam, which is then shown in the
                // user panel.
                panelUserInfo.RefreshBalance(jsParam);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_RPAVideo)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_STOPEXECUTE)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_RUNNINGSTATUS)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_STARTEXECUTE)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_TASKCHANGED)
            {
                // Before ClassifyTasks is built nobody listens; it fetches the task list itself then.
                taskReLoadEvent?.Invoke();
            }
            else if (m.Msg == (int)MessageType.WM_CODE_PAGEURL)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_GETCLIENTVERSION)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                // Replies with the configured Version setting through finishEvent with status '0'.
                param.content = ConfigurationManager.AppSettings["Version"].ToStringEx();
                param.bParam.content = Encoding.UTF8.GetBytes(param.content);
                jsParams = param;
                webView.ExecuteScriptAsync($"JSBridge.finishEvent('{param.id}','0','{param.content}');");
            }
            else if (m.Msg == (int)MessageType.WM_CODE_SENDMOBILECODE)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_CODE_CHOOSEFOLDER)
            {
                // Counterpart of PythonRunnerProcess_chooseFolderEvent: runs the passed action
                // from this window's message handling.
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                param.action();
            }
            else if (m.Msg == (int)MessageType.WM_CODE_GETWINDOWINFO)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            else if (m.Msg == (int)MessageType.WM_MAGIC_UNREGIST_HRESKEY)
            {
                // Hotkey registration requests carry the target window, id, modifier flags and
                // key, forwarded unchanged to user32.
                var hotKeyInfo = (HotKeyParam)m.GetLParam(typeof(HotKeyParam));
                MagicBoxForm.UnregisterHotKey(hotKeyInfo.hWnd, hotKeyInfo.id);
            }
            else if (m.Msg == (int)MessageType.WM_MAGIC_REGIST_HRESKEY)
            {
                var hotKeyInfo = (HotKeyParam)m.GetLParam(typeof(HotKeyParam));
                MagicBoxForm.RegisterHotKey(hotKeyInfo.hWnd, hotKeyInfo.id, hotKeyInfo.keyFlags, hotKeyInfo.key);
            }
            else if (m.Msg == (int)MessageType.WM_HOTKEY)
            {
                // WParam holds the id the hotkey was registered with; a known id queues its task,
                // an unknown id is ignored.
                uint id = (uint)(int)m.WParam;
                TaskRunInfo taskRunInfo = null;
                if (GlobalVariables.dicShortcut.TryGetValue(id, out taskRunInfo))
                {
                    GlobalVariables.taskConQueue.Enqueue(taskRunInfo);
                }
            }
            else if (m.Msg == (int)MessageType.WM_CODE_MESSAGE)
            {
                // Alert details come from GlobalVariables.alertParam, not from lParam: operation 0
                // replaces any open alert with a new topmost one, 1 hides the current alert, other
                // values do nothing.
                AlertParam param = GlobalVariables.alertParam;
                if (param.operation == 0)
                {
                    if (GlobalVariables.alertForm != null)
                    {
                        GlobalVariables.alertForm.Close();
                        GlobalVariables.alertForm.Dispose();
                        GlobalVariables.alertForm = null;
                    }
                    GlobalVariables.alertForm = new AlertsDialogFrm(param.messageType, param.messageLocation, param.message, param.shutdownTimeout);
                    GlobalVariables.alertForm.TopMost = true;
                    GlobalVariables.alertForm.Show();
                }
                else if (param.operation == 1)
                {
                    if (GlobalVariables.alertForm != null)
                        GlobalVariables.alertForm.HideForm();
                }
            }
            else if (m.Msg == (int)MessageType.WM_CODE_CLICKTASKBUTTON)
            {
                // The tracking upload is queued with BeginInvoke so it runs after this message has
                // been handled.
                this.BeginInvoke(new System.Action(() =>
                {
                    DataRecordBLL dataRecord = new DataRecordBLL(serviceUrl);
                    dataRecord.UploadData(accountData.data.userId, "e94e34d3125d4c58867a4defc3734e01");
                }));
            }
            else if (m.Msg == (int)MessageType.WM_CODE_INTELLIGENTRECORD)
            {
                var param = (MsgParams)m.GetLParam(typeof(MsgParams));
                jsParams = param;
                msgBusiness.MessageProcessing(m.Msg, param, ref jsParam, ref nJs, ref eJs);
            }
            base.WndProc(ref m);
        }

        #endregion
        #region 魔盒客户端专属代码====目录创建、后台定时任务、窗体图标描绘
        /// <summary>
        /// 创建软件所需的目录结构
        /// </summary>
        private void CreateThunderDirtory()
        {
            //初始化根目录
            string rootPath = pathHelper.GetRootPath();
            // Each directory from pathHelper is created only if absent, parents before children,
            // so the users folder exists before the per-user folder inside it.
            if (!System.IO.Directory.Exists(rootPath))
            {
                System.IO.Directory.CreateDirectory(rootPath);
            }
            //初始化保存账号目录
            string cefPath = pathHelper.GetCefPath();
            if (!System.IO.Directory.Exists(cefPath))
            {
                System.IO.Directory.CreateDirectory(cefPath);
            }
            //初始化缓存目录
            string cachePath = pathHelper.GetCachePath();
            if (!System.IO.Directory.Exists(cachePath))
            {
                System.IO.Directory.CreateDirectory(cachePath);
            }
            //初始化log目录
            string logPath = pathHelper.GetLogPath();
            if (!System.IO.Directory.Exists(logPath))
            {
                System.IO.Directory.CreateDirectory(logPath);
            }
            //初始化更新目录
            string updatePath = pathHelper.GetUpdatePath();
            if (!System.IO.Directory.Exists(updatePath))
            {
                System.IO.Directory.CreateDirectory(updatePath);
            }
            //初始化账号根目录
            string accountPath = pathHelper.GetUsersPath();
            if (!System.IO.Directory.Exists(accountPath))
            {
                System.IO.Directory.CreateDirectory(accountPath);
            }
            //初始化账号目录
            string userIdPath = pathHelper.GetUserIdPath();
            if (!System.IO.Directory.Exists(userIdPath))
            {
                System.IO.Directory.CreateDirectory(userIdPath);
            }
            //初始化工作流任务目录
            string flowTaskPath = pathHelper.GetTaskLogsPath();
            if (!System.IO.Directory.Exists(flowTaskPath))
            {
                System.IO.Directory.CreateDirectory(flowTaskPath);
            }
            //初始化录屏录像目录
            string videoLogPath = pathHelper.GetVideoLogsPath();
            if (!System.IO.Directory.Exists(videoLogPath))
            {
                System.IO.Directory.CreateDirectory(videoLogPath);
            }
            //初始化应用存放目录
            string applicationPath = pathHelper.GetAppsPath();
            if (!System.IO.Directory.Exists(applicationPath))
            {
                System.IO.Directory.CreateDirectory(applicationPath);
            }
        }

        /// <summary>
        /// 后台定时任务启动方法，启动后台任务获取线程、任务调度线程、应用程序更新线程
        /// </summary>
        private void RunTask()
        {
            // The poller runs on its own background thread so Load returns and the UI stays
            // responsive.
            System.Threading.Thread dataFromServerThd = new System.Threading.Thread(StartUpBackgroundTasks);
            dataFromServerThd.IsBackground = true;
            dataFromServerThd.Start();
        }

        /// <summary>
        /// 后台定时任务委托
        /// </summary>
        private void StartUpBackgroundTasks()
        {
            // This background thread waits until the InitVariables thread has set serviceUrl, so
            // the UI thread stays free. ClassifyTasks is built with serviceUrl, pathHelper and
            // accountData, so it must not be created before they exist.
            while (string.IsNullOrWhiteSpace(serviceUrl))
            {
                // Polls every 10 ms until the loader thread has read serviceUrl.
                Thread.Sleep(10);
            }
            // ClassifyTasks receives this form and webView and its events update controls, so it
            // is created and wired on the UI thread.
            this.BeginInvoke(new System.Action(() =>
            {             
                ClassifyTasks classifyTasks = new ClassifyTasks(accountData, serviceUrl, this, pathHelper,webView);
                classifyTasks.windowStateEvent += ClassifyTasks_windowStateEvent;
                classifyTasks.UpdateBalanceEvent += ClassifyTasks_UpdateBalanceEvent;
                classifyTasks.NoticeEvent += ClassifyTasks_NoticeEvent;
            }));
        }

        /// <summary>
        /// Tells the page that a run finished successfully.
        /// </summary>
        private void ClassifyTasks_NoticeEvent()
        {
            webView.ExecuteScriptAsync($"JSBridge.callJsApi('RunState','Succeed');");
        }
        private void ClassifyTasks_UpdateBalanceEvent(string balance)
        {
            panelUserInfo.RefreshBalance(balance);
        }

        /// <summary>
        /// Applies the requested window state and brings the form to the front.
        /// </summary>
        private void ClassifyTasks_windowStateEvent(FormWindowState formWindowState)
        {
            WindowState = formWindowState;
            BringToFront();
        }
        #endregion
        #region 界面图形描绘、重绘
        /// <summary>
        /// Draws the logo at its natural size from the top-left corner: the normal image for the
        /// 48-pixel title bar, the 2x image for the 96-pixel one.
        /// </summary>
        private void picLogo_Paint(object sender, PaintEventArgs e)
        {
            this.DoubleBuffered = true;//设置本窗体
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if(picLogo.Height<=48)
            {
                e.Graphics.DrawImage(Resources.logo_full, new Point(0, 0));
            }
            else
            {
                e.Graphics.DrawImage(Resources.logo_full_2x, new Point(0, 0));
            }
            Invalidate();
        }
        /// <summary>
        /// 登出时调用已退出系统埋点
        /// </summary>
        /// <param name="trackDictId"></param>
        private void UploadDataByLogout(string trackDictId)
        {
            // Reports a tracking id for the current user, or with an empty user id when
            // accountData is null; used for button clicks as well as exits.
            if (accountData != null)
            {
                new DataRecordBLL(serviceUrl).UploadData(accountData.data.userId, trackDictId);
            }
            else
            {
                new DataRecordBLL(serviceUrl).UploadData("", trackDictId);
            }
        }
        #endregion
        #region 设计器中定义

        /// <summary>
        /// 通知栏图标控件
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIconMagicBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMagicBox;
        /// <summary>
        /// Tray context-menu item that exits the whole process.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Panel panelMaxMin;
        private System.Windows.Forms.PictureBox picMin;
        private System.Windows.Forms.PictureBox picMax;
        private System.Windows.Forms.PictureBox picClose;
        private TWinControls.TWinButton.TWinClearButton btnSet;
        /// <summary>
        /// Hosts the splash control first and then the browser, both docked to fill it.
        /// </summary>
        private System.Windows.Forms.Panel panelCef;
        private TWinControls.TWinButton.TWinClearButton btnNoviceGuide;
        private TWinControls.TWinButton.TWinClearButton btnCustomerService;
        /// <summary>
        /// Shows the user name and balance; hovering it opens the order popup.
        /// </summary>
        private BackPicturePanel panelUserInfo;
        private System.Windows.Forms.PictureBox picLogo;
        private TWinControls.TWinButton.TWinClearButton btnTool;
        /// <summary>
        /// Created hidden in InitializeComponent; its width is still refitted by
        /// WindowsStateChanged.
        /// </summary>
        private TWinControls.TWinText.RaidusUserControl userControlSearch;
        /// <summary>
        /// Label with blank text that handlers move focus to.
        /// </summary>
        private Label lblFocus;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tray icon and its context menu, so disposing it also removes
            // those.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///窗口初化
        /// </summary>
        private void InitializeComponent(int width, int height, string name, string balance)
        {
            Font nameFont = new Font("微软雅黑", 9);
            Font btnFont = new Font("微软雅黑", 11);
            Size nameSize = TextRenderer.MeasureText(name, nameFont);
            int titleHeight = nameSize.Height * 2 + 8;
            int localTitleHeight;
            if (titleHeight <= 48)
            {
                localTitleHeight = 48;
            }
            else
            {
                localTitleHeight = 96;
            }
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagicBoxForm));
            this.notifyIconMagicBox = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripMagicBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.userControlSearch = new TWinControls.TWinText.RaidusUserControl();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.btnCustomerService = new TWinControls.TWinButton.TWinClearButton();
            this.btnTool = new TWinControls.TWinButton.TWinClearButton();
            this.btnNoviceGuide = new TWinControls.TWinButton.TWinClearButton();
            this.btnSet = new TWinControls.TWinButton.TWinClearButton();
            this.panelMaxMin = new System.Windows.Forms.Panel();
            this.picMin = new System.Windows.Forms.PictureBox();
            this.picMax = new System.Windows.Forms.PictureBox();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.lblFocus = new System.Windows.Forms.Label();
            this.panelCef = new System.Windows.Forms.Panel();
            if (localTitleHeight == 96)
            {
                this.panelUserInfo = new BackPicturePanel(localTitleHeight, name, balance, Properties.Resources.ic_topbar_avatar_2x);
            }
            else
            {
                this.panelUserInfo = new BackPicturePanel(localTitleHeight, name, balance, Properties.Resources.ic_topbar_avatar);
            }
            this.contextMenuStripMagicBox.SuspendLayout();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.panelMaxMin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            this.SuspendLayout();
            // notifyIconMagicBox
            this.notifyIconMagicBox.ContextMenuStrip = this.contextMenuStripMagicBox;
            this.notifyIconMagicBox.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconMagicBox.Icon")));
            this.notifyIconMagicBox.Text = "闪电魔盒";
            this.notifyIconMagicBox.Visible = true;
            this.notifyIconMagicBox.Click += new System.EventHandler(this.NotifyIconMagicBox_Click);
            this.notifyIconMagicBox.DoubleClick += new System.EventHandler(this.notifyIconMagicBox_DoubleClick);
            // contextMenuStripMagicBox
            this.contextMenuStripMagicBox.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripMagicBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.退出ToolStripMenuItem});
            this.contextMenuStripMagicBox.Name = "contextMenuStripMagicBox";
            this.contextMenuStripMagicBox.Size = new System.Drawing.Size(109, 28);
            // 退出ToolStripMenuItem
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(108, 24);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // panelTitle
            this.panelTitle.BackColor = System.Drawing.Color.FromArgb(241, 246, 245);
            this.panelTitle.Controls.Add(this.userControlSearch);
            this.panelTitle.Controls.Add(this.picLogo);
            this.panelTitle.Controls.Add(this.btnCustomerService);
            this.panelTitle.Controls.Add(this.btnTool);
            this.panelTitle.Controls.Add(this.btnNoviceGuide);
            this.panelTitle.Controls.Add(this.btnSet);
            this.panelTitle.Controls.Add(this.panelUserInfo);
            this.panelTitle.Controls.Add(this.panelMaxMin);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(1, 1);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(width, localTitleHeight + 4);
            this.panelTitle.TabIndex = 1;
            this.panelTitle.Padding = new Padding(0, 2, 0, 2);
            this.panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseDown);
            this.panelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseMove);
            this.panelTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseUp);
            this.panelTitle.DoubleClick += new System.EventHandler(this.panelTitle_DoubleClick);
            // picLogo
            this.picLogo.Dock = DockStyle.Left;
            this.picLogo.Location = new System.Drawing.Point(0, 0);
            this.picLogo.Name = "picLogo";
            if (localTitleHeight == 96)
                this.picLogo.Size = new System.Drawing.Size(208, 96);
            else
                this.picLogo.Size = new System.Drawing.Size(104, 48);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 4;
            this.picLogo.TabStop = false;
            this.picLogo.Paint += new PaintEventHandler(this.picLogo_Paint);
            
            Size contactSize = TextRenderer.MeasureText("联系联系客服", btnFont);
            this.btnCustomerService.Dock = DockStyle.Right;
            this.btnCustomerService.FlatAppearance.BorderSize = 0;
            this.btnCustomerService.FlatStyle = FlatStyle.Flat;
            this.btnCustomerService.FlatAppearance.MouseOverBackColor = Color.FromArgb(232, 236, 235);
            this.btnCustomerService.Font = btnFont;
            this.btnCustomerService.Image = Properties.Resources.ic_topbar_contact;
            this.btnCustomerService.Name = "btnCustomerService";
            this.btnCustomerService.Size = new System.Drawing.Size(contactSize.Width, localTitleHeight);
            this.btnCustomerService.TabIndex = 1;
            this.btnCustomerService.Text = "联系客服";
            this.btnCustomerService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCustomerService.UseVisualStyleBackColor = true;
            this.btnCustomerService.Click += new System.EventHandler(this.btnCustomerService_Click);
            Size toolsSize = TextRenderer.MeasureText("工具工具", btnFont);
            this.btnTool.Dock = DockStyle.Right;
            this.btnTool.FlatAppearance.BorderSize = 0;
            this.btnTool.FlatStyle = FlatStyle.Flat;
            this.btnTool.FlatAppearance.MouseOverBackColor = Color.FromArgb(232, 236, 235);
            this.btnTool.Font = btnFont;
            this.btnTool.Image = Properties.Resources.ic_topbar_tool;
            this.btnTool.Name = "btnTool";
            this.btnTool.Size = new System.Drawing.Size(toolsSize.Width, localTitleHeight);
            this.btnTool.TabIndex = 1;
            this.btnTool.Text = "工具";
            this.btnTool.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTool.UseVisualStyleBackColor = true;
            this.btnTool.Click += new System.EventHandler(this.btnTool_Click);
            this.btnNoviceGuide.Dock = DockStyle.Right;
            this.btnNoviceGuide.FlatAppearance.BorderSize = 0;
            this.btnNoviceGuide.FlatStyle = FlatStyle.Flat;
            this.btnNoviceGuide.FlatAppearance.MouseOverBackColor = Color.FromArgb(232, 236, 235);
            this.btnNoviceGuide.Font = btnFont;
            this.btnNoviceGuide.Image = Properties.Resources.ic_topbar_help;
            this.btnNoviceGuide.Name = "btnNoviceGuide";
            this.btnNoviceGuide.Size = new System.Drawing.Size(contactSize.Width, localTitleHeight);
            this.btnNoviceGuide.TabIndex = 1;
            this.btnNoviceGuide.Text = "新手帮助";
            this.btnNoviceGuide.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNoviceGuide.UseVisualStyleBackColor = true;
            this.btnNoviceGuide.Click += new System.EventHandler(this.btnNoviceGuide_Click);
            this.btnSet.Dock = DockStyle.Right;
            this.btnSet.FlatAppearance.BorderSize = 0;
            this.btnSet.FlatStyle = FlatStyle.Flat;
            this.btnSet.FlatAppearance.MouseOverBackColor = Color.FromArgb(232, 236, 235);
            this.btnSet.Font = btnFont;
            this.btnSet.Image = Properties.Resources.ic_topbar_setting;
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(toolsSize.Width, localTitleHeight);
            this.btnSet.TabIndex = 0;
            this.btnSet.Text = "设置";
            this.btnSet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // panelUserInfo
            this.panelUserInfo.BackColor = System.Drawing.Color.Transparent;
            this.panelUserInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelUserInfo.BackgroundImage")));
            this.panelUserInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelUserInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelUserInfo.Name = "panelUserInfo";
            if(localTitleHeight == 96)
                this.panelUserInfo.Size = new System.Drawing.Size(360,localTitleHeight);
            else
                this.panelUserInfo.Size = new System.Drawing.Size(180,localTitleHeight);
            this.panelUserInfo.TabIndex = 3;
            this.panelUserInfo.MouseEnter += new System.EventHandler(this.PanelUserInfo_MouseEnter);
            this.panelUserInfo.MouseLeave += new System.EventHandler(this.PanelUserInfo_MouseLeave);
            //panelMaxMin
            this.panelMaxMin.Controls.Add(this.picMin);
            this.panelMaxMin.Controls.Add(this.picMax);
            this.panelMaxMin.Controls.Add(this.picClose);
            this.panelMaxMin.Controls.Add(this.lblFocus);
            this.panelMaxMin.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelMaxMin.Location = new System.Drawing.Point(1418, 0);
            this.panelMaxMin.Name = "panelMaxMin";
            this.panelMaxMin.Size = new System.Drawing.Size(118, 52);
            this.panelMaxMin.TabIndex = 2;
            lblFocus.AutoSize = true;
            lblFocus.BackColor = Color.Transparent;
            lblFocus.Location = new Point(18, 40);
            lblFocus.Name = "lblFocus";
            lblFocus.Size = new Size(37, 20);
            lblFocus.TabIndex = 9;
            lblFocus.Text = "  ";
            // picMin
            this.picMin.Image = Properties.Resources.ic_sys_min;
            this.picMin.Location = new System.Drawing.Point(10, 10);
            this.picMin.Name = "picMin";
            this.picMin.Size = new System.Drawing.Size(24, 24);
            this.picMin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMin.TabIndex = 2;
            this.picMin.TabStop = false;
            this.picMin.Click += new System.EventHandler(this.pictureBoxMin_Click);
            this.picMin.MouseEnter += new System.EventHandler(this.pictureBoxMin_MouseEnter);
            this.picMin.MouseLeave += new System.EventHandler(this.pictureBoxMin_MouseLeave);
            // picMax
            this.picMax.Image = Properties.Resources.ic_sys_max;
            this.picMax.Location = new System.Drawing.Point(47, 10);
            this.picMax.Name = "picMax";
            this.picMax.Size = new System.Drawing.Size(24, 24);
            this.picMax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMax.TabIndex = 1;
            this.picMax.TabStop = false;
            this.picMax.Click += new System.EventHandler(this.pictureBoxMax_Click);
            this.picMax.MouseEnter += new System.EventHandler(this.pictureBoxMax_MouseEnter);
            this.picMax.MouseLeave += new System.EventHandler(this.pictureBoxMax_MouseLeave);
            // picClose
            this.picClose.Image = Properties.Resources.ic_sys_close;
            this.picClose.Location = new System.Drawing.Point(84, 10);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(24, 24);
            this.picClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picClose.TabIndex = 0;
            this.picClose.TabStop = false;
            this.picClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            this.picClose.MouseEnter += new System.EventHandler(this.pictureBoxClose_MouseEnter);
            this.picClose.MouseLeave += new System.EventHandler(this.pictureBoxClose_MouseLeave);
            // panelCef
            this.panelCef.BackColor = Color.Transparent;
            this.panelCef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCef.Location = new System.Drawing.Point(1, 53);
            this.panelCef.Name = "panelCef";
            this.panelCef.Size = new System.Drawing.Size(width, height - localTitleHeight);
            this.panelCef.TabIndex = 2;
            // userControlSearch
            this.userControlSearch.BackColor = System.Drawing.Color.White;
            this.userControlSearch.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.userControlSearch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.userControlSearch.Name = "userControlSearch";
            int tempWidth = width - this.picLogo.Width - this.btnCustomerService.Width - this.btnSet.Width -this.btnTool.Width- this.panelUserInfo.Width - this.panelMaxMin.Width;
            int tempHeight = nameFont.Height + 16;
            this.userControlSearch.Size = new System.Drawing.Size(tempWidth > 380 ? 380 : tempWidth - 10, tempHeight);
            this.userControlSearch.Location = new System.Drawing.Point(picLogo.Width + 10, (localTitleHeight - tempHeight) / 2);
            this.userControlSearch.TabIndex = 5;
            this.userControlSearch.Visible = false;
            this.userControlSearch.SearchEvent += UserControlSearch_SearchEvent;
            // MagicBoxForm
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(width, height);
            this.Controls.Add(this.panelCef);
            this.Controls.Add(this.panelTitle);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MagicBoxForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "闪电魔盒";
            this.Load += new System.EventHandler(this.MagicBoxForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MagicBoxForm_FormClosing);
            this.contextMenuStripMagicBox.ResumeLayout(false);
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.panelMaxMin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            this.ResumeLayout(false);
        }


        #endregion
    }
}
