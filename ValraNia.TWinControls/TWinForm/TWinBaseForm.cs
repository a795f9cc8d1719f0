using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.TWinControls.TWinForm
{
    /// <summary>
    /// 无边框基础窗体：自绘标题栏的窗体的基类，画一像素的浅灰边框
    /// </summary>
    public class TWinBaseForm : Form
    {
        public TWinBaseForm()
        {
            // Without a system frame, the one-pixel border drawn below is the only edge the form
            // shows.
            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.LightGray, ButtonBorderStyle.Solid);
        }
    }
}
