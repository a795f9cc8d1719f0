using System;
using System.Drawing;
using System.Windows.Forms;
using ValraNia.TWinControls.TWinButton;

namespace ValraNia.MagicBox.LoginAndRegister
{
    /// <summary>
    /// Shown where the hidden registration window was after a successful registration. "立即登录"
    /// fills the new account and password into the password sign-in window, which shows again
    /// once the registration has ended. Closing this form ends the registration dialog through its
    /// DialogResult: Mono leaves a dialog that was ended by Hide alone half-modal.
    /// </summary>
    public class MagicBoxRegisterSucceed : Form
    {
        private MagicBoxLogin magicBoxLogin = null;
        private MagicBoxRegister magicBoxRegister = null;
        private string account = string.Empty;
        private string pwd = string.Empty;

        public MagicBoxRegisterSucceed(MagicBoxLogin _magicBoxLogin, MagicBoxRegister _magicBoxRegister, string _account, string _pwd)
        {
            magicBoxLogin = _magicBoxLogin;
            magicBoxRegister = _magicBoxRegister;
            account = _account;
            pwd = _pwd;
            InitializeComponent();
            StartPosition = FormStartPosition.Manual;
            Location = _magicBoxRegister.Location;
            FormClosed += (s, e) => magicBoxRegister.DialogResult = DialogResult.OK;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            magicBoxLogin.SetAccountAndPassword(account, pwd);
            Close();
        }

        private void InitializeComponent()
        {
            Label lblSucceed = new Label { AutoSize = false, Font = new Font("微软雅黑", 14F), ForeColor = Color.FromArgb(3, 190, 142), Location = new Point(0, 60), Size = new Size(360, 40), Text = "注册成功", TextAlign = ContentAlignment.MiddleCenter };
            Label lblAccount = new Label { AutoSize = false, Font = new Font("微软雅黑", 9F), Location = new Point(0, 110), Size = new Size(360, 30), Text = "账号：" + account, TextAlign = ContentAlignment.MiddleCenter };
            TWinButton btnLogin = new TWinButton
            {
                FlatStyle = FlatStyle.Flat, Font = new Font("微软雅黑", 9F), ForeColor = Color.White, HoverColor = Color.FromArgb(3, 190, 142),
                NormalColor = Color.FromArgb(3, 190, 142), PressedColor = Color.FromArgb(3, 190, 142), Radius = 5,
                Location = new Point(120, 170), Size = new Size(120, 32), Text = "立即登录"
            };
            btnLogin.FlatAppearance.BorderSize = 0;
            btnLogin.Click += btnLogin_Click;
            Controls.AddRange(new Control[] { lblSucceed, lblAccount, btnLogin });

            AcceptButton = btnLogin;
            BackColor = Color.White;
            ClientSize = new Size(360, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            Text = "闪电魔盒注册";
        }
    }
}
