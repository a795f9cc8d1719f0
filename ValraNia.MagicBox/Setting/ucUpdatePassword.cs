/*
 * Password-change page shown in place of another user control. It validates the three inputs,
 * sends MD5 digests of the old and new passwords to the service, and on success rewrites the
 * remembered password in the local account file. Leaving the page, by the arrow or after success,
 * brings the stored control to front and raises removeUserControlEvent with this instance so the
 * owner can drop it. A failed request shows the service's message and keeps the page open.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using ValraNia.BLL.UserInfo;
using ValraNia.MagicBox.Delegate;
using ValraNia.Models;
using ValraNia.TWinControls.TWinButton;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;
using ValraNia.Utils.Utils;
using ValraNia.TWinControls.TWinTextBox;
using Newtonsoft.Json.Linq;

namespace ValraNia.MagicBox.Setting
{
    public partial class ucUpdatePassword : UserControl
    {
        /// <summary>
        /// The control to return to when this page closes.
        /// </summary>
        private UserControl userControl;

        /// <summary>
        /// Session token handed to UserInfoBLL for the update request.
        /// </summary>
        private string token = string.Empty;
        public event RemoveUserControlDelegate removeUserControlEvent;
        public ucUpdatePassword()
        {
            InitializeComponent();
        }

        public ucUpdatePassword(UserControl _userControl,string _token) : this()
        {
            this.userControl = _userControl;
            this.token = _token;
        }

        private void labelArrow_Click(object sender, EventArgs e)
        {
            // The previous control is brought to front before the removal event, so it is already
            // visible when this page goes away.
            this.userControl.BringToFront();
            removeUserControlEvent.Invoke(this);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {

            // CheckNewPwd shows its own message and sets focus, so the handler just stops.
            if (!this.CheckNewPwd())
            {
                return;
            }

            string serviceUrl = ConfigurationManager.AppSettings["ServiceUrl"].ToStringEx();

            JObject jObject = new JObject();
            // Each password is trimmed, prefixed with the same fixed text and hashed with MD5. The
            // new one goes under "password" and the old one under "oldPassword".
            jObject.Add("password", EncryptUtil.MD5Encrypt("LOGIN_PASSWORD_" + this.txtNewPwd.InputText.Trim()));
            jObject.Add("oldPassword", EncryptUtil.MD5Encrypt("LOGIN_PASSWORD_" + this.txtOldPwd.InputText.Trim()));


            // Filled through ref by UpdatePassword; its message is shown when the update fails.
            ResponseModel response = null;

            UserInfoBLL userInfoBll = new UserInfoBLL(serviceUrl, this.token);

            if (userInfoBll.UpdatePassword(jObject.ToJson(), ref response))
            {
                UpdateAccountXml();

                MessageBox.Show("密码修改成功", "提示");

                this.userControl.BringToFront();

                removeUserControlEvent.Invoke(this);
            }
            else
            {
                MessageBox.Show(response.message, "提示");

                this.txtOldPwd.Focus();
            }
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure. The old password is only
        /// checked for blank. Any failure on the new password clears both new fields so they are
        /// retyped together. Example: "abc 12" passes the length check but fails the space check.
        /// </summary>
        private bool CheckNewPwd()
        {
            if(string.IsNullOrWhiteSpace(this.txtOldPwd.InputText))
            {
                MessageBox.Show("请输入原密码", "提示");

                this.txtOldPwd.Focus();

                return false;
            }

            if(string.IsNullOrWhiteSpace(this.txtNewPwd.InputText))
            {
                MessageBox.Show("新密码不能为空", "提示");

                this.txtNewPwd.InputText = string.Empty;
                this.txtNewPwdConfirm.InputText = string.Empty;

                this.txtNewPwd.Focus();

                return false;
            }

            // Counts the untrimmed input, so "12345" fails while six characters pass.
            if (this.txtNewPwd.InputText.Length<6)
            {
                MessageBox.Show("新密码的长度不能小于6", "提示");

                this.txtNewPwd.InputText = string.Empty;
                this.txtNewPwdConfirm.InputText = string.Empty;

                this.txtNewPwd.Focus();
                return false;
            }

            if (this.txtNewPwd.InputText.IndexOf(" ")>=0)
            {
                MessageBox.Show("新密码中不能包含空格", "提示");

                this.txtNewPwd.InputText = string.Empty;
                this.txtNewPwdConfirm.InputText = string.Empty;

                this.txtNewPwd.Focus();
                return false;
            }


            // Plain Equals, so the comparison is exact and case-sensitive.
            if(!this.txtNewPwd.InputText.Equals(this.txtNewPwdConfirm.InputText))
            {
                MessageBox.Show("新密码和确认新密码不一致,请重新输入", "提示");

                this.txtNewPwd.InputText = string.Empty;
                this.txtNewPwdConfirm.InputText = string.Empty;

                this.txtNewPwd.Focus();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Works on account.xml under the user's Documents folder and returns quietly when it is
        /// absent. The stored password is replaced only when the remember node reads exactly
        /// "true".
        /// </summary>
        private void UpdateAccountXml()
        {
            string accountXmlPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)+ "\\ValraNia\\users\\account.xml";
            if (!File.Exists(accountXmlPath))
            {
                return;
            }

            string remember = XmlUtil.ReadNodeText(accountXmlPath, "users/magicbox/user/remember");
            if(remember=="true")
            {
                // Stored AES-encrypted with the key the sign-in uses for the saved token.
                string passwordEncrypt = EncryptUtil.AESEncryptString(LoginAndRegister.MagicBoxLoginByMobileCode.AES_KEY, this.txtNewPwd.InputText.Trim());

                XmlUtil.UpdateXmlNodeText(accountXmlPath, "users/magicbox/user/password", passwordEncrypt);
            }
        }
    }
}
