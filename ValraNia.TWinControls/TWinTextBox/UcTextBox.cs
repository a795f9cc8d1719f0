using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValraNia.TWinControls.TWinForm;

namespace ValraNia.TWinControls.TWinTextBox
{
    /// <summary>
    /// 输入框：圆角边框、获得焦点时的边框色、提示文字与密码字符
    /// </summary>
    public class UcTextBox : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        /// <summary>
        /// While true, textBox.Text holds the prompt, not user input, and InputText reads as empty.
        /// </summary>
        private bool showingPrompt;
        private string promptText = string.Empty;
        private Color promptColor = Color.Gray;
        private char passwordChar = '\0';
        private Color fillColor = Color.Empty;
        private Color rectColor = Color.FromArgb(220, 220, 220);
        private Color focusBorderColor = Color.FromArgb(3, 192, 142);
        private int rectWidth = 1;
        private int conerRadius = 6;
        private bool isRadius = true;
        private bool isShowRect = true;
        private bool isFocusColor = true;

        public UcTextBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            textBox.BorderStyle = BorderStyle.None;
            textBox.BackColor = Color.White;
            // Gaining focus removes the prompt, and losing focus puts it back if the box is empty.
            // Both repaint, since the border colour follows focus.
            textBox.GotFocus += (s, e) => { HidePrompt(); Invalidate(); };
            textBox.LostFocus += (s, e) => { ShowPrompt(); Invalidate(); };
            Controls.Add(textBox);
            ShowPrompt();
        }

        /// <summary>The text the user typed (never the prompt).</summary>
        public string InputText
        {
            get => showingPrompt ? string.Empty : textBox.Text;
            set
            {
                // The prompt is cleared first so the new value never mixes with it. An empty value
                // brings the prompt back while the box is unfocused.
                HidePrompt();
                textBox.Text = value ?? string.Empty;
                if (!textBox.Focused) ShowPrompt();
            }
        }

        public string PromptText { get => promptText; set { promptText = value ?? string.Empty; RefreshPrompt(); } }
        public Color PromptColor { get => promptColor; set { promptColor = value; RefreshPrompt(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; RefreshPrompt(); } }
        /// <summary>
        /// An empty FillColor means a white inner box.
        /// </summary>
        public Color FillColor { get => fillColor; set { fillColor = value; textBox.BackColor = value.IsEmpty ? Color.White : value; Invalidate(); } }
        public Color RectColor { get => rectColor; set { rectColor = value; Invalidate(); } }
        public Color FocusBorderColor { get => focusBorderColor; set { focusBorderColor = value; Invalidate(); } }
        public int RectWidth { get => rectWidth; set { rectWidth = value; Invalidate(); } }
        public int ConerRadius { get => conerRadius; set { conerRadius = value; LayoutTextBox(); Invalidate(); } }
        public bool IsRadius { get => isRadius; set { isRadius = value; Invalidate(); } }
        public bool IsShowRect { get => isShowRect; set { isShowRect = value; Invalidate(); } }
        public bool IsFocusColor { get => isFocusColor; set { isFocusColor = value; Invalidate(); } }

        private void ShowPrompt()
        {
            // The prompt is never shown over real text, nor when no prompt text is set.
            if (textBox.Text.Length > 0 || promptText.Length == 0) return;
            showingPrompt = true;
            // Prompt text is shown in clear, even in password mode.
            textBox.PasswordChar = '\0';
            textBox.ForeColor = promptColor;
            textBox.Text = promptText;
        }

        private void HidePrompt()
        {
            if (showingPrompt)
            {
                showingPrompt = false;
                textBox.Text = string.Empty;
            }
            // The user colour and password char are restored whether or not the prompt was
            // showing.
            textBox.ForeColor = ForeColor;
            textBox.PasswordChar = passwordChar;
        }

        private void RefreshPrompt()
        {
            // When the box is empty or showing the prompt, the prompt is rebuilt with the new
            // settings. Otherwise user text is showing, and only the password char needs updating.
            if (showingPrompt || textBox.Text.Length == 0)
            {
                HidePrompt();
                if (!textBox.Focused) ShowPrompt();
            }
            else
            {
                textBox.PasswordChar = passwordChar;
            }
        }

        private void LayoutTextBox()
        {
            // With padding 0, border 1 and radius 6: 1 + 3 = 4. A 100-wide control then gets a
            // 92-wide text box at x 4.
            int inset = Padding.Left + rectWidth + (isRadius ? conerRadius / 2 : 0);
            textBox.Width = Math.Max(1, Width - inset * 2);
            textBox.Location = new Point(inset, Math.Max(0, (Height - textBox.Height) / 2));
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutTextBox();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            textBox.Font = Font;
            LayoutTextBox();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus is passed to the inner box, which is where key input goes.
            textBox.Focus();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            textBox.Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = FormRadiusAndBorder.RoundedPath(rect, isRadius ? conerRadius : 0))
            {
                // The fill uses the text box's colour so the inner box blends into the rounded
                // surround.
                using (SolidBrush brush = new SolidBrush(textBox.BackColor))
                {
                    g.FillPath(brush, path);
                }
                if (isShowRect && rectWidth > 0)
                {
                    // The focus colour is used only while the inner box has focus and IsFocusColor
                    // is on.
                    Color border = isFocusColor && textBox.Focused ? focusBorderColor : rectColor;
                    using (Pen pen = new Pen(border, rectWidth))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }
    }
}
