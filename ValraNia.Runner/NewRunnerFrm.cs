/*
 * Runs a floating, always-on-top status panel for a running job: app name, elapsed time for the
 * current instruction and for the whole app, the current line, instruction and flow, and a stop
 * button. Callers set OrderTime, AppTime, OrderLine, OrderName and FlowName from any thread. A
 * one-second System.Timers.Timer, started by TimerOn, copies those values to the labels through
 * BeginInvoke. TimerOff stops the timer and closes this form along with any collapsed icon.
 * Collapsing sets Opacity to 0 and shows a NewIconFrm modally until the icon is clicked.
 */
using ValraNia.BLL.OperateHelper;
using ValraNia.Controller;
using ValraNia.Runner.Delegate;
using ValraNia.TWinControls.TWinButton;
using ValraNia.Utils;
using ValraNia.Utils.Log;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Ookii.Dialogs;

namespace ValraNia.Runner
{
    public partial class NewRunnerFrm : Form
    {
        /// <summary>
        /// These are the non-client paint and activation messages; WndProc reapplies the DWM frame
        /// settings whenever either arrives.
        /// </summary>
        private const int WM_NCPAINT = 0x85;
        private const int WM_NCACTIVATE = 0x86;
        /// <summary>
        /// Field order must match the native margins structure passed to
        /// DwmExtendFrameIntoClientArea: left, right, top, bottom.
        /// </summary>
        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }
        [DllImport("dwmapi.dll")]
        private extern static int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);
        [DllImport("dwmapi.dll")]
        private extern static int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Chooses the accent colour and images. Any value other than "rpa" or "magicbox" is styled
        /// like "rpa".
        /// </summary>
        private string clientType = string.Empty;
        /// <summary>
        /// Set while a timer tick is updating the labels; a tick that sees it set returns without
        /// doing anything.
        /// </summary>
        private bool isChanging = false;
        private NewIconFrm iconFrm = null;

        #region 属性
        /// <summary>
        /// Raised by btnStop_Click with "0" and a cancel message, synchronously on the UI thread.
        /// </summary>
        public event StopProcessDelegate StopEvent;
        public string AppName
        {
            get { return lblAppName.Text; }
            set
            {
                // Invoke blocks the calling thread until the UI thread has applied the text, so
                // worker threads can set this property.
                lblAppName.Invoke(new Action(()=>
                {
                    this.lblAppName.Text = value;
                }));
            }
        }
        /// <summary>
        /// DateTime.MinValue means not started; while it holds, the timer leaves the matching label
        /// as it is.
        /// </summary>
        public DateTime OrderTime { get; set; } = DateTime.MinValue;
        public DateTime AppTime { get; set; } = DateTime.MinValue;
        public string OrderLine { get; set; } = string.Empty;
        public string OrderName { get; set; } = string.Empty;
        public string FlowName { get; set; } = string.Empty;
        /// <summary>
        /// Stays stopped until TimerOn; InitTimer sets its interval and handler.
        /// </summary>
        public System.Timers.Timer runningTimer = new System.Timers.Timer();
        private object lockRunning = new object();
        #endregion

        public NewRunnerFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Style comes first, then location, which reads the 280x260 size set by the designer, then
        /// the timer.
        /// </summary>
        public NewRunnerFrm(string _clientType) 
            : this()
        {
            this.clientType = _clientType;

            this.SetControlStyleByClientType();
            this.InitLocation();
            this.InitTimer();
        }
        private void NewRunnerFrm_Load(object sender, EventArgs e)
        {
            // Changes only the z-order and keeps the current position and size. Load runs once the
            // window handle exists.
            SWP_FLAG swpFlags = SWP_FLAG.SWP_NOSIZE | SWP_FLAG.SWP_NOMOVE;
            Win32Helper.SetWindowPos(this.Handle, -1, 0, 0, 0, 0, (int)swpFlags);
            this.lblFocus.Focus();
        }

        protected override void WndProc(ref Message m)
        {
            // The DWM calls run before base.WndProc on every such message, so the one-pixel bottom
            // margin is restored whenever the frame repaints or activation changes.
            if (m.Msg == WM_NCPAINT || m.Msg == WM_NCACTIVATE)
            {
                var attrValue = 2;
                DwmSetWindowAttribute(this.Handle, 2, ref attrValue, 4);
                MARGINS margins = new MARGINS()
                {
                    bottomHeight = 1,
                    leftWidth = 0,
                    rightWidth = 0,
                    topHeight = 0
                };
                DwmExtendFrameIntoClientArea(Handle, ref margins);
            }

            base.WndProc(ref m);
        }

        private void InitLocation()
        {
            // Leaves a 5-pixel gap from the working area's right and bottom edges. For example, a
            // 1920x1040 area gives (1635, 775) for the 280x260 form.
            int pleft = Screen.PrimaryScreen.WorkingArea.Right - this.Width - 5;
            int ptop = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 5;
            Point point = new Point(pleft, ptop);
            this.PointToScreen(point);
            this.Location = point;
        }

        private void SetControlStyleByClientType()
        {
            switch (this.clientType)
            {
                case "rpa":
                    circularPictureBoxAppImg.Image = Properties.Resources.img_appicon_rpa;
                    Color color = Color.FromArgb(80, 108, 227);// 蓝色
                    SetControlStyle(color);
                    break;
                case "magicbox":
                    circularPictureBoxAppImg.Image = Properties.Resources.img_appicon_magicbox;
                    Color color2 = Color.FromArgb(3, 190, 142);// 绿色
                    SetControlStyle(color2);
                    break;
                default:
                    circularPictureBoxAppImg.Image = Properties.Resources.img_appicon_rpa;
                    Color color1 = Color.FromArgb(80, 108, 227);// 蓝色
                    SetControlStyle(color1);
                    break;
            }
        }

        /// <summary>
        /// Only the collapse label, the instruction-time label and the flow bar take the accent
        /// colour.
        /// </summary>
        private void SetControlStyle(Color styleColor)
        {
            lblPutOff.ForeColor = styleColor;
            lblOrderTime.ForeColor = styleColor;
            panelFlow.BackColor = styleColor;

        }

        private void SetFormRoundRectRgn(Form form, int rgnRadius)
        {
            // The region is one pixel larger than the form so the right and bottom edges are not
            // clipped. Once SetWindowRgn succeeds the system owns the handle, so it is deleted only
            // when SetWindowRgn fails.
            int hRgn = Win32Helper.CreateRoundRectRgn(0, 0, form.Width + 1, form.Height + 1, rgnRadius, rgnRadius);// 传窗体的长和宽
            if (Win32Helper.SetWindowRgn(form.Handle, hRgn, true) == 0)
            {
                Win32Helper.DeleteObject(hRgn);
            }
        }
        private void InitTimer()
        {
            // One-second ticks match the mm:ss resolution of the labels.
            this.runningTimer.Interval = 1000;
            this.runningTimer.Enabled = false;
            this.runningTimer.Elapsed += RunningTimer_Elapsed;
        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, which is why every label write below goes through
        /// BeginInvoke.
        /// </summary>
        private void RunningTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // A tick that passes this check before the flag is set waits on lockRunning; one that
            // arrives after it is set skips this update.
            if (!this.isChanging)
            {
                lock (this.lockRunning)
                {
                    this.isChanging = true;
                    if (this.OrderTime != DateTime.MinValue)
                    {
                        TimeSpan ts1 = new TimeSpan(OrderTime.Ticks);
                        TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
                        // Duration keeps the span non-negative even when the start time is later
                        // than now. Only Minutes and Seconds are shown, so 1 h 5 min 7 s displays
                        // as 05:07.
                        TimeSpan ts = ts2.Subtract(ts1).Duration();
                        lblOrderTime.BeginInvoke(new Action(() =>
                        {
                            // Pads each part to two digits, so 7 becomes "07".
                            string min = ts.Minutes < 10 ? "0" + ts.Minutes.ToString() : ts.Minutes.ToString();
                            string second = ts.Seconds < 10 ? "0" + ts.Seconds.ToString() : ts.Seconds.ToString();
                            lblOrderTime.Text = min + ":" + second;
                        }));
                    }
                    if (this.AppTime != DateTime.MinValue)
                    {
                        TimeSpan ts1 = new TimeSpan(this.AppTime.Ticks);
                        TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
                        TimeSpan ts = ts2.Subtract(ts1).Duration();
                        lblAppTime.BeginInvoke(new Action(() =>
                        {
                            string min = ts.Minutes < 10 ? "0" + ts.Minutes.ToString() : ts.Minutes.ToString();
                            string second = ts.Seconds < 10 ? "0" + ts.Seconds.ToString() : ts.Seconds.ToString();
                            // Hours appear only when non-zero and are not padded: 3725 s gives
                            // 1:02:05, and 125 s gives 02:05.
                            if (ts.Hours > 0)
                            {
                                this.lblAppTime.Text = ts.Hours.ToString() + ":" + min + ":" + second;
                            }
                            else
                            {
                                this.lblAppTime.Text = min + ":" + second;
                            }
                        }));
                    }
                    // Empty values are not copied, so setting OrderLine or OrderName back to empty
                    // keeps the previous text. RestControlValue clears these labels directly.
                    if (this.OrderLine != string.Empty)
                    {
                        lblOrderLine.BeginInvoke(new Action(() =>
                        {
                            lblOrderLine.Text = this.OrderLine;
                        }));
                    }
                    if (this.OrderName != string.Empty)
                    {
                        lblOrderName.BeginInvoke(new Action(() =>
                        {
                            lblOrderName.Text = this.OrderName;
                        }));
                    }
                    if (this.FlowName != string.Empty)
                    {
                        // "main" is shown as the main flow. Any other name is shown as the
                        // sub-flow label followed by its trailing digits, so "sub3" becomes 子流程3
                        // and "sub12" becomes 子流程12.
                        string flowNameText = "主流程";
                        if (this.FlowName == "main")
                        {
                            flowNameText = "主流程";
                        }
                        else
                        {
                            flowNameText = "子流程" + this.FlowName.Substring(this.FlowName.TrimEnd("0123456789".ToCharArray()).Length);
                        }
                        lblFlowName.BeginInvoke(new Action(() =>
                        {
                            lblFlowName.Text = flowNameText;
                        }));

                    }
                    // Cleared inside the lock so the next tick can update again.
                    this.isChanging = false;
                }
            }
        }

        /// <summary>
        /// The labels first change on the first Elapsed, about one second after this call.
        /// </summary>
        public void TimerOn()
        {
            this.runningTimer.Start();
        }
        public void TimerOff()
        {
            // The timer stops before the form closes. Invoke blocks the caller until the icon and
            // this form have been closed on the UI thread.
            this.runningTimer.Stop();
            RPALog.Info("closeForm");
            this.Invoke(new Action(()=>
            {
                if (this.iconFrm != null)
                {
                    this.iconFrm.Close();
                    this.iconFrm.Dispose();
                    this.iconFrm = null;
                }
                this.Close();
            }));
           
        }
        /// <summary>
        /// Resets both times to 00:00, clears the line and instruction, shows the main flow and
        /// releases any icon form on the UI thread. The timer keeps running.
        /// </summary>
        public void RestControlValue()
        {
            this.lblOrderTime.Invoke(new Action(()=>
            {
                this.lblOrderTime.Text = "00:00";
                this.lblAppTime.Text = "00:00";
                this.lblOrderLine.Text = string.Empty;
                this.lblOrderName.Text = string.Empty;
                this.lblFlowName.Text = "主流程";
                if (this.iconFrm != null)
                {
                    this.iconFrm.Dispose();
                    this.iconFrm = null;
                }
            }));
            
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.lblFocus.Focus();
            this.StopEvent("0", "取消运行");
        }

        private void lblPutOff_Click(object sender, EventArgs e)
        {
            // BeginInvoke lets the click handler return before ShowDialog starts its nested modal
            // loop.
            this.BeginInvoke(new Action(()=>
            {
                // Opacity 0 hides the panel while it stays open and its timer keeps ticking; the
                // icon sets Opacity back to 1.
                this.Opacity = 0;
                if (this.iconFrm != null)
                {
                    this.iconFrm.Dispose();
                    this.iconFrm = null;
                }
                // The icon appears at this form's current top edge, flush with the right edge of
                // the screen.
                this.iconFrm = new NewIconFrm(this.clientType, this.Location.Y, this);
                // Blocks here until the icon form closes, which happens after a click on the icon
                // or a call to TimerOff.
                this.iconFrm.ShowDialog();
            }));
           
        }

        private void NewRunnerFrm_Shown(object sender, EventArgs e)
        {
            this.lblFocus.Focus();
        }
    }
}
