using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using ValraNia.Utils.Extensions;

namespace ValraNia.MagicBox.Setting
{
    /// <summary>
    /// Settings page with the product name and the client version (the Version setting).
    /// </summary>
    public class ucAbout : UserControl
    {
        public ucAbout()
        {
            // The version is read once, when the page is built, so a changed Version setting shows
            // only on a new page.
            Controls.AddRange(new Control[]
            {
                new Label { AutoSize = true, Font = new Font("微软雅黑", 12F), Location = new Point(28, 34), Text = "关于我们" },
                new PictureBox { Image = Properties.Resources.logo_full, Location = new Point(28, 90), SizeMode = PictureBoxSizeMode.AutoSize },
                new Label { AutoSize = true, Font = new Font("微软雅黑", 10F), Location = new Point(28, 160), Text = "闪电魔盒 V" + ConfigurationManager.AppSettings["Version"].ToStringEx() }
            });
            BackColor = Color.White;
            // Same 598×462 size as the other settings pages.
            Size = new Size(598, 462);
        }
    }
}
