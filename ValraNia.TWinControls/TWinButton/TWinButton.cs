using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValraNia.TWinControls.TWinForm;

namespace ValraNia.TWinControls.TWinButton
{
    /// <summary>
    /// 圆角按钮：按状态（常规、悬停、按下）填充颜色
    /// </summary>
    public class TWinButton : Button
    {
        /// <summary>
        /// All three state colours start equal, so hover and press show no visible change until
        /// they are set.
        /// </summary>
        private Color normalColor = Color.FromArgb(3, 190, 142);
        private Color hoverColor = Color.FromArgb(3, 190, 142);
        private Color pressedColor = Color.FromArgb(3, 190, 142);
        private ControlState controlState = ControlState.Normal;
        private int radius = 5;
        private bool pressed;

        public ControlState ControlState { get => controlState; set { controlState = value; Invalidate(); } }
        public Color NormalColor { get => normalColor; set { normalColor = value; Invalidate(); } }
        public Color HoverColor { get => hoverColor; set { hoverColor = value; Invalidate(); } }
        public Color PressedColor { get => pressedColor; set { pressedColor = value; Invalidate(); } }
        public int Radius { get => radius; set { radius = value; Invalidate(); } }

        /// <summary>
        /// The property setter repaints, so every state change redraws the button.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e) { ControlState = ControlState.Hover; base.OnMouseEnter(e); }
        /// <summary>
        /// Leaving also clears pressed, so dragging out with the button held does not keep the
        /// pressed colour.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) { pressed = false; ControlState = ControlState.Normal; base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { pressed = true; Invalidate(); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Clearing to the parent's colour makes the corners outside the rounded shape match
            // the surface behind.
            g.Clear(Parent?.BackColor ?? BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Pressed wins over hover, and hover wins over normal.
            Color fill = pressed ? pressedColor : controlState == ControlState.Hover ? hoverColor : normalColor;
            // Width - 1 and Height - 1 keep the right and bottom edges inside the control.
            using (GraphicsPath path = FormRadiusAndBorder.RoundedPath(new Rectangle(0, 0, Width - 1, Height - 1), radius))
            using (SolidBrush brush = new SolidBrush(fill))
            {
                g.FillPath(brush, path);
            }
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
