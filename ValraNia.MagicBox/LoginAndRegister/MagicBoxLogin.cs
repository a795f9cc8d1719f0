using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using ValraNia.MagicBox.Delegate;
using ValraNia.Models;
using ValraNia.TWinControls.TWinButton;
using ValraNia.TWinControls.TWinForm;
using ValraNia.TWinControls.TWinTextBox;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;
using ValraNia.Utils.Utils;

namespace ValraNia.MagicBox.LoginAndRegister
{
    /// <summary>
    /// Sign-in window for account plus password, opened modally by the SMS sign-in window, which
    /// hides meanwhile. It returns to that window, opens the registration, or signs in and hands
    /// the response to LoginByPasswordEvent.
    /// </summary>
    public class MagicBoxLogin : Form
    {
        /// <summary>
        /// The SMS sign-in window stays hidden while this window is open. Only lblMobileLogin_Click
        /// shows it again.
        /// </summary>
        private MagicBoxLoginByMobileCode mobileLoginFrm = null;
        private string serviceUrl = string.Empty;
        private string loginUrl = string.Empty;
        private Point mPoint = new Point();
        /// <summary>
        /// Set when the window closes on purpose (signed in, or back to SMS sign-in). Any other
        /// close ends the program, since the SMS sign-in window is hidden.
        /// </summary>
        private bool isSwitched = false;

        private Panel panelTitle;
        private Panel panelPic;
        private PictureBox pictureBoxMin;
        private PictureBox pictureBoxClose;
        private UcTextBox txtAccount;
        private UcTextBox txtPassword;
        private ValraNia.TWinControls.TWinCheckBox.CheckBox chkAgreement;
        private Label lblUserAgreement;
        private Label lblMobileLogin;
        private Label lblRegister;
        private TWinButton btnLogin;

        /// <summary>
        /// 密码登录成功
        /// </summary>
        public event LoginByPasswordDelegate LoginByPasswordEvent;

        /// <summary>
        /// Opens at the given location, so it appears where the calling window was.
        /// </summary>
        public MagicBoxLogin(MagicBoxLoginByMobileCode _mobileLoginFrm, Point location)
        {
            mobileLoginFrm = _mobileLoginFrm;
            InitializeComponent();
            StartPosition = FormStartPosition.Manual;
            Location = location;
            // The sign-in URL is built once. The registration window receives the same service
            // URL.
            serviceUrl = ConfigurationManager.AppSettings["ServiceUrl"].ToStringEx();
            loginUrl = serviceUrl + "/account/login";
        }

        /// <summary>
        /// 注册成功后填入账号密码
        /// </summary>
        public void SetAccountAndPassword(string account, string password)
        {
            txtAccount.InputText = account;
            txtPassword.InputText = password;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The checkbox starts checked, so this only triggers if the user unchecks it.
            if (!chkAgreement.ZChecked)
            {
                MessageBox.Show("请先阅读并同意《用户协议》", "登录提示", MessageBoxButtons.OK);
                return;
            }
            if (string.IsNullOrWhiteSpace(txtAccount.InputText) || string.IsNullOrWhiteSpace(txtPassword.InputText))
            {
                MessageBox.Show("账号和密码不能为空!", "登录提示", MessageBoxButtons.OK);
                return;
            }
            // The password is hashed the way the registration sends it.
            LoginModel loginModel = new LoginModel();
            loginModel.loginAccount = txtAccount.InputText.Trim();
            // Trimmed before hashing, so spaces around the password are ignored.
            loginModel.password = EncryptUtil.MD5Encrypt("LOGIN_PASSWORD_" + txtPassword.InputText.Trim());
            loginModel.verificationCode = string.Empty;
            loginModel.from = "BOX";
            // The request runs on the UI thread, so the window does not respond until the reply
            // arrives.
            LoginResponseModel resData = HttpRequest.PostRequest(loginUrl, loginModel.ToJson()).FromJson<LoginResponseModel>();
            if (resData.code == "200")
            {
                RPALog.Info(loginModel.loginAccount + " 登录成功!");
                // Must be set before Close, or FormClosing ends the program.
                isSwitched = true;
                LoginByPasswordEvent?.Invoke(resData);
                Close();
            }
            else
            {
                MessageBox.Show(resData.message, "登录提示", MessageBoxButtons.OK);
            }
        }

        private void lblMobileLogin_Click(object sender, EventArgs e)
        {
            // Set before Close for the same reason. The SMS window takes over this window's
            // position.
            isSwitched = true;
            mobileLoginFrm.SetLocation(Location);
            mobileLoginFrm.Show();
            Close();
        }

        /// <summary>
        /// The registration runs modally while this window hides. Every way out of it shows this
        /// window again; the Show after it covers the success path, which leaves it hidden.
        /// </summary>
        private void lblRegister_Click(object sender, EventArgs e)
        {
            Hide();
            using (MagicBoxRegister register = new MagicBoxRegister(this, serviceUrl))
            {
                register.ShowDialog();
            }
            Show();
        }

        private void lblUserAgreement_Click(object sender, EventArgs e)
        {
            using (UserAgreementFrm userAgreementFrm = new UserAgreementFrm("https://www.vendor.example/useAgreement"))
            {
                userAgreementFrm.ShowDialog();
            }
        }

