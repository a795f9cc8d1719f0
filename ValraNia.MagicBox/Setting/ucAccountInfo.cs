using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ValraNia.BLL.UserInfo;
using ValraNia.MagicBox.Delegate;
using ValraNia.Models;
using ValraNia.TWinControls.TWinButton;
using ValraNia.TWinControls.TWinTextBox;
using ValraNia.Utils.Extensions;

namespace ValraNia.MagicBox.Setting
{
    /// <summary>
    /// Settings page with the user name and account. The name is renamed on the service; the
    /// password page is opened over this page in the same host panel and removed from it on return.
    /// </summary>
    public class ucAccountInfo : UserControl
    {
        private Panel host = null;
        private string token = string.Empty;

        private UcTextBox txtName;

        /// <summary>
        /// 修改用户名称
        /// </summary>
        public event UpdateShowNameDelegate updateUserNameEvent;

        public ucAccountInfo(string name, string account, Panel _host, string _token)
        {
            host = _host;
            token = _token;
            InitializeComponent(name, account);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The name is trimmed before both the blank check and the upload, so surrounding
            // spaces are never sent.
            string newName = txtName.InputText.Trim();
            if (string.IsNullOrWhiteSpace(newName))
            {
                MessageBox.Show("名称不能为空", "提示");
                txtName.Focus();
                return;
            }
            JObject jObject = new JObject();
            jObject.Add("name", newName);
            ResponseModel response = null;
            // Each save builds a new client from the ServiceUrl setting and the token given at
            // construction.
            UserInfoBLL userInfoBll = new UserInfoBLL(ConfigurationManager.AppSettings["ServiceUrl"].ToStringEx(), token);
            if (userInfoBll.UpdateName(jObject.ToJson(), ref response))
            {
                // Listeners get the trimmed name only after the service accepts it.
                updateUserNameEvent?.Invoke(newName);
                MessageBox.Show("名称修改成功", "提示");
            }
            else
            {
                MessageBox.Show(response.message, "提示");
            }
        }

        private void lblUpdatePassword_Click(object sender, EventArgs e)
        {
            ucUpdatePassword ucPassword = new ucUpdatePassword(this, token) { Dock = DockStyle.Fill };
            // The password page is removed from the host and disposed when it raises its remove
            // event, which uncovers this page again.
            ucPassword.removeUserControlEvent += uc => { host.Controls.Remove(uc); uc.Dispose(); };
            host.Controls.Add(ucPassword);
            ucPassword.BringToFront();
        }

        private void InitializeComponent(string name, string account)
        {
            Font font = new Font("微软雅黑", 10F);
            Label lblTitle = new Label { AutoSize = true, Font = new Font("微软雅黑", 12F), Location = new Point(28, 34), Text = "账号信息" };
            Label lblName = new Label { AutoSize = true, Font = font, Location = new Point(28, 104), Text = "名称" };
            txtName = new UcTextBox
            {
                BackColor = Color.Transparent, ConerRadius = 6, IsRadius = true, IsShowRect = true, IsFocusColor = true,
                FocusBorderColor = Color.FromArgb(3, 192, 142), RectColor = Color.FromArgb(220, 220, 220), RectWidth = 1,
                PromptColor = Color.Gray, PromptText = "输入名称", PasswordChar = '\0', InputText = name,
                Location = new Point(110, 100), Size = new Size(300, 30)
            };
            TWinButton btnSave = new TWinButton
            {
                FlatStyle = FlatStyle.Flat, Font = font, ForeColor = Color.White, HoverColor = Color.FromArgb(3, 190, 142),
                NormalColor = Color.FromArgb(3, 190, 142), PressedColor = Color.FromArgb(3, 190, 142), Radius = 5,
                Location = new Point(430, 99), Size = new Size(101, 32), Text = "保存"
            };
            btnSave.FlatAppearance.BorderSize = 0;
            Label lblAccountTitle = new Label { AutoSize = true, Font = font, Location = new Point(28, 168), Text = "账号" };
            Label lblAccount = new Label { AutoSize = true, Font = font, Location = new Point(110, 168), Text = account };
            Label lblUpdatePassword = new Label { AutoSize = true, Cursor = Cursors.Hand, Font = new Font("微软雅黑", 10F, FontStyle.Underline), ForeColor = Color.FromArgb(3, 169, 244), Location = new Point(28, 232), Text = "修改密码" };
            btnSave.Click += btnSave_Click;
            lblUpdatePassword.Click += lblUpdatePassword_Click;
            Controls.AddRange(new Control[] { lblTitle, lblName, txtName, btnSave, lblAccountTitle, lblAccount, lblUpdatePassword });
            BackColor = Color.White;
            Size = new Size(598, 462);
        }
    }
}
