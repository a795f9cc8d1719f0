using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValraNia.TWinControls.TWinForm;

namespace ValraNia.TWinControls.TWinSwicth
{
    /// <summary>
    /// 开关按钮：点击切换，开为 CheckedColor，关为 UnCheckedColor
    /// </summary>
    public class SwitchButton : Control
    {
        private bool switchChecked;
        private Color checkedColor = Color.FromArgb(3, 190, 124);
        private Color unCheckedColor = Color.FromArgb(189, 189, 189);

        /// <summary>Raised when SwitchChecked changes.</summary>
        public event EventHandler SwitchCheckedChanged;

        public SwitchButton()
        {
            // ResizeRedraw repaints the whole control on resize, because the knob position depends
            // on Width.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Cursor = Cursors.Hand;
        }

        public Color CheckedColor { get => checkedColor; set { checkedColor = value; Invalidate(); } }
        public Color UnCheckedColor { get => unCheckedColor; set { unCheckedColor = value; Invalidate(); } }

        public bool SwitchChecked
        {
            get => switchChecked;
            set
            {
                // Setting the same value neither repaints nor raises SwitchCheckedChanged.
                if (switchChecked == value) return;
                switchChecked = value;
                Invalidate();
                SwitchCheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            SwitchChecked = !SwitchChecked;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int h = Height - 1;
            // A radius of half the height makes both ends fully round.
            using (GraphicsPath path = FormRadiusAndBorder.RoundedPath(new Rectangle(0, 0, Width - 1, h), h / 2))
            using (SolidBrush brush = new SolidBrush(switchChecked ? checkedColor : unCheckedColor))
            {
                g.FillPath(brush, path);
            }
            // The knob sits 2 pixels from the top. For Height 25: h is 24 and the knob is 20. It
            // is drawn at x = Width - 23 when on and x = 2 when off.
            int knob = h - 4;
            int x = switchChecked ? Width - 3 - knob : 2;
            g.FillEllipse(Brushes.White, x, 2, knob, knob);
        }
    }
}
