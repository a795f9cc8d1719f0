using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ValraNia.TWinControls.TWinPictureBox
{
    /// <summary>
    /// 圆形图片框：图片裁成圆形，外圈为渐变边框
    /// </summary>
    public class CircularPictureBox : PictureBox
    {
        private int borderSize = 2;
        private Color borderColor = Color.White;
        private Color borderColor2 = Color.FromArgb(3, 190, 142);
        private DashStyle borderLineStyle = DashStyle.Solid;
        private DashCap borderCapStyle = DashCap.Flat;
        private float gradientAngle = 50F;

        public int BorderSize { get => borderSize; set { borderSize = value; Invalidate(); } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Invalidate(); } }
        public Color BorderColor2 { get => borderColor2; set { borderColor2 = value; Invalidate(); } }
        public DashStyle BorderLineStyle { get => borderLineStyle; set { borderLineStyle = value; Invalidate(); } }
        public DashCap BorderCapStyle { get => borderCapStyle; set { borderCapStyle = value; Invalidate(); } }
        public float GradientAngle { get => gradientAngle; set { gradientAngle = value; Invalidate(); } }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            using (GraphicsPath path = new GraphicsPath())
            {
                // The region cuts the control to an ellipse, so painting and clicks outside it are
                // dropped. It is rebuilt on every resize.
                path.AddEllipse(0, 0, Width, Height);
                Region = new Region(path);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // A box too small for the border, or a border size of 0 or less, draws no border.
            if (borderSize <= 0 || Width <= borderSize || Height <= borderSize) return;
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // A pen is centred on its path, so insetting by half the width keeps the stroke
            // inside. Size 2 on 100×100 gives an ellipse at 1,1 of 98×98.
            Rectangle rect = new Rectangle(borderSize / 2, borderSize / 2, Width - borderSize, Height - borderSize);
            // The gradient spans the whole client area at GradientAngle degrees.
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, borderColor, borderColor2, gradientAngle))
            using (Pen pen = new Pen(brush, borderSize) { DashStyle = borderLineStyle, DashCap = borderCapStyle })
            {
                g.DrawEllipse(pen, rect);
            }
        }
    }
}
