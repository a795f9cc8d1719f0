using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.MagicBox.Setting
{
    /// <summary>
    /// Settings page with the contact details (placeholders).
    /// </summary>
    public class ucCommunicateUs : UserControl
    {
        public ucCommunicateUs()
        {
            // Shared 10 pt font for the three detail lines; the title uses 12 pt like the other
            // settings pages.
            Font font = new Font("微软雅黑", 10F);
            Controls.AddRange(new Control[]
            {
                new Label { AutoSize = true, Font = new Font("微软雅黑", 12F), Location = new Point(28, 34), Text = "联系我们" },
                new Label { AutoSize = true, Font = font, Location = new Point(28, 104), Text = "客服电话：400-000-0000" },
                new Label { AutoSize = true, Font = font, Location = new Point(28, 144), Text = "客服邮箱：service@vendor.example" },
                new Label { AutoSize = true, Font = font, Location = new Point(28, 184), Text = "官方网站：https://www.vendor.example" }
            });
            BackColor = Color.White;
            // Same 598×462 size as the other settings pages.
            Size = new Size(598, 462);
        }
    }
}
