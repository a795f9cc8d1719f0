using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.TWinControls.TWinCheckBox
{
    /// <summary>
    /// 图片复选框：选中/未选中各一张图片，其后是文字；点击切换
    /// </summary>
    public class CheckBox : Control
    {
        private const int Gap = 4;
        private Image checkedImg;
        private Image unCheckedImg;
        private string textValue = string.Empty;
        private bool zChecked;

        /// <summary>Raised when ZChecked changes.</summary>
        public event EventHandler CheckedChangeEvent;

        public CheckBox()
        {
            // Everything is drawn in OnPaint with double buffering. SupportsTransparentBackColor
            // allows a transparent BackColor.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Cursor = Cursors.Hand;
        }

        public Image CheckedImg { get => checkedImg; set { checkedImg = value; FitSize(); } }
        public Image UnCheckedImg { get => unCheckedImg; set { unCheckedImg = value; FitSize(); } }
        public string TextValue { get => textValue; set { textValue = value ?? string.Empty; FitSize(); } }

        public bool ZChecked
        {
            get => zChecked;
            set
            {
                // Setting the same value neither repaints nor raises CheckedChangeEvent.
                if (zChecked == value) return;
                zChecked = value;
                Invalidate();
                CheckedChangeEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Size comes from the checked image, else the unchecked one, else a 16-pixel box. For
            // example, 16 + 4 + 50 of text gives a width of 70.
            Image img = checkedImg ?? unCheckedImg;
            Size text = TextRenderer.MeasureText(textValue, Font);
            int imgWidth = img?.Width ?? 16;
            return new Size(imgWidth + Gap + text.Width, Math.Max(img?.Height ?? 16, text.Height));
        }

        private void FitSize()
        {
            // Setting Size goes through SetBoundsCore, which enforces the preferred size while
            // AutoSize is on.
            if (AutoSize) Size = GetPreferredSize(Size.Empty);
            Invalidate();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // While AutoSize is on, any width or height given by the caller or the designer is
            // replaced.
            if (AutoSize)
            {
                Size preferred = GetPreferredSize(Size.Empty);
                width = preferred.Width;
                height = preferred.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitSize(); }

        protected override void OnClick(EventArgs e)
        {
            // Toggling through the property raises CheckedChangeEvent before the Click handlers
            // run.
            ZChecked = !ZChecked;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image img = zChecked ? checkedImg : unCheckedImg;
            int x = 0;
            if (img != null)
            {
                e.Graphics.DrawImage(img, 0, (Height - img.Height) / 2, img.Width, img.Height);
                // Text starts after the image and the gap. With no image it starts at 0.
                x = img.Width + Gap;
            }
            TextRenderer.DrawText(e.Graphics, textValue, Font, new Rectangle(x, 0, Width - x, Height), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
