using System;
using System.Drawing;
using System.Windows.Forms;
using ValraNia.MagicBox.Delegate;
using ValraNia.Models;
using ValraNia.TWinControls.TWinButton;
using ValraNia.TWinControls.TWinTextBox;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace ValraNia.MagicBox.LoginAndRegister
{
    /// <summary>
    /// Picture captcha dialog of the SMS sign-in. It fetches the image for the account, and hands
    /// the typed code back through TransmitCode before it closes. Clicking the image fetches a new
    /// one.
    /// </summary>
    public class PicValidationCodeFrm : Form
    {
        private string account = string.Empty;
        private string captchaUrl = string.Empty;

        private PictureBox picVerifyImage;
        private UcTextBox txtPictureVerifyCode;
        private TWinButton btnOk;

        /// <summary>
        /// 传递图片验证码
        /// </summary>
        public event TransmitPictureValidationCodeDelegate TransmitCode;

        public PicValidationCodeFrm(string _account, string _captchaUrl)
        {
            account = _account;
            captchaUrl = _captchaUrl;
            InitializeComponent();
        }

        /// <summary>
        /// Every fetch clears the typed code. A response other than 200 keeps the previous image.
        /// </summary>
        private void RefreshImage()
        {
            CaptchaRequestModel captchaRequest = new CaptchaRequestModel();
            captchaRequest.loginAccount = account;
            captchaRequest.from = "BOX";
            // The request blocks the UI thread until it returns.
            CaptchaResponseModel captchaResponse = HttpRequest.PostRequest(captchaUrl, captchaRequest.ToJson()).FromJson<CaptchaResponseModel>();
            if (captchaResponse.code == "200")
            {
                picVerifyImage.Image = ImageUtil.ConvertBase64ToImage(captchaResponse.data);
            }
            txtPictureVerifyCode.InputText = string.Empty;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The code is trimmed. A blank code keeps the dialog open and sends nothing.
            string code = txtPictureVerifyCode.InputText.Trim();
            if (string.IsNullOrWhiteSpace(code))
            {
                MessageBox.Show("请输入图片验证码", "提示", MessageBoxButtons.OK);
                return;
            }
            // With no subscriber, the code is dropped. Closing through the title bar sends nothing
            // at all.
            TransmitCode?.Invoke(code);
            Close();
        }

        /// <summary>
        /// The first image is fetched on Load, so the dialog is shown before the request completes.
        /// </summary>
        private void InitializeComponent()
        {
            picVerifyImage = new PictureBox { Location = new Point(20, 20), Size = new Size(118, 36), SizeMode = PictureBoxSizeMode.StretchImage, Cursor = Cursors.Hand };
            txtPictureVerifyCode = new UcTextBox
            {
                BackColor = Color.Transparent, ConerRadius = 6, IsRadius = true, IsShowRect = true, IsFocusColor = true,
                FocusBorderColor = Color.FromArgb(3, 192, 142), RectColor = Color.FromArgb(220, 220, 220), RectWidth = 1,
                PromptColor = Color.Gray, PromptText = "图片验证码", PasswordChar = '\0', InputText = "",
                Location = new Point(150, 22), Size = new Size(130, 32)
            };
            btnOk = new TWinButton
            {
                FlatStyle = FlatStyle.Flat, Font = new Font("微软雅黑", 9F), ForeColor = Color.White, HoverColor = Color.FromArgb(3, 190, 142),
                NormalColor = Color.FromArgb(3, 190, 142), PressedColor = Color.FromArgb(3, 190, 142), Radius = 5,
                Location = new Point(160, 76), Size = new Size(120, 32), Text = "确定"
            };
            btnOk.FlatAppearance.BorderSize = 0;
            Controls.AddRange(new Control[] { picVerifyImage, txtPictureVerifyCode, btnOk });

            picVerifyImage.Click += (s, e) => RefreshImage();
            btnOk.Click += btnOk_Click;
            Load += (s, e) => RefreshImage();

            AcceptButton = btnOk;
            BackColor = Color.White;
            ClientSize = new Size(300, 126);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "请输入图片验证码";
        }
    }
}
