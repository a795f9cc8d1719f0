using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.MagicBox
{
    /// <summary>
    /// Splash that covers the browser host of the main window until the page's first frame has
    /// loaded; the main window then removes it.
    /// </summary>
    public class StartingUserControl : UserControl
    {
        public StartingUserControl(int width, int height)
        {
            PictureBox picLogo = new PictureBox { Image = Properties.Resources.logo_full_2x, SizeMode = PictureBoxSizeMode.AutoSize };
            Label lblLoading = new Label { AutoSize = true, Font = new Font("微软雅黑", 10F), ForeColor = Color.Gray, Text = "正在加载，请稍候..." };
            Controls.AddRange(new Control[] { picLogo, lblLoading });
            BackColor = Color.White;
            Size = new Size(width, height);
            picLogo.Location = new Point((width - picLogo.Width) / 2, height / 2 - picLogo.Height - 10);
            lblLoading.Location = new Point((width - lblLoading.PreferredWidth) / 2, height / 2 + 10);
        }
    }
}
