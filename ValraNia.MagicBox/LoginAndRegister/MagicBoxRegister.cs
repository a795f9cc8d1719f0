/*
 * Drives the account sign-up window, which registers a user by mobile number or by email against a
 * web service whose root URL is passed in from the login window. Requesting a code posts the
 * account to the send endpoint; on success a one-second timer counts the request link down from 59
 * before it can be clicked again, and when the service asks for a picture captcha a collapsed row
 * is expanded and its image fetched. Registering checks the agreement tick, account, code and
 * password in that order, then posts a hashed password, writes a per-user settings XML on success
 * and opens the success dialog. Most actions also send a usage record through DataRecordBLL keyed
 * by the current register type, and the close, return and taskbar-close paths show the login
 * window again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;
using ValraNia.BLL.DataRecord;
using ValraNia.Models;
using ValraNia.TWinControls.TWinForm;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace ValraNia.MagicBox.LoginAndRegister
{
    public class MagicBoxRegister : TWinBaseForm
    {
        /// <summary>
        /// Native user32 message box that closes by itself; every call here passes no owner window,
        /// type 0, id 0 and 3000 as the timeout argument, so prompts do not block the user for
        /// long.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MessageBoxTimeout")]
        private static extern int MessageBoxTimeout(IntPtr hWnd, string msg, string Caps, int type, int Id, int time);

        /// <summary>
        /// 鼠标移动点
        /// </summary>
        Point mPoint = new Point();

        /// <summary>
        /// 登录窗体
        /// </summary>
        MagicBoxLogin magicBoxLogin = null;

        /// <summary>
        /// Service root that the endpoint URLs are built from and that each DataRecordBLL is
        /// constructed with; it stays empty when the parameterless constructor is used alone.
        /// </summary>
        string serviceUrl = string.Empty;
        string emailCaptchaUrl = string.Empty;//发送邮箱验证码地址
        string registerUrl = string.Empty;//邮箱注册地址
        string captchaUrl = string.Empty;//验证码地址

        /// <summary>
        /// 是否获取验证码
        /// </summary>
        bool isGetCaptcha = false;

        /// <summary>
        /// 验证码等待时间
        /// </summary>
        int seconds = 59;
        //定义计时器
        private System.Timers.Timer timer;

        #region 注册类型枚举声明
        /// <summary>
        /// 注册类型枚举
        /// </summary>
        private enum RegisterType
        {
            /// <summary>
            /// 手机注册
            /// </summary>
            Mobile,
            /// <summary>
            /// 邮箱注册
            /// </summary>
            Email,
        }
        #endregion

        /// <summary>
        /// 当前的注册类型
        /// </summary>
        RegisterType registerType = RegisterType.Mobile;

        /// <summary>
        /// Builds the controls, then resets their text and colours; the URL fields stay empty until
        /// the overloaded constructor runs InitUrls.
        /// </summary>
        public MagicBoxRegister()
        {
            InitializeComponent();
            InitControls();
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the controls exist, then keeps the
        /// login window to show again on exit and derives the three endpoint URLs from the service
        /// root.
        /// </summary>
        public MagicBoxRegister(MagicBoxLogin _magicBoxLogin, string _serviceUrl) : this()
        {
            magicBoxLogin = _magicBoxLogin;

            serviceUrl = _serviceUrl;
            InitUrls();
        }

        #region 初始化Url
        /// <summary>
        /// 初始化Url
        /// </summary>
        private void InitUrls()
        {
            // Plain concatenation, so a root that ends in a slash yields a double slash, e.g.
            // "host/" becomes "host//account/sendCaptcha".
            emailCaptchaUrl = serviceUrl + "/account/sendCaptcha";//发送邮箱验证码地址
            registerUrl = serviceUrl + "/account/register";//邮箱注册地址
            captchaUrl = serviceUrl + "/account/generateCaptcha";//验证码地址
        }
        #endregion

        #region 初始化控件
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            // Height 1 collapses the picture-captcha row; because the rows are docked to the top,
            // the rows below move up to fill the space. The code-request handler later sets it to
            // 50 and also checks for 50 to tell whether the row is showing.
            panelPicture.Height = 1;
            txtEmailAddress.InputText = string.Empty;
            txtPictureVerifyCode.InputText = string.Empty;
            txtEmailVerifyCode.InputText = string.Empty;
            txtLoginPwd.Text = string.Empty;
            // Grey matches the unticked agreement box; chkAgreement_CheckedChangeEvent switches
            // between this grey and green whenever the tick changes.
            btnRegister.NormalColor = Color.FromArgb(224, 224, 224);
            // Places the agreement link 10 pixels to the right of the checkbox on the same row;
            // with the designer values (x 30, width 102) that is x = 142.
            lblUserAgreement.Location = new Point(chkAgreement.Location.X + chkAgreement.Size.Width + 10, chkAgreement.Location.Y);
        }
        #endregion
                
        #region 窗体加载事件
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void MagicBoxRegister_Load(object sender, EventArgs e)
        {
            // Applies the labels and prompts for the starting mobile type and clears the inputs
            // before the timer is created.
            SetControlByRegisterType();
            // The timer is only created here on Load, so handlers that touch it rely on Load
            // having run first.
            InitTimer();
        }
        #endregion

        #region 初始化计时器
        /// <summary>
        /// 初始化计时器
        /// </summary>
        private void InitTimer()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread because no
            // SynchronizingObject is set, which is why the handler marshals every label change
            // back through BeginInvoke.
            timer = new System.Timers.Timer();
            timer.Interval = 1000;
            timer.AutoReset = true;
            timer.Elapsed += Timer_Elapsed;
        }
        #endregion
        
        #region 计时器事件
        /// <summary>
        /// 计时器事件
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // seconds is read on the timer thread but decremented inside the UI-thread callback,
            // so the check and the decrement are not done together.
            if (seconds > 0)
            {
                // Skips the update once the label has been disposed, e.g. after the form has
                // closed while the timer is still running.
                if (!lblGetVerifyCode.IsDisposed)
                {
                    lblGetVerifyCode.BeginInvoke(new EventHandler((n, m) =>
                    {
                        // A queued update can run after earlier queued updates have already
                        // brought seconds to zero; this branch then restores the link text and
                        // drops seconds to -1, so the next tick takes the reset path.
                        if (seconds == 0)
                        {
                            lblGetVerifyCode.Text = "获取验证码";
                            lblGetVerifyCode.ForeColor = Color.FromArgb(3, 190, 142);
                            seconds--;
                        }
                        else
                        {
                            // Shows the remaining time and then counts down; starting from 59 the
                            // label reads 59, 58 … 1 over the first 59 ticks, leaving seconds at 0
                            // for the reset.
                            lblGetVerifyCode.Text = seconds + "秒";
                            lblGetVerifyCode.ForeColor = Color.Gray;
                            seconds--;
                        }
                    }));
                }
            }
            else
            {
                if (!lblGetVerifyCode.IsDisposed)
                {
                    lblGetVerifyCode.BeginInvoke(new EventHandler((n, m) =>
                    {
                        // Restores the clickable look and clears isGetCaptcha so
                        // lblGetVerifyCode_Click accepts a new request; disabling the timer stops
                        // further ticks until the next successful send sets seconds back to 59.
                        lblGetVerifyCode.Text = "获取验证码";
                        lblGetVerifyCode.ForeColor = Color.FromArgb(3, 190, 142);
                        isGetCaptcha = false;
                        timer.Enabled = false;
                    }));
                }
            }
        }
        #endregion
     
        #region 窗体移动
        /// <summary>
        /// Remembers where inside the title bar the button went down, so the form keeps that offset
        /// from the cursor while it is being dragged.
        /// </summary>
        private void panelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            mPoint.X = e.X;
            mPoint.Y = e.Y;
        }

        private void panelTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)//窗体采用左键拖动方式
            {
                // MousePosition is in screen coordinates; subtracting the saved offset puts the
                // form's corner under the same spot it was grabbed, e.g. a grab at (40,10) with
                // the cursor at (500,300) moves the form to (460,290).
                Point myPosittion = MousePosition;//获取鼠标位置
                myPosittion.Offset(-mPoint.X, -mPoint.Y);
                this.Location = myPosittion;
            }
        }
        #endregion
        
        #region 最小化按钮的鼠标进入、离开、单击事件
        private void pictureBoxMin_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxMin.BackColor = Color.FromArgb(3, 190, 142);
        }

        private void pictureBoxMin_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxMin.BackColor = Color.FromArgb(255, 255, 255);
        }

        private void pictureBoxMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        #endregion

        #region 关闭按钮的鼠标进入、离开、单击事件
        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxClose.BackColor = Color.Red;
        }

        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxClose.BackColor = Color.FromArgb(255, 255, 255);
        }

        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            // Set before Close so MagicBoxRegister_FormClosing does not record the exit a second
            // time or show the login window twice.
            isRightCornerClosed = true;

            UploadDataAfterExitRegisterForm("点击右上角关闭按钮");

            this.Close();
            magicBoxLogin.Show();
        }
        #endregion
        
        #region 返回登录按钮单击事件
        /// <summary>
        /// 返回登录按钮单击事件
        /// </summary>
        private void lblReturnLogin_Click(object sender, EventArgs e)
        {
            // Stops the countdown before closing so no further ticks queue updates for this
            // window.
            timer.Enabled = false;

            // Same flag as the close button: the exit has already been recorded and the login
            // window is shown here instead of in FormClosing.
            isRightCornerClosed = true;

            UploadDataAfterExitRegisterForm("点击返回登录");

            this.Close();
            magicBoxLogin.Show(); 
        }

        /// <summary>
        /// 正常关闭窗口
        /// </summary>
        bool isRightCornerClosed = false;
        /// <summary>
        /// 窗体正在关闭事件
        /// </summary>
        private void MagicBoxRegister_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user count; closes from any other CloseReason neither
            // record an exit nor bring back the login window.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // True only when the form is closed some other way than the close button or the
                // return link, such as the taskbar menu.
                if (!isRightCornerClosed)
                {
                    UploadDataAfterExitRegisterForm("点击任务栏右键关闭窗口");

                    magicBoxLogin.Show();
                }
            }
        }

        #region 退出注册窗体后上传数据
        /// <summary>
        /// 退出注册窗体后上传数据
        /// </summary>
        /// <param name="description"></param>
        private void UploadDataAfterExitRegisterForm(string description)
        {
            // Picks the record identifier by the register type current at the time of the call,
            // with the description telling how the user left or which switch was made.
            if (registerType == RegisterType.Email)
            {
                DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                dataRecordBLL.UploadDataByDescription("", "5bda74258a1144c8a241ea96cec33b91", description);
            }
            else if (registerType == RegisterType.Mobile)
            {
                DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                dataRecordBLL.UploadDataByDescription("", "c15f022bccd944d193c1179f806a35bc", description);
            }
        }
        #endregion
        #endregion
        
        #region 立即注册按钮单击事件
        /// <summary>
        /// 立即注册按钮单击事件
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            //记录用户进入注册账号流程
            if (registerType == RegisterType.Mobile)
            {
                // This entry record is sent before any check, so it is logged even when the
                // agreement or validation checks stop the registration.
                DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                dataRecordBLL.UploadData("", "883c6dfe31254a08885f50a58c39f790");
            }
            else if (registerType == RegisterType.Email)
            {
                DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                dataRecordBLL.UploadData("", "e08c36e480b04140a15878ae48ab3355");
            }

            // The agreement tick is checked first; until it is set none of the field checks run.
            if (!chkAgreement.ZChecked) //未点击勾选条件
            {
                MessageBoxTimeout(IntPtr.Zero, "请先勾选用户协议", "注册提示", 0, 0, 3000);
                return;
            }

            string message = string.Empty;

            // The three checks run one at a time and stop at the first failure, so only one
            // message is shown, e.g. an empty account hides any password problem.
            if (!ValidateAccount("account", out message))
            {
                MessageBoxTimeout(IntPtr.Zero, message, "注册提示", 0, 0, 3000);
                return;
            }

            if (!ValidateAccount("verify", out message))
            {
                MessageBoxTimeout(IntPtr.Zero, message, "注册提示", 0, 0, 3000);
                return;
            }

            if (!ValidateAccount("password", out message))
            {
                MessageBoxTimeout(IntPtr.Zero, message, "注册提示", 0, 0, 3000);
                return;
            }

            //注册提交
            string registerData = GenerateRegisterData();
            // Posts the JSON body to the register endpoint, and the reply is read as
            // RegisterResponseModel; only the code string "200" counts as success.
            string registerResult = HttpRequest.PostRequest(registerUrl, registerData, "", "");
            RegisterResponseModel registerResModel = registerResult.FromJson<RegisterResponseModel>();
            if (registerResModel.code == "200")
            {
                //增加注册成功的记录数量
                if (registerType == RegisterType.Mobile)
                {
                    DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                    // The new account's id is attached to the success record, unlike the entry and
                    // failure records, which send an empty first argument.
                    dataRecordBLL.UploadData(registerResModel.data.id.ToString(), "aa0c601e2d174d5285e3adeb9d2154ea");
                }
                else if (registerType == RegisterType.Email)
                {
                    DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                    dataRecordBLL.UploadData(registerResModel.data.id.ToString(), "b434ff7b0f9348a4902bacef42c4e57c");
                }

                //记录注册成功信息（AboutNovice=1 AboutClose=0）
                RecordRegisterSucceedInfo(registerResModel.data.id.ToString());

                // The register form is hidden, not closed, while the modal success dialog runs;
                // that dialog receives the login window, this form, the entered account and
                // password.
                this.Hide();
                using (MagicBoxRegisterSucceed magicBoxRegisterSucceed = new MagicBoxRegisterSucceed(magicBoxLogin, this, txtEmailAddress.InputText, txtLoginPwd.InputText))
                {
                    magicBoxRegisterSucceed.ShowDialog();
                }
            }
            else
            {
                if (registerType == RegisterType.Mobile)
                {
                    DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                    // On failure the service message is both recorded with the current type's
                    // identifier and shown to the user in a normal message box that waits for OK.
                    dataRecordBLL.UploadDataByDescription("", "983f2ed306d844f3a5f84cc558f2a1d1", registerResModel.message);
                }
                else if (registerType == RegisterType.Email)
                {
                    DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                    dataRecordBLL.UploadDataByDescription("", "63761f50c8024a649cff0f9fe2d8f47c", registerResModel.message);
                }
                MessageBox.Show(registerResModel.message, "注册提示", MessageBoxButtons.OK);
            }
        }
        #endregion

        #region 保存注册成功 信息到xml文件中
        /// <summary>
        /// 保存注册成功 信息到xml文件中
        /// </summary>
        /// <param name="userId"></param>
        private void RecordRegisterSucceedInfo(string userId)
        {
            //xml文件的路径
            string path = new ValraNia.BLL.OperateHelper.PathHelper(userId, "magicbox").GetUserConfigXmlPath();

            // The settings file is only written when it is missing, so settings already saved for
            // that user id are left unchanged.
            if (!File.Exists(path)) //配置文件路径不存在
            {
                #region 创建文件夹
                // The folder is created first so the XML file has somewhere to be written.
                string dir = Path.GetDirectoryName(path);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                #endregion

                // Creates a root Setting element and adds AboutNovice = 1 and AboutClose = 0 under
                // it.
                XmlUtil.CreateXml(path, "Setting");
                XmlUtil.AddXmlNode(path, "Setting", "AboutNovice", "1");
                XmlUtil.AddXmlNode(path, "Setting", "AboutClose", "0");
            }
        }
        #endregion

        #region 生成注册参数
        /// <summary>
        /// 生成注册参数
        /// </summary>
        private string GenerateRegisterData()
        {
            RegisterPasswordRequestModel registerReqModel = new RegisterPasswordRequestModel();
            // The account and code are trimmed here, while ValidateAccount checks the untrimmed
            // account text, so an account with a leading space is rejected before it reaches this
            // point.
            registerReqModel.loginAccount = txtEmailAddress.InputText.Trim();
            registerReqModel.verificationCode = txtEmailVerifyCode.InputText.Trim();
            // The password is sent as the MD5 of "LOGIN_PASSWORD_" followed by the trimmed input,
            // e.g. "secret1" is hashed as "LOGIN_PASSWORD_secret1"; validation already rejects
            // spaces, so the trim has nothing to remove.
            registerReqModel.password = EncryptUtil.MD5Encrypt("LOGIN_PASSWORD_" + txtLoginPwd.InputText.Trim());
            return registerReqModel.ToJson();
        }
        #endregion

        #region 账号信息验证
        /// <summary>
        /// 账号信息验证
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool ValidateAccount(string type, out string message)
        {
            // message stays empty whenever the method returns true.
            message = string.Empty;

            switch (type)
            {
                case "account":
                    {
                        // The account text is shared by both types; whether it is tested as an
                        // email or as a phone number depends on registerType.
                        if (txtEmailAddress.InputText.Length == 0)
                        {
                            message = "账号不能为空";
                            return false;
                        }
                        string strRegex;
                        if (registerType == RegisterType.Email)
                        {
                            strRegex = @"^[\w-]+@[\w-]+\.(com|net|org|edu|mil|tv|biz|info)$";//邮箱验证的正则表达式
                            if (!System.Text.RegularExpressions.Regex.IsMatch(txtEmailAddress.InputText, strRegex))
                            {
                                message = "邮箱号输入错误，请重新输入!";
                                return false;
                            }
                        }
                        else
                        {
                            // Exactly eleven digits starting with 1, e.g. "12345678901" passes
                            // while "2345678901" (ten digits) fails.
                            strRegex = @"^(1)\d{10}$";//手机号验证的正则表达式
                            if (!System.Text.RegularExpressions.Regex.IsMatch(txtEmailAddress.InputText, strRegex))
                            {
                                message = "手机号输入错误，请重新输入!";
                                return false;
                            }
                        }
                        break;
                    }
                case "password":
                    {
                        // Checks run from empty, to shorter than six characters, to containing a
                        // space, so "abc" gives the length message and "abc 123" the general
                        // error.
                        if (txtLoginPwd.InputText.Length == 0)
                        {
                            message = "密码不能为空";
                            return false;
                        }
                        else if (txtLoginPwd.InputText.Length < 6)
                        {
                            message = "密码的长度不能小于6";
                            return false;
                        }
                        else if (txtLoginPwd.InputText.IndexOf(" ") >= 0)
                        {
                            message = "密码输入错误，请重新输入";
                            return false;
                        }
                        break;
                    }
                // Only checks that the code is not empty; whether it is correct is decided by the
                // service on registration.
                case "verify":
                    {
                        if (txtEmailVerifyCode.InputText.Length == 0)
                        {
                            message = "验证码不能为空";
                            return false;
                        }
                        break;
                    }
                default:
                    {
                        // Any other type string passes without a check.
                        break;
                    }
            }
            return true;
        }
        #endregion
        
        #region 勾选《用户协议》
        /// <summary>
        /// 勾选《用户协议》
        /// </summary>
        private void chkAgreement_CheckedChangeEvent(object sender, EventArgs e)
        {
            // Only the button's normal colour changes; the click handler still checks the tick
            // itself.
            if (chkAgreement.ZChecked)
            {
                btnRegister.NormalColor = Color.FromArgb(3, 192, 124);
            }
            else
            {
                btnRegister.NormalColor = Color.FromArgb(224, 224, 224);
            }
        }
        #endregion
        
        #region 获取邮箱验证码
        private void lblGetVerifyCode_Click(object sender, EventArgs e)
        {
            // Blocks new requests while the countdown runs; the timer clears this flag when it
            // reaches zero.
            if (isGetCaptcha)
            {
                return;
            }

            string message = string.Empty;
            // Only the account is checked before a code is requested; the password and code fields
            // may still be empty.
            if (!ValidateAccount("account", out message))
            {
                MessageBoxTimeout(IntPtr.Zero, message, "注册提示", 0, 0, 3000);
                return;
            }

            // The body includes the picture-captcha text, which stays empty until the picture row
            // has been shown and filled in.
            string emailPostData = GenerateCaptchaData();

            string emailSendInfo = HttpRequest.PostRequest(emailCaptchaUrl, emailPostData, "", "");
            LoginResponseModel captchaResModel = emailSendInfo.FromJson<LoginResponseModel>();//邮件验证码模型
            if (captchaResModel.code == "200")
            {
                // Arms the countdown: the flag blocks repeat clicks and seconds restarts at 59
                // even when a previous countdown left it at another value.
                this.isGetCaptcha = true;
                timer.Enabled = true;
                seconds = 59;

                //上传记录 点击获取验证码
                if (registerType == RegisterType.Email)
                {
                    DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                    dataRecordBLL.UploadData("", "c02f955d382e45419b862abb94c2e224");

                    MessageBoxTimeout(IntPtr.Zero, "验证码已发送,请到邮箱“" + txtEmailAddress.InputText + "”中查看！", "注册提示", 0, 0, 3000);
                }
                else
                {
                    DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                    dataRecordBLL.UploadData("", "f4cc4e4592534f15b04de8217ad9532d");

                    MessageBoxTimeout(IntPtr.Zero, "验证码已发送,请到短信中查收！", "注册提示", 0, 0, 3000);
                }

                //成功发送验证，判断是否有图片验证码输入操作
                if (panelPicture.Height == 50)//有图片验证码输入框时刷新图片验证码
                {
                    string data;
                    if (GetVerificationCode(out data))
                    {
                        picVerifyImage.Image = ImageUtil.ConvertBase64ToImage(data);
                        this.txtPictureVerifyCode.InputText = string.Empty;
                    }
                }
            }
            else if (captchaResModel.code == "10002")
            {
                UploadDataAfterValidationCodeFail(captchaResModel.message);

                //弹出验证码
                string data;
                if (GetVerificationCode(out data))
                {
                    picVerifyImage.Image = ImageUtil.ConvertBase64ToImage(data);
                }

                // Setting 50 both shows the row and marks it as open for the success branch above.
                panelPicture.Height = 50;
                MessageBoxTimeout(IntPtr.Zero, "该账号获取验证码已超过3次,请输入图片验证码", "注册提示", 0, 0, 3000);
                return;
            }
            else if (captchaResModel.code == "10000")
            {
                // Failure is recorded and the service message is shown; the else branch below does
                // the same for every other code.
                UploadDataAfterValidationCodeFail(captchaResModel.message);

                MessageBoxTimeout(IntPtr.Zero, captchaResModel.message, "注册提示", 0, 0, 3000);
                return;
            }
            else
            {
                UploadDataAfterValidationCodeFail(captchaResModel.message);

                MessageBoxTimeout(IntPtr.Zero, captchaResModel.message, "注册提示", 0, 0, 3000);
                return;
            }
        }

        /// <summary>
        /// 上传验证码获取失败记录
        /// </summary>
        /// <param name="errorMessage"></param>
        private void UploadDataAfterValidationCodeFail(string errorMessage)
        {
            //上传记录 验证码获取失败
            if (registerType == RegisterType.Email)
            {
                DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                dataRecordBLL.UploadDataByDescription("", "d334c3e076f24a61bab726548da19bf2", errorMessage);
            }
            else
            {
                DataRecordBLL dataRecordBLL = new DataRecordBLL(serviceUrl);
                dataRecordBLL.UploadDataByDescription("", "ce670ede35fb4f7d8fab654e6b241447", errorMessage);
            }
        }
        #endregion

        #region 获取验证码图片
        /// <summary>
        /// 获取验证码图片
        /// </summary>
        /// <param name="base64String"></param>
        /// <returns></returns>
        private bool GetVerificationCode(out string base64String)
        {
            CaptchaRequestModel captchaReqModel = new CaptchaRequestModel();
            captchaReqModel.loginAccount = txtEmailAddress.InputText.Trim();
            // Fetches a captcha image for the current trimmed account; on code "200" the data
            // field is handed back as the Base64 text of the image, otherwise an empty string and
            // false.
            captchaReqModel.from = "BOX";

            string data = captchaReqModel.ToJson();
            string result = HttpRequest.PostRequest(captchaUrl, data, "", "");
            CaptchaResponseModel captchaResModel = result.FromJson<CaptchaResponseModel>();

            if (captchaResModel.code == "200")
            {
                //验证码图形数据
                base64String = captchaResModel.data;
                return true;
            }
            else
            {

                base64String = string.Empty;
                return false;
            }
        }
        #endregion
        
        #region 生成验证码数据
        /// <summary>
        /// 生成验证码数据
        /// </summary>
        /// <returns></returns>
        private string GenerateCaptchaData()
        {
            // Builds the code request body with a fixed purpose and source plus the trimmed
            // account and picture-captcha text.
            RegisterCaptchaRequestModel captchaReqModel = new RegisterCaptchaRequestModel();
            captchaReqModel.captchaTypeEnum = "REGISTER";
            captchaReqModel.loginAccount = txtEmailAddress.InputText.Trim();
            captchaReqModel.verificationCode = txtPictureVerifyCode.InputText.Trim();
            captchaReqModel.from = "BOX";
            return captchaReqModel.ToJson();
        }
        #endregion

        #region 点击验证码
        private void picVerifyImage_Click(object sender, EventArgs e)
        {
            string data;
            // Clicking the image asks for a new one; on failure the old image stays.
            if (GetVerificationCode(out data))
            {
                picVerifyImage.Image = ImageUtil.ConvertBase64ToImage(data);
            }
        }
        #endregion

        #region 《用户协议》单击事件
        /// <summary>
        /// 《用户协议》单击事件
        /// </summary>
        private void lblUserAgreement_Click(object sender, EventArgs e)
        {
            string url = "https://www.agreement-site.example/#/useAgreement";
            // The agreement page opens in a modal window that is disposed when it closes.
            using (UserAgreementFrm userAgreementFrm = new UserAgreementFrm(url))
            {
                userAgreementFrm.ShowDialog();
            }
        }
        #endregion

        #region 根据注册类型对控件进行初始化显示
        /// <summary>
        /// 根据注册类型对控件进行初始化显示
        /// </summary>
        private void SetControlByRegisterType()
        {
            // Same family and size as the label's designer font, so the measured width matches the
            // drawn text.
            Font font = new Font("微软雅黑", 9f);
            switch (registerType)
            {
                case RegisterType.Mobile:
                    {
                        #region 由邮箱注册切换到手机注册
                        lblRegister.Text = "手机号注册";
                        txtEmailAddress.PromptText = "手机号码";
                        txtEmailVerifyCode.PromptText = "手机验证码";

                        // The switch label always names the other type, which is what
                        // lblRegisterType_Click reads to decide where to switch.
                        lblRegisterType.Text = "邮箱注册";
                        lblRegisterType.Image = MagicBox.Properties.Resources.ic_register_email;
                        //计算文字所占的宽度
                        Size stringSize = System.Windows.Forms.TextRenderer.MeasureText("邮箱注册", font);
                        //设置宽度
                        lblRegisterType.Size = new Size(stringSize.Width + 16, stringSize.Height);
                        break;
                        #endregion
                    }
                case RegisterType.Email:
                    {
                        #region 由手机注册切换到邮箱注册
                        lblRegister.Text = "邮箱注册";
                        txtEmailAddress.PromptText = "邮箱地址";
                        txtEmailVerifyCode.PromptText = "邮箱验证码";

                        lblRegisterType.Text = "手机号注册";
                        lblRegisterType.Image = MagicBox.Properties.Resources.ic_register_phone;
                        //计算文字所占的宽度
                        Size stringSize = System.Windows.Forms.TextRenderer.MeasureText("手机号注册", font);
                        //设置宽度
                        lblRegisterType.Size = new Size(stringSize.Width + 16, stringSize.Height);
                        break;
                        #endregion
                    }
            }
            // Clearing the fields on every switch stops an email typed in one mode from being
            // checked as a phone number in the other.
            txtEmailAddress.InputText = string.Empty;
            txtEmailVerifyCode.InputText = string.Empty;
            txtLoginPwd.InputText = string.Empty;

            this.Refresh();
        }
        #endregion

        #region 切换注册类型
        /// <summary>
        /// 切换注册类型
        /// </summary>
        private void lblRegisterType_Click(object sender, EventArgs e)
        {
            // The label text, not registerType, decides the direction; if that text is changed in
            // SetControlByRegisterType it must be changed here too.
            if (lblRegisterType.Text == "邮箱注册")
            {
                // registerType changes before the upload, so the record uses the identifier of the
                // newly chosen type.
                registerType = RegisterType.Email;

                UploadDataAfterExitRegisterForm("点击手机号注册");

                SetControlByRegisterType();
            }
            else if (lblRegisterType.Text == "手机号注册")
            {
                registerType = RegisterType.Mobile;

                UploadDataAfterExitRegisterForm("点击邮箱注册");

                SetControlByRegisterType();
            }
        }
        #endregion

        #region 窗体默认方法
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only on an explicit dispose, then lets the
            // base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
                
        /// <summary>
        /// Creates the controls and sets their layout, images and event wiring; the rows are docked
        /// to the top in reverse order of addition, and the form's background colour is also its
        /// transparency key, so any area not covered by panelFill is transparent.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagicBoxRegister));
            this.panelFill = new System.Windows.Forms.Panel();
            this.lblRegisterType = new System.Windows.Forms.Label();
            this.lblUserAgreement = new System.Windows.Forms.Label();
            this.chkAgreement = new ValraNia.TWinControls.TWinCheckBox.CheckBox();
            this.panelPwd = new System.Windows.Forms.Panel();
            this.txtLoginPwd = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.btnRegister = new ValraNia.TWinControls.TWinButton.TWinButton();
            this.panelVerify = new System.Windows.Forms.Panel();
            this.ucTextBox4 = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.txtEmailVerifyCode = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.lblGetVerifyCode = new System.Windows.Forms.Label();
            this.panelPicture = new System.Windows.Forms.Panel();
            this.txtPictureVerifyCode = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.picVerifyImage = new System.Windows.Forms.PictureBox();
            this.panelEmail = new System.Windows.Forms.Panel();
            this.txtEmailAddress = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.panelPic = new System.Windows.Forms.Panel();
            this.lblRegister = new System.Windows.Forms.Label();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.lblReturnLogin = new System.Windows.Forms.Label();
            this.pictureBoxMin = new System.Windows.Forms.PictureBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.panelFill.SuspendLayout();
            this.panelPwd.SuspendLayout();
            this.panelVerify.SuspendLayout();
            this.panelPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVerifyImage)).BeginInit();
            this.panelEmail.SuspendLayout();
            this.panelPic.SuspendLayout();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // panelFill
            // 
            this.panelFill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFill.BackColor = System.Drawing.Color.White;
            this.panelFill.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panelFill.Controls.Add(this.lblRegisterType);
            this.panelFill.Controls.Add(this.lblUserAgreement);
            this.panelFill.Controls.Add(this.chkAgreement);
            this.panelFill.Controls.Add(this.panelPwd);
            this.panelFill.Controls.Add(this.btnRegister);
            this.panelFill.Controls.Add(this.panelVerify);
            this.panelFill.Controls.Add(this.panelPicture);
            this.panelFill.Controls.Add(this.panelEmail);
            this.panelFill.Controls.Add(this.panelPic);
            this.panelFill.Controls.Add(this.panelTitle);
            this.panelFill.Location = new System.Drawing.Point(0, 0);
            this.panelFill.Name = "panelFill";
            this.panelFill.Size = new System.Drawing.Size(360, 488);
            this.panelFill.TabIndex = 0;
            // 
            // lblRegisterType
            // 
            this.lblRegisterType.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRegisterType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(169)))), ((int)(((byte)(244)))));
            this.lblRegisterType.Image = global::ValraNia.MagicBox.Properties.Resources.ic_register_email;
            this.lblRegisterType.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRegisterType.Location = new System.Drawing.Point(30, 444);
            this.lblRegisterType.Name = "lblRegisterType";
            this.lblRegisterType.Size = new System.Drawing.Size(90, 20);
            this.lblRegisterType.TabIndex = 19;
            this.lblRegisterType.Text = "邮箱注册";
            this.lblRegisterType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblRegisterType.Visible = false;
            this.lblRegisterType.Click += new System.EventHandler(this.lblRegisterType_Click);
            // 
            // lblUserAgreement
            // 
            this.lblUserAgreement.AutoSize = true;
            this.lblUserAgreement.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUserAgreement.Location = new System.Drawing.Point(84, 383);
            this.lblUserAgreement.Name = "lblUserAgreement";
            this.lblUserAgreement.Size = new System.Drawing.Size(99, 20);
            this.lblUserAgreement.TabIndex = 18;
            this.lblUserAgreement.Text = "《用户协议》";
            this.lblUserAgreement.Click += new System.EventHandler(this.lblUserAgreement_Click);
            // 
            // chkAgreement
            // 
            this.chkAgreement.AutoSize = true;
            this.chkAgreement.BackColor = System.Drawing.Color.White;
            this.chkAgreement.CheckedImg = global::ValraNia.MagicBox.Properties.Resources.ic_checkbox_on;
            this.chkAgreement.Location = new System.Drawing.Point(30, 383);
            this.chkAgreement.Name = "chkAgreement";
            this.chkAgreement.Size = new System.Drawing.Size(102, 20);
            this.chkAgreement.TabIndex = 12;
            this.chkAgreement.TextValue = "阅读并同意";
            this.chkAgreement.UnCheckedImg = global::ValraNia.MagicBox.Properties.Resources.ic_checkbox_off;
            this.chkAgreement.ZChecked = false;
            this.chkAgreement.CheckedChangeEvent += new System.EventHandler(this.chkAgreement_CheckedChangeEvent);
            // 
            // panelPwd
            // 
            this.panelPwd.Controls.Add(this.txtLoginPwd);
            this.panelPwd.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPwd.Location = new System.Drawing.Point(0, 308);
            this.panelPwd.Name = "panelPwd";
            this.panelPwd.Size = new System.Drawing.Size(360, 52);
            this.panelPwd.TabIndex = 11;
            // 
            // txtLoginPwd
            // 
            this.txtLoginPwd.BackColor = System.Drawing.Color.Transparent;
            this.txtLoginPwd.ConerRadius = 6;
            this.txtLoginPwd.FillColor = System.Drawing.Color.Empty;
            this.txtLoginPwd.FocusBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(192)))), ((int)(((byte)(142)))));
            this.txtLoginPwd.InputText = "";
            this.txtLoginPwd.IsFocusColor = true;
            this.txtLoginPwd.IsRadius = true;
            this.txtLoginPwd.IsShowRect = true;
            this.txtLoginPwd.Location = new System.Drawing.Point(32, 10);
            this.txtLoginPwd.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtLoginPwd.Name = "txtLoginPwd";
            this.txtLoginPwd.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtLoginPwd.PasswordChar = '*';
            this.txtLoginPwd.PromptColor = System.Drawing.Color.Gray;
            this.txtLoginPwd.PromptText = "设置登录密码";
            this.txtLoginPwd.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.txtLoginPwd.RectWidth = 1;
            this.txtLoginPwd.Size = new System.Drawing.Size(297, 32);
            this.txtLoginPwd.TabIndex = 1;
            // 
            // btnRegister
            // 
            this.btnRegister.ControlState = ValraNia.TWinControls.TWinButton.ControlState.Normal;
            this.btnRegister.FlatAppearance.BorderSize = 0;
            this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRegister.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRegister.ForeColor = System.Drawing.Color.White;
            this.btnRegister.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.btnRegister.Location = new System.Drawing.Point(210, 438);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.btnRegister.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.btnRegister.Radius = 6;
            this.btnRegister.Size = new System.Drawing.Size(120, 32);
            this.btnRegister.TabIndex = 10;
            this.btnRegister.Text = "立即注册";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // panelVerify
            // 
            this.panelVerify.Controls.Add(this.ucTextBox4);
            this.panelVerify.Controls.Add(this.txtEmailVerifyCode);
            this.panelVerify.Controls.Add(this.lblGetVerifyCode);
            this.panelVerify.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelVerify.Location = new System.Drawing.Point(0, 256);
            this.panelVerify.Name = "panelVerify";
            this.panelVerify.Size = new System.Drawing.Size(360, 52);
            this.panelVerify.TabIndex = 6;
            // 
            // ucTextBox4
            // 
            this.ucTextBox4.BackColor = System.Drawing.Color.Transparent;
            this.ucTextBox4.ConerRadius = 6;
            this.ucTextBox4.FillColor = System.Drawing.Color.Empty;
            this.ucTextBox4.FocusBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(192)))), ((int)(((byte)(142)))));
            this.ucTextBox4.InputText = "";
            this.ucTextBox4.IsFocusColor = true;
            this.ucTextBox4.IsRadius = true;
            this.ucTextBox4.IsShowRect = true;
            this.ucTextBox4.Location = new System.Drawing.Point(32, -89);
            this.ucTextBox4.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ucTextBox4.Name = "ucTextBox4";
            this.ucTextBox4.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ucTextBox4.PasswordChar = '\0';
            this.ucTextBox4.PromptColor = System.Drawing.Color.Gray;
            this.ucTextBox4.PromptText = "邮箱账号";
            this.ucTextBox4.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.ucTextBox4.RectWidth = 1;
            this.ucTextBox4.Size = new System.Drawing.Size(297, 32);
            this.ucTextBox4.TabIndex = 1;
            // 
            // txtEmailVerifyCode
            // 
            this.txtEmailVerifyCode.BackColor = System.Drawing.Color.Transparent;
            this.txtEmailVerifyCode.ConerRadius = 6;
            this.txtEmailVerifyCode.FillColor = System.Drawing.Color.Empty;
            this.txtEmailVerifyCode.FocusBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(192)))), ((int)(((byte)(142)))));
            this.txtEmailVerifyCode.InputText = "";
            this.txtEmailVerifyCode.IsFocusColor = true;
            this.txtEmailVerifyCode.IsRadius = true;
            this.txtEmailVerifyCode.IsShowRect = true;
            this.txtEmailVerifyCode.Location = new System.Drawing.Point(32, 10);
            this.txtEmailVerifyCode.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtEmailVerifyCode.Name = "txtEmailVerifyCode";
            this.txtEmailVerifyCode.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtEmailVerifyCode.PasswordChar = '\0';
            this.txtEmailVerifyCode.PromptColor = System.Drawing.Color.Gray;
            this.txtEmailVerifyCode.PromptText = "手机验证码";
            this.txtEmailVerifyCode.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.txtEmailVerifyCode.RectWidth = 1;
            this.txtEmailVerifyCode.Size = new System.Drawing.Size(173, 32);
            this.txtEmailVerifyCode.TabIndex = 5;
            // 
            // lblGetVerifyCode
            // 
            this.lblGetVerifyCode.AutoSize = true;
            this.lblGetVerifyCode.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblGetVerifyCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.lblGetVerifyCode.Location = new System.Drawing.Point(209, 15);
            this.lblGetVerifyCode.Name = "lblGetVerifyCode";
            this.lblGetVerifyCode.Size = new System.Drawing.Size(95, 23);
            this.lblGetVerifyCode.TabIndex = 4;
            this.lblGetVerifyCode.Text = "获取验证码";
            this.lblGetVerifyCode.Click += new System.EventHandler(this.lblGetVerifyCode_Click);
            // 
            // panelPicture
            // 
            this.panelPicture.Controls.Add(this.txtPictureVerifyCode);
            this.panelPicture.Controls.Add(this.picVerifyImage);
            this.panelPicture.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPicture.Location = new System.Drawing.Point(0, 204);
            this.panelPicture.Name = "panelPicture";
            this.panelPicture.Size = new System.Drawing.Size(360, 52);
            this.panelPicture.TabIndex = 5;
            // 
            // txtPictureVerifyCode
            // 
            this.txtPictureVerifyCode.BackColor = System.Drawing.Color.Transparent;
            this.txtPictureVerifyCode.ConerRadius = 6;
            this.txtPictureVerifyCode.FillColor = System.Drawing.Color.Empty;
            this.txtPictureVerifyCode.FocusBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(192)))), ((int)(((byte)(142)))));
            this.txtPictureVerifyCode.InputText = "";
            this.txtPictureVerifyCode.IsFocusColor = true;
            this.txtPictureVerifyCode.IsRadius = true;
            this.txtPictureVerifyCode.IsShowRect = true;
            this.txtPictureVerifyCode.Location = new System.Drawing.Point(32, 10);
            this.txtPictureVerifyCode.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtPictureVerifyCode.Name = "txtPictureVerifyCode";
            this.txtPictureVerifyCode.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtPictureVerifyCode.PasswordChar = '\0';
            this.txtPictureVerifyCode.PromptColor = System.Drawing.Color.Gray;
            this.txtPictureVerifyCode.PromptText = "右侧图片验证码";
            this.txtPictureVerifyCode.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.txtPictureVerifyCode.RectWidth = 1;
            this.txtPictureVerifyCode.Size = new System.Drawing.Size(173, 32);
            this.txtPictureVerifyCode.TabIndex = 2;
            // 
            // picVerifyImage
            // 
            this.picVerifyImage.Location = new System.Drawing.Point(210, 8);
            this.picVerifyImage.Name = "picVerifyImage";
            this.picVerifyImage.Size = new System.Drawing.Size(118, 36);
            this.picVerifyImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picVerifyImage.TabIndex = 1;
            this.picVerifyImage.TabStop = false;
            this.picVerifyImage.Click += new System.EventHandler(this.picVerifyImage_Click);
            // 
            // panelEmail
            // 
            this.panelEmail.Controls.Add(this.txtEmailAddress);
            this.panelEmail.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEmail.Location = new System.Drawing.Point(0, 152);
            this.panelEmail.Name = "panelEmail";
            this.panelEmail.Size = new System.Drawing.Size(360, 52);
            this.panelEmail.TabIndex = 4;
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.BackColor = System.Drawing.Color.Transparent;
            this.txtEmailAddress.ConerRadius = 6;
            this.txtEmailAddress.FillColor = System.Drawing.Color.Empty;
            this.txtEmailAddress.FocusBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(192)))), ((int)(((byte)(142)))));
            this.txtEmailAddress.InputText = "";
            this.txtEmailAddress.IsFocusColor = true;
            this.txtEmailAddress.IsRadius = true;
            this.txtEmailAddress.IsShowRect = true;
            this.txtEmailAddress.Location = new System.Drawing.Point(32, 10);
            this.txtEmailAddress.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtEmailAddress.PasswordChar = '\0';
            this.txtEmailAddress.PromptColor = System.Drawing.Color.Gray;
            this.txtEmailAddress.PromptText = "手机号码";
            this.txtEmailAddress.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.txtEmailAddress.RectWidth = 1;
            this.txtEmailAddress.Size = new System.Drawing.Size(297, 32);
            this.txtEmailAddress.TabIndex = 1;
            // 
            // panelPic
            // 
            this.panelPic.BackgroundImage = global::ValraNia.MagicBox.Properties.Resources.img_landing_bg;
            this.panelPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelPic.Controls.Add(this.lblRegister);
            this.panelPic.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPic.Location = new System.Drawing.Point(0, 32);
            this.panelPic.MaximumSize = new System.Drawing.Size(0, 120);
            this.panelPic.MinimumSize = new System.Drawing.Size(0, 120);
            this.panelPic.Name = "panelPic";
            this.panelPic.Size = new System.Drawing.Size(360, 120);
            this.panelPic.TabIndex = 1;
            // 
            // lblRegister
            // 
            this.lblRegister.AutoSize = true;
            this.lblRegister.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblRegister.Location = new System.Drawing.Point(30, 84);
            this.lblRegister.Name = "lblRegister";
            this.lblRegister.Size = new System.Drawing.Size(95, 23);
            this.lblRegister.TabIndex = 0;
            this.lblRegister.Text = "手机号注册";
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.lblReturnLogin);
            this.panelTitle.Controls.Add(this.pictureBoxMin);
            this.panelTitle.Controls.Add(this.pictureBoxClose);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.MaximumSize = new System.Drawing.Size(0, 32);
            this.panelTitle.MinimumSize = new System.Drawing.Size(0, 32);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(360, 32);
            this.panelTitle.TabIndex = 0;
            this.panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseDown);
            this.panelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseMove);
            // 
            // lblReturnLogin
            // 
            this.lblReturnLogin.AutoSize = true;
            this.lblReturnLogin.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblReturnLogin.ForeColor = System.Drawing.Color.DimGray;
            this.lblReturnLogin.Location = new System.Drawing.Point(15, 7);
            this.lblReturnLogin.Name = "lblReturnLogin";
            this.lblReturnLogin.Size = new System.Drawing.Size(69, 20);
            this.lblReturnLogin.TabIndex = 2;
            this.lblReturnLogin.Text = "返回登录";
            this.lblReturnLogin.Click += new System.EventHandler(this.lblReturnLogin_Click);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Image = global::ValraNia.MagicBox.Properties.Resources.ic_sys_min;
            this.pictureBoxMin.Location = new System.Drawing.Point(285, 4);
            this.pictureBoxMin.Name = "pictureBoxMin";
            this.pictureBoxMin.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxMin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMin.TabIndex = 1;
            this.pictureBoxMin.TabStop = false;
            this.pictureBoxMin.Click += new System.EventHandler(this.pictureBoxMin_Click);
            this.pictureBoxMin.MouseEnter += new System.EventHandler(this.pictureBoxMin_MouseEnter);
            this.pictureBoxMin.MouseLeave += new System.EventHandler(this.pictureBoxMin_MouseLeave);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Image = global::ValraNia.MagicBox.Properties.Resources.ic_sys_close;
            this.pictureBoxClose.Location = new System.Drawing.Point(322, 4);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 0;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            this.pictureBoxClose.MouseEnter += new System.EventHandler(this.pictureBoxClose_MouseEnter);
            this.pictureBoxClose.MouseLeave += new System.EventHandler(this.pictureBoxClose_MouseLeave);
            // 
            // MagicBoxRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.YellowGreen;
            this.ClientSize = new System.Drawing.Size(360, 488);
            this.Controls.Add(this.panelFill);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(360, 488);
            this.MinimumSize = new System.Drawing.Size(360, 488);
            this.Name = "MagicBoxRegister";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "闪电魔盒注册";
            this.TransparencyKey = System.Drawing.Color.YellowGreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MagicBoxRegister_FormClosing);
            this.Load += new System.EventHandler(this.MagicBoxRegister_Load);
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.panelPwd.ResumeLayout(false);
            this.panelVerify.ResumeLayout(false);
            this.panelVerify.PerformLayout();
            this.panelPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picVerifyImage)).EndInit();
            this.panelEmail.ResumeLayout(false);
            this.panelPic.ResumeLayout(false);
            this.panelPic.PerformLayout();
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelFill;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.PictureBox pictureBoxMin;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.Panel panelPic;
        private System.Windows.Forms.Panel panelVerify;
        private System.Windows.Forms.Panel panelPicture;
        private System.Windows.Forms.Panel panelEmail;
        private ValraNia.TWinControls.TWinButton.TWinButton btnRegister;
        private System.Windows.Forms.PictureBox picVerifyImage;
        private System.Windows.Forms.Label lblGetVerifyCode;
        private System.Windows.Forms.Panel panelPwd;
        private System.Windows.Forms.Label lblRegister;
        private ValraNia.TWinControls.TWinCheckBox.CheckBox chkAgreement;
        private System.Windows.Forms.Label lblUserAgreement;
        private System.Windows.Forms.Label lblReturnLogin;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtLoginPwd;
        /// <summary>
        /// Sits at a vertical offset of -89 inside panelVerify, above the panel's visible area.
        /// </summary>
        private ValraNia.TWinControls.TWinTextBox.UcTextBox ucTextBox4;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtEmailVerifyCode;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtPictureVerifyCode;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtEmailAddress;
        private System.Windows.Forms.Label lblRegisterType;
        #endregion
    }
}