        /// <summary>
        /// A close without isSwitched, from the close icon or Alt+F4, ends the whole program.
        /// </summary>
        private void MagicBoxLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!isSwitched)
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Stores where the title bar was pressed. MouseMove keeps that point under the cursor:
        /// pressing at (10,5) with the cursor at (500,300) puts the window at (490,295).
        /// </summary>
        private void panelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            mPoint.X = e.X;
            mPoint.Y = e.Y;
        }

        private void panelTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point myPosition = MousePosition;
                myPosition.Offset(-mPoint.X, -mPoint.Y);
                Location = myPosition;
            }
        }

        private void MagicBoxLogin_Paint(object sender, PaintEventArgs e)
        {
            // The window has no system border. This draws a 4-pixel corner radius and a 1-pixel
            // light gray border inside the 1-pixel padding.
            FormRadiusAndBorder.FormRegionAndBorder(this, 4, e.Graphics, Color.LightGray, 1);
        }

        private static UcTextBox NewTextBox(string prompt, char passwordChar, int y)
        {
            return new UcTextBox
            {
                BackColor = Color.Transparent, ConerRadius = 6, IsRadius = true, IsShowRect = true, IsFocusColor = true,
                FocusBorderColor = Color.FromArgb(3, 192, 142), RectColor = Color.FromArgb(220, 220, 220), RectWidth = 1,
                PromptColor = Color.Gray, PromptText = prompt, PasswordChar = passwordChar, InputText = "",
                Location = new Point(31, y), Size = new Size(297, 32)
            };
        }

        /// <summary>
        /// panelTitle is added last, so it docks first and sits above panelPic. Enter triggers
        /// btnLogin.
        /// </summary>
        private void InitializeComponent()
        {
            Font font = new Font("微软雅黑", 9F);
            panelTitle = new Panel { Dock = DockStyle.Top, Height = 32 };
            pictureBoxMin = new PictureBox { Image = Properties.Resources.ic_sys_min, Location = new Point(285, 4), Size = new Size(24, 24), SizeMode = PictureBoxSizeMode.CenterImage };
            pictureBoxClose = new PictureBox { Image = Properties.Resources.ic_sys_close, Location = new Point(322, 4), Size = new Size(24, 24), SizeMode = PictureBoxSizeMode.CenterImage };
            panelTitle.Controls.AddRange(new Control[] { pictureBoxMin, pictureBoxClose });
            panelPic = new Panel { Dock = DockStyle.Top, Height = 120, BackgroundImage = Properties.Resources.img_landing_bg, BackgroundImageLayout = ImageLayout.Stretch };
            panelPic.Controls.Add(new Label { AutoSize = true, Font = new Font("微软雅黑", 10F), Location = new Point(31, 91), Text = "账号密码登录" });
            txtAccount = NewTextBox("手机号码/邮箱", '\0', 170);
            txtPassword = NewTextBox("登录密码", '*', 220);
            chkAgreement = new ValraNia.TWinControls.TWinCheckBox.CheckBox
            {
                AutoSize = true, BackColor = Color.White, CheckedImg = Properties.Resources.ic_checkbox_on, UnCheckedImg = Properties.Resources.ic_checkbox_off,
                Location = new Point(31, 280), TextValue = "阅读并同意", ZChecked = true
            };
            lblUserAgreement = new Label { AutoSize = true, Font = new Font("微软雅黑", 9F, FontStyle.Underline), ForeColor = Color.Gray, Text = "《用户协议》" };
            lblMobileLogin = new Label { AutoSize = true, Font = font, ForeColor = Color.FromArgb(3, 169, 244), Location = new Point(31, 394), Text = "短信验证码登录" };
            lblRegister = new Label { AutoSize = true, Font = font, ForeColor = Color.FromArgb(3, 169, 244), Location = new Point(31, 420), Text = "注册账号" };
            btnLogin = new TWinButton
            {
                FlatStyle = FlatStyle.Flat, Font = font, ForeColor = Color.White, HoverColor = Color.FromArgb(3, 190, 142), NormalColor = Color.FromArgb(3, 190, 142),
                PressedColor = Color.FromArgb(3, 190, 142), Radius = 5, Location = new Point(210, 388), Size = new Size(120, 32), Text = "立即登录"
            };
            btnLogin.FlatAppearance.BorderSize = 0;

            Controls.AddRange(new Control[] { txtAccount, txtPassword, chkAgreement, lblUserAgreement, lblMobileLogin, lblRegister, btnLogin, panelPic, panelTitle });

            panelTitle.MouseDown += panelTitle_MouseDown;
            panelTitle.MouseMove += panelTitle_MouseMove;
            pictureBoxMin.Click += (s, e) => WindowState = FormWindowState.Minimized;
            pictureBoxClose.Click += (s, e) => Close();
            lblUserAgreement.Click += lblUserAgreement_Click;
            lblMobileLogin.Click += lblMobileLogin_Click;
            lblRegister.Click += lblRegister_Click;
            btnLogin.Click += btnLogin_Click;
            // The agreement link follows the checkbox, whose width is known once it is laid out.
            Load += (s, e) => lblUserAgreement.Location = new Point(chkAgreement.Location.X + chkAgreement.Width, chkAgreement.Location.Y);
            FormClosing += MagicBoxLogin_FormClosing;
            Paint += MagicBoxLogin_Paint;

            AcceptButton = btnLogin;
            BackColor = Color.White;
            ClientSize = new Size(360, 458);
            FormBorderStyle = FormBorderStyle.None;
            Padding = new Padding(1);
            Text = "闪电魔盒登录";
        }
    }
}
