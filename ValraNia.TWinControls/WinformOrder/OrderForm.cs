using System;
using System.Drawing;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using ValraNia.TWinControls.TWinForm;

namespace ValraNia.TWinControls.WinformOrder
{
    /// <summary>
    /// 账号下拉框：显示在标题栏用户面板下方，含“我的订单”和“退出登录”
    /// </summary>
    public class OrderForm : TWinBaseForm
    {
        private readonly ChromiumWebBrowser webView;
        private readonly int panelHeight;

        /// <summary>Raised when the user chooses to log out.</summary>
        public event Action LogoutEvent;

        /// <param name="formLocation">main window location (screen)</param>
        /// <param name="panelLocation">user panel location inside the main window</param>
        /// <param name="width">user panel width: the drop-down is as wide</param>
        /// <param name="height">user panel height: the drop-down starts below it</param>
        public OrderForm(Point formLocation, Point panelLocation, int width, int height, ChromiumWebBrowser webView)
        {
            this.webView = webView;
            panelHeight = height;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.White;
            Font = new Font("微软雅黑", 10F);
            int itemHeight = Math.Max(32, height * 2 / 3);
            Size = new Size(width, itemHeight * 2);
            Controls.Add(CreateItem("退出登录", itemHeight, (s, e) => LogoutEvent?.Invoke()));
            Controls.Add(CreateItem("我的订单", itemHeight, (s, e) =>
            {
                Visible = false;
                this.webView?.ExecuteScriptAsync("JSBridge.callJsApi('Button','我的订单');");
            }));
            SetLocation(formLocation, panelLocation);
        }

        private Label CreateItem(string text, int height, EventHandler click)
        {
            Label item = new Label { Text = text, Dock = DockStyle.Top, Height = height, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
            item.MouseEnter += (s, e) => item.BackColor = Color.FromArgb(241, 246, 245);
            item.MouseLeave += (s, e) => { item.BackColor = Color.White; HideIfMouseOut(); };
            item.Click += click;
            return item;
        }

        /// <summary>Places the drop-down right below the user panel.</summary>
        public void SetLocation(Point formLocation, Point panelLocation)
        {
            Location = new Point(formLocation.X + panelLocation.X, formLocation.Y + panelLocation.Y + panelHeight);
        }

        /// <summary>Whether the screen point lies inside this drop-down.</summary>
        public bool IsMouseInForm(int x, int y)
        {
            return Visible && Bounds.Contains(x, y);
        }

        private void HideIfMouseOut()
        {
            Point p = MousePosition;
            // Moving back up onto the user panel keeps it shown; the panel's MouseLeave decides then.
            Rectangle panel = new Rectangle(Left, Top - panelHeight, Width, panelHeight);
            if (!Bounds.Contains(p) && !panel.Contains(p)) Visible = false;
        }
    }
}
