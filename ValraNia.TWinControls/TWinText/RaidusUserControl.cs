using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValraNia.TWinControls.TWinForm;

namespace ValraNia.TWinControls.TWinText
{
    /// <summary>
    /// 圆角搜索框：回车或点击“搜索”时引发 SearchEvent，sender 为搜索文字
    /// </summary>
    public class RaidusUserControl : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Label searchIcon = new Label();

        /// <summary>Raised with the search text as sender (sender.ToString()).</summary>
        public event EventHandler SearchEvent;

        public RaidusUserControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            textBox.BorderStyle = BorderStyle.None;
            textBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // SuppressKeyPress keeps Enter from reaching the text box after it starts the
                    // search.
                    e.SuppressKeyPress = true;
                    OnSearch();
                }
            };
            searchIcon.Text = "搜索";
            searchIcon.AutoSize = false;
            searchIcon.TextAlign = ContentAlignment.MiddleCenter;
            searchIcon.Cursor = Cursors.Hand;
            searchIcon.Click += (s, e) => OnSearch();
            Controls.Add(textBox);
            Controls.Add(searchIcon);
        }

        private void OnSearch()
        {
            // The sender is the text string, not this control, so handlers need sender.ToString().
            // It may be an empty string.
            SearchEvent?.Invoke(textBox.Text, EventArgs.Empty);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // For Height 30: the radius is 15, and the icon is 38×30 at Width - 38 - 7. The text
            // box runs from x 15 to the icon's left edge.
            int radius = Height / 2;
            searchIcon.Size = new Size(Height + 8, Height);
            searchIcon.Location = new Point(Width - searchIcon.Width - radius / 2, 0);
            textBox.Location = new Point(radius, Math.Max(0, (Height - textBox.Height) / 2));
            // The text box stays at least 1 pixel wide even when the control is too narrow.
            textBox.Width = Math.Max(1, searchIcon.Left - radius);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            textBox.BackColor = searchIcon.BackColor = BackColor;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            textBox.Font = Font;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Filling with the parent colour first makes the corners outside the rounded shape
            // blend in.
            e.Graphics.Clear(Parent?.BackColor ?? BackColor);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = FormRadiusAndBorder.RoundedPath(new Rectangle(0, 0, Width - 1, Height - 1), Height / 2))
            using (SolidBrush brush = new SolidBrush(BackColor))
            using (Pen pen = new Pen(Color.FromArgb(220, 220, 220)))
            {
                e.Graphics.FillPath(brush, path);
                e.Graphics.DrawPath(pen, path);
            }
        }
    }
}
