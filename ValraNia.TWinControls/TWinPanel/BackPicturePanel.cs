using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ValraNia.TWinControls.TWinPanel
{
    /// <summary>
    /// 标题栏用户面板：头像、用户名与余额
    /// </summary>
    public class BackPicturePanel : Panel
    {
        private readonly int titleHeight;
        private readonly Image avatar;
        private string userName;
        private string balance;

        public BackPicturePanel(int titleHeight, string name, string balance, Image avatar)
        {
            this.titleHeight = titleHeight;
            this.userName = name ?? string.Empty;
            this.balance = balance ?? string.Empty;
            this.avatar = avatar;
            DoubleBuffered = true;
            Font = new Font("微软雅黑", 9F);
            Cursor = Cursors.Hand;
        }

        /// <summary>Shows a new user name.</summary>
        public void RefreshName(string name)
        {
            // Callers may be on any thread. The call is re-posted to the UI thread and returns at
            // once, so the change appears once that message runs.
            if (InvokeRequired) { BeginInvoke(new Action(() => RefreshName(name))); return; }
            userName = name ?? string.Empty;
            Invalidate();
        }

        /// <summary>Shows a new balance.</summary>
        public void RefreshBalance(string balance)
        {
            if (InvokeRequired) { BeginInvoke(new Action(() => RefreshBalance(balance))); return; }
            this.balance = balance ?? string.Empty;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Sizes follow the title height, not the panel. With 40, the avatar is 20 wide at x
            // 10, and the text starts at 10 + 20 + 5 = 35.
            int size = titleHeight / 2;
            int top = (Height - size) / 2;
            int left = titleHeight / 4;
            if (avatar != null)
            {
                using (GraphicsPath circle = new GraphicsPath())
                {
                    circle.AddEllipse(left, top, size, size);
                    // Clipping to the circle crops the square image. ResetClip then lets the text
                    // draw normally.
                    g.SetClip(circle);
                    g.DrawImage(avatar, left, top, size, size);
                    g.ResetClip();
                }
            }
            int textLeft = left + size + titleHeight / 8;
            // The name sits at the bottom of the upper half and the balance at the top of the
            // lower half, so the two lines meet in the middle.
            Rectangle nameRect = new Rectangle(textLeft, 0, Width - textLeft, Height / 2);
            Rectangle balanceRect = new Rectangle(textLeft, Height / 2, Width - textLeft, Height / 2);
            TextRenderer.DrawText(g, userName, Font, nameRect, Color.Black, TextFormatFlags.Left | TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(g, "余额：" + balance, Font, balanceRect, Color.Gray, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
        }
    }
}
