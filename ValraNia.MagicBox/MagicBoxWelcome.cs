using System;
using System.Drawing;
using System.Windows.Forms;
using ValraNia.Models;
using ValraNia.TWinControls.TWinButton;

namespace ValraNia.MagicBox
{
    /// <summary>
    /// Greets the signed-in user before the main window opens. It is shown modally and closes on
    /// its button or by itself after three seconds.
    /// </summary>
    public class MagicBoxWelcome : Form
    {
        private Timer closeTimer;

        public MagicBoxWelcome(LoginResponseModel accountData)
        {
            // accountData and its data must not be null; only the name is kept, for the greeting.
            InitializeComponent(accountData.data.name);
        }

        private void InitializeComponent(string name)
        {
            Panel panelPic = new Panel { Dock = DockStyle.Top, Height = 120, BackgroundImage = Properties.Resources.img_landing_bg, BackgroundImageLayout = ImageLayout.Stretch };
            Label lblWelcome = new Label { AutoSize = false, Font = new Font("微软雅黑", 12F), Location = new Point(0, 140), Size = new Size(360, 40), Text = "欢迎使用闪电魔盒，" + name, TextAlign = ContentAlignment.MiddleCenter };
            TWinButton btnStart = new TWinButton
            {
                FlatStyle = FlatStyle.Flat, Font = new Font("微软雅黑", 9F), ForeColor = Color.White, HoverColor = Color.FromArgb(3, 190, 142),
                NormalColor = Color.FromArgb(3, 190, 142), PressedColor = Color.FromArgb(3, 190, 142), Radius = 5,
                Location = new Point(120, 196), Size = new Size(120, 32), Text = "开始使用"
            };
            btnStart.FlatAppearance.BorderSize = 0;
            btnStart.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lblWelcome, btnStart, panelPic });

            closeTimer = new Timer { Interval = 3000 };
            closeTimer.Tick += (s, e) => { closeTimer.Stop(); Close(); };
            Shown += (s, e) => closeTimer.Start();
            FormClosed += (s, e) => closeTimer.Dispose();

            AcceptButton = btnStart;
            BackColor = Color.White;
            ClientSize = new Size(360, 250);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "闪电魔盒";
        }
    }
}
