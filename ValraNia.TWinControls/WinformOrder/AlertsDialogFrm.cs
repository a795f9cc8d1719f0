using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.TWinControls.WinformOrder
{
    /// <summary>
    /// 消息提醒气泡：置顶显示在屏幕指定位置，按消息类型着色，超时后自行关闭
    /// </summary>
    public class AlertsDialogFrm : Form
    {
        private readonly Timer shutdownTimer = new Timer();

        /// <param name="messageType">0 information, 1 success, 2 warning, 3 error</param>
        /// <param name="messageLocation">0 top left, 1 top centre, 2 top right, 3 bottom left, 4 bottom centre, 5 bottom right, other: centre</param>
        /// <param name="message">the text shown</param>
        /// <param name="shutdownTimeout">seconds until it closes itself; 0 or less stays until hidden</param>
        public AlertsDialogFrm(int messageType, int messageLocation, string message, int shutdownTimeout)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Padding = new Padding(12);
            // Types other than 1, 2 and 3 use the information colour.
            BackColor = TypeColor(messageType);
            Label label = new Label
            {
                Text = message ?? string.Empty,
                Dock = DockStyle.Fill,
                ForeColor = Color.White,
                Font = new Font("微软雅黑", 10F),
                TextAlign = ContentAlignment.MiddleLeft
            };
            Controls.Add(label);
            // Text wraps at 336 pixels. With 12 pixels of padding on each side, the form is the
            // text size + 24, and at least 200×48.
            Size textSize = TextRenderer.MeasureText(label.Text, label.Font, new Size(336, 0), TextFormatFlags.WordBreak);
            Size = new Size(Math.Max(200, textSize.Width + 24), Math.Max(48, textSize.Height + 24));
            // Placement needs the final Size, so it runs after sizing.
            Location = PlaceAt(messageLocation, Size);
            if (shutdownTimeout > 0)
            {
                // Seconds become milliseconds, e.g. 3 becomes 3000.
                shutdownTimer.Interval = shutdownTimeout * 1000;
                // Stopping first means Tick cannot fire again while the form closes.
                shutdownTimer.Tick += (s, e) => { shutdownTimer.Stop(); Close(); };
                shutdownTimer.Start();
            }
        }

        /// <summary>The bubble does not take the focus from the window in use.</summary>
        protected override bool ShowWithoutActivation => true;

        /// <summary>Hides the bubble.</summary>
        public void HideForm()
        {
            // Stopping the timer means a hidden bubble is not closed later by a pending tick.
            shutdownTimer.Stop();
            Hide();
        }

        private static Color TypeColor(int messageType)
        {
            switch (messageType)
            {
                case 1: return Color.FromArgb(3, 190, 142);
                case 2: return Color.FromArgb(250, 173, 20);
                case 3: return Color.FromArgb(245, 80, 80);
                default: return Color.FromArgb(3, 169, 244);
            }
        }

        private static Point PlaceAt(int messageLocation, Size size)
        {
            // Only the primary screen's working area is used, which excludes the taskbar.
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            const int margin = 16;
            int left = area.Left + margin, centre = area.Left + (area.Width - size.Width) / 2, right = area.Right - size.Width - margin;
            int top = area.Top + margin, bottom = area.Bottom - size.Height - margin;
            switch (messageLocation)
            {
                case 0: return new Point(left, top);
                case 1: return new Point(centre, top);
                case 2: return new Point(right, top);
                case 3: return new Point(left, bottom);
                case 4: return new Point(centre, bottom);
                case 5: return new Point(right, bottom);
                // Any other value centres the bubble on both axes.
                default: return new Point(centre, area.Top + (area.Height - size.Height) / 2);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer belongs to this form and is disposed with it.
            if (disposing) shutdownTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
