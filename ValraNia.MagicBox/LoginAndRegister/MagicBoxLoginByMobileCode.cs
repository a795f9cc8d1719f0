/*
 * Signs a user in with a mobile number and an SMS code, and can also sign in silently with a token
 * saved in account.xml under the user's documents folder. Load builds the file path, the endpoint
 * URLs from the ServiceUrl setting and the countdown timer, then tries the saved token. The code
 * link posts to the SMS endpoint. It may detour through an image captcha dialog that calls back
 * into the same handler, and it starts a one-second countdown that updates the link on the UI
 * thread. The login button validates both fields and posts them. On success it saves the encrypted
 * token and replaces the main window, which receives this form.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using ValraNia.MagicBox.Delegate;
using ValraNia.MagicBox.LoginAndRegister;
using Newtonsoft.Json.Linq;
using ValraNia.BLL.Global;
using System.IO;
using System.Timers;
using ValraNia.Utils.Log;
using ValraNia.Utils.Utils;
using ValraNia.Utils.Extensions;
using ValraNia.Models;
using ValraNia.BLL.DataRecord;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using ValraNia.TWinControls.TWinForm;

namespace ValraNia.MagicBox.LoginAndRegister
{
    /// <summary>
    /// Sign-in window for mobile number plus SMS code. It can switch to password sign-in and signs
    /// in again from a saved token. It owns the single main window instance and passes itself to it
    /// so the main window can return here.
    /// </summary>
    public class MagicBoxLoginByMobileCode : Form
    {
        /// <summary>
        /// RecordToken encrypts with this key and GetTokenFromLocalFile decrypts with it, so a
        /// token written by one is readable by the other only while both use the same value.
        /// </summary>
        internal const string AES_KEY = "AES_KEY_PLACEHOLDER_32_CHARS_XXX";
        /// <summary>
        /// Shows a message box that closes by itself; every call here passes no owner window and
        /// 3000 as the last argument, so the prompt goes away after three seconds.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MessageBoxTimeout")]
        public static extern int MessageBoxTimeout(IntPtr hWnd, string msg, string Caps, int type, int Id, int time);

        /// <summary>
        /// Stays null until InitTimer runs in Load, and the Load handler tests that to run its
        /// setup once. It drives the SMS countdown: lblGetVerifyCode_Click enables it, and it is
        /// disabled by the end of the countdown, by a successful sign-in and while the password
        /// dialog is open.
        /// </summary>
        System.Timers.Timer timer;

        /// <summary>
        /// SetForm uses this with SetWindowLong to read the window style, add bits to it and write
        /// it back.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// The cursor position inside panelTitle at mouse down, which panelTitle_MouseMove
        /// subtracts so the form follows the drag.
        /// </summary>
        private Point mPoint = new Point();
        /// <summary>
        /// Filled from configuration by InitUrls, and passed to every DataRecordBLL created here,
        /// so usage uploads go to the same service as sign-in.
        /// </summary>
        private string serviceUrl = string.Empty;
        private string loginUrl = string.Empty;
        /// <summary>
        /// btnLogin_Click posts the login data to this endpoint.
        /// </summary>
        private string loginUrlNew = string.Empty;
        private string captchaUrl = string.Empty;
        private string pictureCaptchaUrl = string.Empty;
        private string personalInfoUrl = string.Empty;
        /// <summary>
        /// Set by InitXmlPath before ReadAccount reads it, and used by RecordAccount and
        /// ReturnLoginFromMain to write and trim the same file.
        /// </summary>
        private string accountXmlPath = string.Empty;
        /// <summary>
        /// Holds the code from the image captcha dialog for the next SMS request only;
        /// lblGetVerifyCode_Click clears it when it finishes.
        /// </summary>
        private string pictureValidationCode = string.Empty;
        /// <summary>
        /// True while a countdown runs. It blocks further code requests and tells
        /// lblAccountLogin_Click whether to restart the timer after the password dialog.
        /// </summary>
        private bool isGetCaptcha = false;
        /// <summary>
        /// Counts down from 59, one step per tick, and is changed only inside the delegates that
        /// Timer_Elapsed queues on the UI thread.
        /// </summary>
        private int seconds = 59;
        /// <summary>
        /// FormClosing ends the process on a user close only while this is false.
        /// </summary>
        private bool isRightCornerClosed = false;
        /// <summary>
        /// The main window. Each sign-in path disposes the old one before creating a new one, so at
        /// most one is kept here.
        /// </summary>
        private MagicBoxForm magicBox = null;
        /// <summary>
        /// Holds the string "true" or "false" rather than a bool; the Shown handler compares it to
        /// "true".
        /// </summary>
        private string autoLogin = "false";
        /// <summary>
        /// Which field the next Tab focuses: 0 sends focus to the mobile field, 1 to the code
        /// field.
        /// </summary>
        private int tabIndex = 0;

        /// <summary>
        /// Designer container that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel panelFill;
        private Panel panelTitle;
        private PictureBox pictureBoxMin;
        private PictureBox pictureBoxClose;
        private Panel panelPic;
        private ValraNia.TWinControls.TWinCheckBox.CheckBox chkAgreement;
        private Label lblUserAgreement;
        private Panel panelVerifyCode;
        private Panel panelMobile;
        private ValraNia.TWinControls.TWinButton.TWinButton btnLogin;
        private Label lblLogin;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtMobile;
        private Label lblAccountLogin;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtVerifyCode;
        private Label lblGetVerifyCode;
        private Panel panelLabel;

        public MagicBoxLoginByMobileCode()
        {
            // The controls must exist before SetAccountPasswordSize measures one; network and file
            // work waits for Load.
            InitializeComponent();
            SetAccountPasswordSize();
        }

        /// <summary>
        /// 设置账号密码登录的按键大小
        /// </summary>
        private void SetAccountPasswordSize()
        {
            // Uses the same font and size the designer gives lblAccountLogin, so the measured text
            // matches what the label draws.
            Font font = new Font("微软雅黑", 9);
            Size size = TextRenderer.MeasureText("账号密码登录", font);
            // The width adds 16 pixels to the measured text to leave room for the icon at the
            // left.
            lblAccountLogin.Size = new Size(size.Width + 16, size.Height);
        }

        private void InitUrls()
        {
            // Every endpoint is this setting with a fixed path appended, so InitUrls must run
            // before any request; Load calls it before ReadAccount.
            serviceUrl = ConfigurationManager.AppSettings["ServiceUrl"].ToStringEx();
            loginUrl = serviceUrl + "/account/loginByCaptcha";
            captchaUrl = serviceUrl + "/account/sendCaptcha";
            pictureCaptchaUrl = serviceUrl + "/account/generateCaptcha";
            loginUrlNew = serviceUrl + "/account/mobileLogin";

            personalInfoUrl = serviceUrl + "/account/userInfo";
        }

        /// <summary>
        /// 设置窗体样式 显示系统菜单和最小化按钮
        /// </summary>
        public void SetForm()
        {
            // The existing style bits are kept, because the new bits are ORed in rather than
            // assigned. Reading Handle creates the window handle if it does not exist yet.
            const int WS_SYSMENU = 0x00080000;
            const int WS_MINIMIZEBOX = 0x00020000;
            // -16 is GWL_STYLE. On a borderless form, adding these bits gives the taskbar button a
            // system menu and lets it minimize.
            int style = GetWindowLong(new HandleRef(this, this.Handle), (-16));
            SetWindowLong(new HandleRef(this, this.Handle), (-16), style | WS_SYSMENU | WS_MINIMIZEBOX);
        }

        private void MagicBoxLoginByMobileCode_Load(object sender, System.EventArgs e)
        {
            // Load comes once on Windows. Under Mono, once a ShowInTaskbar change (ReadAccount's,
            // the logout's) has recreated the handle, showing the form raises Load again; that pass
            // would sign in a second time and build a main window in place of the first, whose
            // tasks go on running.
            if (timer != null)
            {
                return;
            }
            // The order matters: ReadAccount needs the file path and the user info URL. InitTimer
            // also makes timer non-null, which is what the guard above tests on a later Load.
            InitXmlPath();
            SetUserAgreementLocation();
            InitUrls();
            InitTimer();
            ReadAccount();
        }

        /// <summary>
        /// 设置用户协议位置
        /// </summary>
        private void SetUserAgreementLocation()
        {
            // The agreement link is placed directly after the checkbox, whose width depends on its
            // text.
            lblUserAgreement.Location = new Point(chkAgreement.Location.X + chkAgreement.Width, chkAgreement.Location.Y);
        }

        /// <summary>
        /// Load runs ReadAccount before the form first shows. Showing would make it visible again,
        /// so a successful auto sign-in hides it here a second time.
        /// </summary>
        private void MagicBoxLoginByMobileCode_Shown(object sender, EventArgs e)
        {
            if (autoLogin == "true")
            {
                Visible = false;
            }
        }

        /// <summary>
        /// This signs in again only when account.xml exists. The saved token is checked against the
        /// user info endpoint. If the check fails, the form stays up for manual sign-in.
        /// </summary>
        private void ReadAccount()
        {
            if (File.Exists(accountXmlPath))
            {
                // The check runs synchronously on the UI thread before the form is shown, so a
                // slow reply delays the first display.
                string token = GetTokenFromLocalFile();
                string retString = HttpRequest.GetRequest(personalInfoUrl, token);
                LoginResponseModel resData = GenerateLoginResponseModel(retString, token, out bool isSuccess);
                if (isSuccess)
                {
                    // On success the window is hidden, dropped from the taskbar and minimized
                    // before the main window opens. autoLogin is set so the Shown handler hides it
                    // again.
                    GlobalVariables.token = token;
                    Hide();
                    ShowInTaskbar = false;
                    WindowState = FormWindowState.Minimized;
                    autoLogin = "true";

                    if (magicBox != null)
                    {
                        magicBox.Dispose();
                        magicBox = null;
                        GC.Collect();
                    }
                    // The main window gets this form, so it can later call ReturnLoginFromMain and
                    // show it again.
                    magicBox = new MagicBoxForm(resData, this);
                    magicBox.Show();
                }
            }
            else
            {
                // When the file exists but the token check fails, autoLogin keeps its earlier
                // value and the form shows for manual sign-in.
                autoLogin = "false";
            }
        }

        /// <summary>
        /// Builds the model by hand from the user info reply rather than deserializing it, because
        /// the field names differ from LoginResponseModel. For example,
        /// {"code":"200","message":"ok","data":{"id":7,"bizRole":2,...}} gives isSuccess true,
        /// userId "7" and role 2.
        /// </summary>
        private LoginResponseModel GenerateLoginResponseModel(string retString, string token, out bool isSuccess)
        {
            isSuccess = false;

            // Codes are compared as strings, so "200" must match exactly. Any other code returns
            // null with isSuccess false.
            JObject result = JObject.Parse(retString);
            // 返回码
            string code = result.Value<string>("code");
            // A numeric code such as 200 is read as the string "200" by Value<string>, so both
            // forms of the reply pass this test.
            if (code == "200")
            {
                string data = result.Value<object>("data").ToString();
                // 返回消息
                string message = result.Value<string>("message");
                isSuccess = true;

                // data is a nested object that is re-parsed. companyId comes from
                // operatorAccountId, and the int id becomes the string userId.
                result = JObject.Parse(data);
                LoginResponseModel responseModel = new LoginResponseModel();
                responseModel.code = code;
                responseModel.message = message;
                responseModel.data = new ResponseData();
                // A missing numeric field in data makes Value<int> return 0, and a missing string
                // field gives null.
                responseModel.data.companyId = result.Value<int>("operatorAccountId");
                responseModel.data.role = result.Value<int>("bizRole");
                responseModel.data.name = result.Value<string>("name");
                responseModel.data.mobile = result.Value<string>("mobile");
                responseModel.data.account = result.Value<string>("loginAccount");
                // The user info reply has no token, so the saved one is carried into the model.
                responseModel.data.token = token;
                responseModel.data.userId = result.Value<int>("id").ToString();
                responseModel.data.endTime = result.Value<string>("endTime");
                responseModel.data.balance = result.Value<Decimal>("balance");
                return responseModel;
            }
            else
            {
                return null;
            }
        }

        private string GetTokenFromLocalFile()
        {
            // The stored token is AES-encrypted. A missing or blank node yields an empty string,
            // which is then sent as the token.
            string token = XmlUtil.ReadNodeText(accountXmlPath, "users/magicbox/token");
            if (!string.IsNullOrWhiteSpace(token))
            {
                return EncryptUtil.AESDecryptString(AES_KEY, token);
            }
            return string.Empty;
        }

        private void InitXmlPath()
        {
            string userSubFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\MagicBox\users";
            if (!Directory.Exists(userSubFolder))
            {
                Directory.CreateDirectory(userSubFolder);
            }
            accountXmlPath = Path.Combine(userSubFolder, "account.xml");
        }

        private void InitTimer()
        {
            // The timer is created disabled and runs only once something sets Enabled. AutoReset
            // keeps it ticking every second until Enabled is set to false.
            timer = new System.Timers.Timer();
            timer.Interval = 1000;//设置时间间隔为1秒
            timer.AutoReset = true;
            timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
        }

        /// <summary>
        /// Each tick only queues work for the UI thread. The outer test reads seconds from the
        /// timer thread, but seconds is changed only inside the queued delegates.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // This is the only place the timer stops after a countdown. It also clears
            // isGetCaptcha so the label can request a new code.
            if (seconds <= 0)
            {
                if (!lblGetVerifyCode.IsDisposed)
                {
                    // System.Timers.Timer raises Elapsed on a pool thread, so label changes must
                    // be marshalled to the UI thread. The IsDisposed check avoids calling
                    // BeginInvoke on a label that was already torn down.
                    lblGetVerifyCode.BeginInvoke(new EventHandler(delegate
                    {
                        lblGetVerifyCode.Text = "获取短信验证码";
                        lblGetVerifyCode.ForeColor = Color.FromArgb(3, 190, 142);
                        isGetCaptcha = false;
                        // The timer is stopped in the same UI-thread delegate that clears
                        // isGetCaptcha, so the link can't be clicked again while ticks are still
                        // coming.
                        timer.Enabled = false;
                    }));
                }
            }
            else
            {
                if (!lblGetVerifyCode.IsDisposed)
                {
                    lblGetVerifyCode.BeginInvoke(new EventHandler(delegate
                    {
                        // This runs later on the UI thread, so it re-reads seconds. When the count
                        // reaches 0 here, the label resets and seconds drops to -1, and the next
                        // tick's outer check stops the timer. For example, after a reset to 59 the
                        // label shows 59 down to 1, then returns to the normal text.
                        if (seconds == 0)
                        {
                            lblGetVerifyCode.Text = "获取短信验证码";
                            lblGetVerifyCode.ForeColor = Color.FromArgb(3, 190, 142);
                            seconds--;
                        }
                        else
                        {
                            lblGetVerifyCode.Text = "重新获取(" + seconds.ToString() + ")";
                            lblGetVerifyCode.ForeColor = Color.Gray;
                            seconds--;
                        }
                    }));
                }
            }
        }

        private string GenerateLoginData()
        {
            // This is the JSON body for mobileLogin: trimmed mobile and SMS code, an empty image
            // code, the "BOX" source and the registry clientId, which may be empty.
            MobileLoginModel loginModel = new MobileLoginModel();
            loginModel.loginAccount = txtMobile.InputText.Trim();
            loginModel.verificationCode = txtVerifyCode.InputText.Trim();
            loginModel.imgVerificationCode = string.Empty;
            loginModel.from = "BOX";
            loginModel.clientId = ReadClientIdFromRegistryKey();

            return loginModel.ToJson();
        }

        /// <summary>
        /// 从注册表中读取clientId
        /// </summary>
        /// <returns></returns>
        private string ReadClientIdFromRegistryKey()
        {
            // If the key is missing, or its clientId value is missing (ToString on null throws),
            // this returns empty instead of failing sign-in.
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"Software\MagicBox\settings");
            if (registryKey != null)
            {
                try
                {
                    return registryKey.GetValue("clientId").ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        private string GenerateCaptchaData()
        {
            // This is the body for the SMS request. The verification code is empty on a first
            // attempt and holds the image code when the request comes from
            // ValidationFrm_TransmitCode.
            RegisterCaptchaRequestModel captchaModel = new RegisterCaptchaRequestModel();
            captchaModel.captchaTypeEnum = "LOGIN";
            captchaModel.loginAccount = txtMobile.InputText.Trim();
            captchaModel.verificationCode = pictureValidationCode;
            captchaModel.from = "BOX";

            return captchaModel.ToJson();
        }

        private bool Validate(string type, out string msg)
        {
            msg = string.Empty;

            // Only "account" and "validate" are checked. Any other type returns true with an empty
            // message, and each block stops at the first failing rule.
            if (type == "account")
            {
                if (string.IsNullOrWhiteSpace(txtMobile.InputText.Trim()))
                {
                    msg = "手机号不能为空!";
                    return false;
                }

                // This accepts 11 digits starting with 1, for example 13800000000. It tests the
                // untrimmed text, so surrounding spaces fail here even though the blank check
                // trims.
                if (!Regex.IsMatch(txtMobile.InputText, "^(1)\\d{10}$"))
                {
                    msg = "手机号码错误，请重新输入!";
                    return false;
                }
            }

            if (type == "validate")
            {
                // This test trims, but the six-digit pattern below tests the untrimmed text, so a
                // code with a space around it is rejected there.
                if (string.IsNullOrWhiteSpace(txtVerifyCode.InputText.Trim()))
                {
                    msg = "手机验证码不能为空!";
                    return false;
                }
                // The SMS code must be exactly six digits, for example 012345.
                if (!Regex.IsMatch(txtVerifyCode.InputText, "^\\d{6}$"))
                {
                    msg = "手机验证码为6位数字，输入有误，请重新输入!";
                    return false;
                }
            }

            return true;
        }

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
                // The form moves so the point grabbed in the title bar stays under the cursor.
                myPosition.Offset(-mPoint.X, -mPoint.Y);
                Location = myPosition;
            }
        }

        /// <summary>
        /// The hover handlers colour the box and set the cursor on the form itself. Each Leave
        /// handler restores white and the arrow.
        /// </summary>
        private void pictureBoxMin_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxMin.BackColor = Color.FromArgb(3, 190, 142);
            Cursor = Cursors.Hand;
        }

        private void pictureBoxMin_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxMin.BackColor = Color.FromArgb(255, 255, 255);
            Cursor = Cursors.Arrow;
        }

        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxClose.BackColor = Color.Red;
            Cursor = Cursors.Hand;
        }

        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxClose.BackColor = Color.FromArgb(255, 255, 255);
            Cursor = Cursors.Arrow;
        }

        private void pictureBoxMin_Click(object sender, EventArgs e)
        {
            // Only minimizes; the form stays in the taskbar unless ReadAccount has turned that
            // off.
            WindowState = FormWindowState.Minimized;
        }

        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            DataRecordBLL bll = new DataRecordBLL(serviceUrl);
            bll.UploadDataByDescription("", "0a33fe5f854e48d7ab164fafb4fce03a", "点击右上角关闭按钮");
            // Kill ends the process at once, with no FormClosing or Dispose, so the close event
            // must be uploaded before it.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        private void LblGetVerifyCode_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void LblGetVerifyCode_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void LblUserAgreement_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void LblUserAgreement_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void LblAccountLogin_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void LblAccountLogin_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void BtnLogin_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void BtnLogin_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void MagicBoxLoginByMobileCode_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as an application exit call or a Windows shutdown, skip
            // this block and the form closes normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // A user close (Alt+F4 or the taskbar) ends the whole process unless
                // isRightCornerClosed is set. The usage event is uploaded first because nothing
                // after Kill runs.
                if (!isRightCornerClosed)
                {
                    DataRecordBLL bll = new DataRecordBLL(serviceUrl);
                    bll.UploadDataByDescription("", "0a33fe5f854e48d7ab164fafb4fce03a", "点击任务栏右键关闭窗口");
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The agreement state is read from the button colour. Only 224,224,224 means
            // unchecked, so changing the colours in chkAgreement_CheckedChangeEvent changes this
            // check too.
            if (Color.FromArgb(224, 224, 224) == btnLogin.NormalColor)
            {
                MessageBoxTimeout(IntPtr.Zero, "请先阅读并同意《用户协议》", "登录提示", 0, 0, 3000);
                txtMobile.Focus();
                // Focus is now in the mobile field, so setting tabIndex to 1 makes the next Tab go
                // to the code field.
                tabIndex = 1;
            }
            else
            {
                DataRecordBLL bll = new DataRecordBLL(serviceUrl);
                // This upload comes before validation, so every click past the agreement check is
                // recorded, whether or not sign-in then goes ahead.
                bll.UploadData("", "19332e07765e4238bdd541d6d4f7d779");
                string msg = string.Empty;

                if (!Validate("account", out msg))
                {
                    MessageBox.Show(msg, "登录提示", MessageBoxButtons.OK);
                    txtMobile.Focus();
                    tabIndex = 1;
                    return;
                }

                // The mobile field is checked first, so a bad number is reported even when the
                // code is also wrong.
                if (!Validate("validate", out msg))
                {
                    MessageBox.Show(msg, "登录提示", MessageBoxButtons.OK);
                    txtVerifyCode.Focus();
                    return;
                }

                string loginData = GenerateLoginData();
                // 登录获取Token
                string retString = HttpRequest.PostRequest(loginUrlNew, loginData);
                // 获取数据
                LoginResponseModel resData = retString.FromJson<LoginResponseModel>();
                // On 200 the countdown stops, the token is saved, and the main window opens. On
                // 10002 an image captcha is fetched, and the message appears only if that fetch
                // succeeds.
                if (resData.code == "200")
                {
                    bll.UploadData(resData.data.userId, "b3d880da584b4756b12b49dae48acd0e");
                    // Stopping the timer here freezes the countdown label; ReturnLoginFromMain
                    // later resets its text.
                    timer.Enabled = false;
                    isGetCaptcha = false;

                    // 保存Token
                    GlobalVariables.token = resData.data.token;

                    // The encrypted token is saved so ReadAccount can sign in on the next start.
                    RecordToken(resData.data.token);
                    RPALog.Info(txtMobile.InputText + " 登录成功!");
                    // The form is hidden rather than closed, so the main window can bring it back
                    // with its state.
                    Hide();
                    // Any earlier main window is disposed first so only one exists.
                    if (magicBox != null)
                    {
                        magicBox.Dispose();
                        magicBox = null;
                        GC.Collect();
                    }
                    magicBox = new MagicBoxForm(resData, this);
                    magicBox.Show();
                }
                else if (resData.code == "10002")
                {
                    bll.UploadDataByDescription("", "58c5073a8c04445da8091891aa054796", resData.message);
                    if (GetVerificationCode(out string base64String))
                    {
                        MessageBox.Show(resData.message, "登录提示", MessageBoxButtons.OK);
                    }
                }
                else if (resData.code == "10003")
                {
                    bll.UploadDataByDescription("", "58c5073a8c04445da8091891aa054796", resData.message);
                    MessageBox.Show(resData.message, "登录提示", MessageBoxButtons.OK);
                }
                else
                {
                    bll.UploadDataByDescription("", "58c5073a8c04445da8091891aa054796", resData.message);
                    MessageBox.Show(resData.message, "登录提示", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Asks the generateCaptcha endpoint for an image for the current mobile number. On code
        /// "200" it returns true and the reply's data, which base64String names as base64;
        /// otherwise it returns false and an empty string.
        /// </summary>
        private bool GetVerificationCode(out string base64String)
        {
            CaptchaRequestModel captchaRequest = new CaptchaRequestModel();
            captchaRequest.loginAccount = txtMobile.InputText.Trim();
            captchaRequest.from = "BOX";
            string retString = HttpRequest.PostRequest(pictureCaptchaUrl, captchaRequest.ToJson());
            CaptchaResponseModel captchaResponse = retString.FromJson<CaptchaResponseModel>();
            if (captchaResponse.code == "200")
            {
                base64String = captchaResponse.data;
                return true;
            }
            base64String = string.Empty;
            return false;
        }

        private void lblGetVerifyCode_Click(object sender, EventArgs e)
        {
            // While a countdown runs, further clicks are ignored, including a re-entry from the
            // image captcha dialog.
            if (isGetCaptcha)
            {
                return;
            }
            string msg = string.Empty;

            // Only the mobile number is validated, since the SMS code doesn't exist yet.
            if (!Validate("account", out msg))
            {
                MessageBox.Show(msg, "提示", MessageBoxButtons.OK);
                return;
            }
            string captchaData = GenerateCaptchaData();
            string retString = HttpRequest.PostRequest(captchaUrl, captchaData);
            LoginResponseModel resData = retString.FromJson<LoginResponseModel>();
            if (resData.code == "200")
            {
                DataRecordBLL bll = new DataRecordBLL(serviceUrl);
                bll.UploadData("", "f17b8c8cbcb64ab8b7dc3f7741a4dd09");
                isGetCaptcha = true;
                // The first tick comes 1000 ms after this, by which time seconds is 59 again, so
                // the label first shows (59).
                timer.Enabled = true;
                // Resetting to 59 restarts the label countdown at 59 seconds.
                seconds = 59;
                MessageBoxTimeout(IntPtr.Zero, "验证码已发送,请到短信中查收！", "提示", 0, 0, 3000);
            }
            else if (resData.code == "10000")
            {
                DataRecordBLL bll = new DataRecordBLL(serviceUrl);
                bll.UploadDataByDescription("", "dd9ed569e7f04492bfec645759fc2221", resData.message);
                MessageBoxTimeout(IntPtr.Zero, resData.message, "提示", 0, 0, 3000);
            }
            else if (resData.code == "10002") // 需要滑动验证码
            {
                DataRecordBLL bll = new DataRecordBLL(serviceUrl);
                bll.UploadDataByDescription("", "dd9ed569e7f04492bfec645759fc2221", resData.message);
                // The captcha dialog is deferred with BeginInvoke so it opens after this handler
                // finishes. The early return skips clearing pictureValidationCode.
                this.BeginInvoke(new Action(() =>
                {
                    using (PicValidationCodeFrm validationFrm = new PicValidationCodeFrm(txtMobile.InputText.Trim(), pictureCaptchaUrl))
                    {
                        validationFrm.TransmitCode += new TransmitPictureValidationCodeDelegate(ValidationFrm_TransmitCode);
                        validationFrm.ShowDialog();
                    }
                }));
                return;
            }
            else if (resData.code == "10003")
            {
                DataRecordBLL bll = new DataRecordBLL(serviceUrl);
                bll.UploadDataByDescription("", "dd9ed569e7f04492bfec645759fc2221", resData.message);
                MessageBoxTimeout(IntPtr.Zero, resData.message, "提示", 0, 0, 3000);
            }
            else
            {
                DataRecordBLL bll = new DataRecordBLL(serviceUrl);
                bll.UploadDataByDescription("", "dd9ed569e7f04492bfec645759fc2221", resData.message);
                MessageBoxTimeout(IntPtr.Zero, resData.message, "提示", 0, 0, 3000);
            }

            // The image code is used for one request only, so later SMS requests send an empty
            // code unless a new captcha is solved.
            pictureValidationCode = string.Empty;
        }

        /// <summary>
        /// Raised by the captcha dialog while its ShowDialog is still running, so the nested click
        /// finishes before the dialog is disposed.
        /// </summary>
        private void ValidationFrm_TransmitCode(string picValidationCode)
        {
            pictureValidationCode = picValidationCode;
            // This re-enters the click handler with the image code set, so the SMS request goes
            // out again carrying it. That pass clears the code at the end.
            this.lblGetVerifyCode_Click(null, null);
        }

        private void lblAccountLogin_Click(object sender, EventArgs e)
        {
            DataRecordBLL bll = new DataRecordBLL(serviceUrl);
            bll.UploadDataByDescription("", "0a33fe5f854e48d7ab164fafb4fce03a", "点击账号密码登录按钮");
            // The SMS countdown is stopped while the password dialog is up and goes on when it returns.
            timer.Enabled = false;
            // ShowDialog blocks here. A password sign-in raises LoginByPasswordEvent, which opens
            // the main window before the dialog is disposed.
            using (MagicBoxLogin loginForm = new MagicBoxLogin(this, Location))
            {
                // The form is hidden once the dialog exists, so only the password dialog is
                // visible; MagicBoxLogin gets this form and its location.
                Hide();
                loginForm.LoginByPasswordEvent += new LoginByPasswordDelegate(LoginForm_LoginByPasswordEvent);
                loginForm.ShowDialog();
            }
            // The countdown resumes only if one was running, and it goes on from the value seconds
            // had when the dialog opened.
            timer.Enabled = isGetCaptcha;
        }

        /// <summary>
        /// Repeats the success steps of btnLogin_Click for a password sign-in, without the usage
        /// upload or the timer stop.
        /// </summary>
        private void LoginForm_LoginByPasswordEvent(LoginResponseModel resData)
        {
            // 保存Token
            GlobalVariables.token = resData.data.token;
            RecordToken(resData.data.token);

            Hide();
            if (magicBox != null)
            {
                magicBox.Dispose();
                magicBox = null;
                GC.Collect();
            }
            magicBox = new MagicBoxForm(resData, this);
            magicBox.Show();
        }

        private void RecordToken(string token)
        {
            // This must stay paired with GetTokenFromLocalFile, which decrypts with the same key.
            string tokenEncrypt = EncryptUtil.AESEncryptString(AES_KEY, token);
            RecordAccount(tokenEncrypt);
        }

        /// <summary>
        /// 记录账号以及Token
        /// </summary>
        /// <param name="tokenEncrypt">加密后的Token</param>
        private void RecordAccount(string tokenEncrypt)
        {
            // A new file gets the users root with rpa and magicbox children. An existing file
            // drops the old magicbox user and token so each appears only once.
            if (!File.Exists(accountXmlPath))
            {
                XmlUtil.CreateXml(accountXmlPath, "users");
                XmlUtil.AddXmlNode(accountXmlPath, "users", "rpa", "");
                XmlUtil.AddXmlNode(accountXmlPath, "users", "magicbox", "");
            }
            else
            {
                XmlUtil.RemoveExistNode(accountXmlPath, "users/magicbox", "users/magicbox/user");
                XmlUtil.RemoveExistNode(accountXmlPath, "users/magicbox", "users/magicbox/token");
            }
            // The user node is added before its children because each child is added under the
            // path users/magicbox/user.
            XmlUtil.AddXmlNode(accountXmlPath, "users/magicbox", "user", "");
            XmlUtil.AddXmlNode(accountXmlPath, "users/magicbox/user", "account", txtMobile.InputText.Trim());
            // Mobile-code sign-in stores no password, remember or autoLogin values. Only the
            // account and token matter.
            XmlUtil.AddXmlNode(accountXmlPath, "users/magicbox/user", "password", string.Empty);
            XmlUtil.AddXmlNode(accountXmlPath, "users/magicbox/user", "remember", string.Empty);
            XmlUtil.AddXmlNode(accountXmlPath, "users/magicbox/user", "autoLogin", string.Empty);
            XmlUtil.AddXmlNode(accountXmlPath, "users/magicbox", "token", tokenEncrypt);
        }

        private void chkAgreement_CheckedChangeEvent(object sender, EventArgs e)
        {
            // Checked sets 3,192,124 and unchecked sets 224,224,224. The designer starts the box
            // checked with 3,190,142, which is not grey either, so sign-in is allowed before the
            // first toggle.
            if (chkAgreement.ZChecked)
            {
                btnLogin.NormalColor = Color.FromArgb(3, 192, 124);
            }
            else
            {
                btnLogin.NormalColor = Color.FromArgb(224, 224, 224);
            }
        }

        private void lblUserAgreement_Click(object sender, EventArgs e)
        {
            string url = "https://www.vendor.example/useAgreement";
            // The dialog is modal and is disposed when it closes; nothing on this form changes
            // from it.
            using (UserAgreementFrm userAgreementFrm = new UserAgreementFrm(url))
            {
                userAgreementFrm.ShowDialog();
            }
        }

        /// <summary>
        /// 返回后重置界面
        /// </summary>
        public void ReturnLoginFromMain(string account)
        {
            // Only the link's text and colour are reset here. seconds, isGetCaptcha and the timer
            // keep whatever state they had.
            lblGetVerifyCode.Text = "获取短信验证码";
            lblGetVerifyCode.ForeColor = Color.FromArgb(3, 190, 142);
            // A non-mobile account, such as one from password sign-in, is not copied into the
            // mobile field.
            txtMobile.InputText = Regex.IsMatch(account, "^(1)\\d{10}$")?account:string.Empty;
            txtVerifyCode.InputText = string.Empty;
            // Removing the saved token stops the next start from signing in automatically.
            XmlUtil.RemoveExistNode(accountXmlPath, "users/magicbox", "users/magicbox/token");
        }

        private void MagicBoxLoginByMobileCode_Paint(object sender, PaintEventArgs e)
        {
            // This redraws the rounded region (radius 4) and a 1-pixel light grey border on every
            // paint.
            FormRadiusAndBorder.FormRegionAndBorder(this, 4, e.Graphics, Color.LightGray, 1);
        }

        public void SetLocation(Point point)
        {
            // Moves the form to the given screen point and changes nothing else.
            this.Location = point;
        }

        /// <summary>
        /// Tab键切换焦点
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //按Tab
            if (keyData == Keys.Tab)
            {
                // Tab alternates between the two input fields. No other control receives focus by
                // Tab.
                if (tabIndex == 0)
                {
                    txtMobile.Focus();
                    tabIndex = 1;
                }
                else if (tabIndex == 1)
                {
                    txtVerifyCode.Focus();
                    tabIndex = 0;
                }

                // Returning true consumes Tab, so the default focus change between controls does
                // not run as well.
                return true;
            }
            else 
            {
                // Keys other than Tab are reported as not handled.
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer dispose: the components container is released first, then the base form's
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Top-docked panels stack in the reverse of their Controls.Add order, so
        /// panelTitle sits at 0, panelPic at 32, panelMobile at 152 (32+120), panelVerifyCode at
        /// 200 and panelLabel at 250. lblUserAgreement starts at the checkbox location until Load
        /// moves it. AcceptButton makes Enter click btnLogin, and equal minimum and maximum sizes
        /// fix the window at 360 by 458.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagicBoxLoginByMobileCode));
            this.panelFill = new Panel();
            this.panelLabel = new Panel();
            this.chkAgreement = new ValraNia.TWinControls.TWinCheckBox.CheckBox();
            this.lblUserAgreement = new Label();
            this.lblAccountLogin = new Label();
            this.btnLogin = new ValraNia.TWinControls.TWinButton.TWinButton();
            this.panelVerifyCode = new Panel();
            this.txtVerifyCode = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.lblGetVerifyCode = new Label();
            this.panelMobile = new Panel();
            this.txtMobile = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.panelPic = new Panel();
            this.lblLogin = new Label();
            this.panelTitle = new Panel();
            this.pictureBoxMin = new PictureBox();
            this.pictureBoxClose = new PictureBox();
            this.panelFill.SuspendLayout();
            this.panelLabel.SuspendLayout();
            this.panelVerifyCode.SuspendLayout();
            this.panelMobile.SuspendLayout();
            this.panelPic.SuspendLayout();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // panelFill
            // 
            this.panelFill.BackColor = Color.White;
            this.panelFill.BackgroundImageLayout = ImageLayout.Zoom;
            this.panelFill.Controls.Add(this.panelLabel);
            this.panelFill.Controls.Add(this.lblAccountLogin);
            this.panelFill.Controls.Add(this.btnLogin);
            this.panelFill.Controls.Add(this.panelVerifyCode);
            this.panelFill.Controls.Add(this.panelMobile);
            this.panelFill.Controls.Add(this.panelPic);
            this.panelFill.Controls.Add(this.panelTitle);
            this.panelFill.Dock = DockStyle.Fill;
            this.panelFill.Location = new Point(2, 2);
            this.panelFill.Name = "panelFill";
            this.panelFill.Size = new Size(356, 454);
            this.panelFill.TabIndex = 0;
            // 
            // panelLabel
            // 
            this.panelLabel.Controls.Add(this.chkAgreement);
            this.panelLabel.Controls.Add(this.lblUserAgreement);
            this.panelLabel.Dock = DockStyle.Top;
            this.panelLabel.Location = new Point(0, 250);
            this.panelLabel.Name = "panelLabel";
            this.panelLabel.Size = new Size(356, 93);
            this.panelLabel.TabIndex = 13;
            // 
            // chkAgreement
            // 
            this.chkAgreement.AutoSize = true;
            this.chkAgreement.BackColor = Color.White;
            this.chkAgreement.CheckedImg = Properties.Resources.ic_checkbox_on;
            this.chkAgreement.Location = new Point(31, 15);
            this.chkAgreement.Name = "chkAgreement";
            this.chkAgreement.Size = new Size(102, 20);
            this.chkAgreement.TabIndex = 8;
            this.chkAgreement.TextValue = "阅读并同意";
            this.chkAgreement.UnCheckedImg = Properties.Resources.ic_checkbox_off;
            this.chkAgreement.ZChecked = true;
            this.chkAgreement.CheckedChangeEvent += new EventHandler(this.chkAgreement_CheckedChangeEvent);
            // 
            // lblUserAgreement
            // 
            this.lblUserAgreement.AutoSize = true;
            this.lblUserAgreement.Font = new Font("微软雅黑", 9F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(134)));
            this.lblUserAgreement.ForeColor = Color.Gray;
            this.lblUserAgreement.Location = new Point(31, 15);
            this.lblUserAgreement.Name = "lblUserAgreement";
            this.lblUserAgreement.Size = new Size(99, 20);
            this.lblUserAgreement.TabIndex = 18;
            this.lblUserAgreement.Text = "《用户协议》";
            this.lblUserAgreement.Click += new EventHandler(this.lblUserAgreement_Click);
            this.lblUserAgreement.MouseEnter += new EventHandler(this.LblUserAgreement_MouseEnter);
            this.lblUserAgreement.MouseLeave += new EventHandler(this.LblUserAgreement_MouseLeave);
            // 
            // lblAccountLogin
            // 
            this.lblAccountLogin.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblAccountLogin.ForeColor = Color.FromArgb(3, 169, 244);
            this.lblAccountLogin.Image = Properties.Resources.ic_login_account;
            this.lblAccountLogin.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblAccountLogin.Location = new Point(31, 394);
            this.lblAccountLogin.Name = "lblAccountLogin";
            this.lblAccountLogin.Size = new Size(125, 20);
            this.lblAccountLogin.TabIndex = 11;
            this.lblAccountLogin.Text = "账号密码登录";
            this.lblAccountLogin.TextAlign = ContentAlignment.MiddleRight;
            this.lblAccountLogin.Click += new EventHandler(this.lblAccountLogin_Click);
            this.lblAccountLogin.MouseEnter += new EventHandler(this.LblAccountLogin_MouseEnter);
            this.lblAccountLogin.MouseLeave += new EventHandler(this.LblAccountLogin_MouseLeave);
            // 
            // btnLogin
            // 
            this.btnLogin.ControlState = ValraNia.TWinControls.TWinButton.ControlState.Normal;
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatStyle = FlatStyle.Flat;
            this.btnLogin.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnLogin.ForeColor = Color.White;
            this.btnLogin.HoverColor = Color.FromArgb(3, 190, 142);
            this.btnLogin.Location = new Point(210, 388);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.NormalColor = Color.FromArgb(3, 190, 142);
            this.btnLogin.PressedColor = Color.FromArgb(3, 190, 142);
            this.btnLogin.Radius = 5;
            this.btnLogin.Size = new Size(120, 32);
            this.btnLogin.TabIndex = 10;
            this.btnLogin.Text = "立即登录";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            this.btnLogin.MouseEnter += new EventHandler(this.BtnLogin_MouseEnter);
            this.btnLogin.MouseLeave += new EventHandler(this.BtnLogin_MouseLeave);
            // 
            // panelVerifyCode
            // 
            this.panelVerifyCode.Controls.Add(this.txtVerifyCode);
            this.panelVerifyCode.Controls.Add(this.lblGetVerifyCode);
            this.panelVerifyCode.Dock = DockStyle.Top;
            this.panelVerifyCode.Location = new Point(0, 200);
            this.panelVerifyCode.Name = "panelVerifyCode";
            this.panelVerifyCode.Size = new Size(356, 50);
            this.panelVerifyCode.TabIndex = 5;
            // 
            // txtVerifyCode
            // 
            this.txtVerifyCode.BackColor = Color.Transparent;
            this.txtVerifyCode.ConerRadius = 6;
            this.txtVerifyCode.FillColor = Color.Empty;
            this.txtVerifyCode.FocusBorderColor = Color.FromArgb(3, 192, 142);
            this.txtVerifyCode.InputText = "";
            this.txtVerifyCode.IsFocusColor = true;
            this.txtVerifyCode.IsRadius = true;
            this.txtVerifyCode.IsShowRect = true;
            this.txtVerifyCode.Location = new Point(31, 9);
            this.txtVerifyCode.Margin = new Padding(2, 2, 2, 2);
            this.txtVerifyCode.Name = "txtVerifyCode";
            this.txtVerifyCode.Padding = new Padding(4, 3, 4, 3);
            this.txtVerifyCode.PasswordChar = '\0';
            this.txtVerifyCode.PromptColor = Color.Gray;
            this.txtVerifyCode.PromptText = "短信验证码";
            this.txtVerifyCode.RectColor = Color.FromArgb(220, 220, 220);
            this.txtVerifyCode.RectWidth = 1;
            this.txtVerifyCode.Size = new Size(150, 32);
            this.txtVerifyCode.TabIndex = 7;
            // 
            // lblGetVerifyCode
            // 
            this.lblGetVerifyCode.AutoSize = true;
            this.lblGetVerifyCode.Font = new Font("微软雅黑", 10F);
            this.lblGetVerifyCode.ForeColor = Color.FromArgb(3, 190, 142);
            this.lblGetVerifyCode.Location = new Point(199, 14);
            this.lblGetVerifyCode.Name = "lblGetVerifyCode";
            this.lblGetVerifyCode.Size = new Size(129, 23);
            this.lblGetVerifyCode.TabIndex = 6;
            this.lblGetVerifyCode.Text = "获取短信验证码";
            this.lblGetVerifyCode.Click += new EventHandler(this.lblGetVerifyCode_Click);
            this.lblGetVerifyCode.MouseEnter += new EventHandler(this.LblGetVerifyCode_MouseEnter);
            this.lblGetVerifyCode.MouseLeave += new EventHandler(this.LblGetVerifyCode_MouseLeave);
            // 
            // panelMobile
            // 
            this.panelMobile.Controls.Add(this.txtMobile);
            this.panelMobile.Dock = DockStyle.Top;
            this.panelMobile.Location = new Point(0, 152);
            this.panelMobile.Name = "panelMobile";
            this.panelMobile.Size = new Size(356, 48);
            this.panelMobile.TabIndex = 4;
            // 
            // txtMobile
            // 
            this.txtMobile.BackColor = Color.Transparent;
            this.txtMobile.ConerRadius = 6;
            this.txtMobile.FillColor = Color.Empty;
            this.txtMobile.FocusBorderColor = Color.FromArgb(3, 192, 142);
            this.txtMobile.InputText = "";
            this.txtMobile.IsFocusColor = true;
            this.txtMobile.IsRadius = true;
            this.txtMobile.IsShowRect = true;
            this.txtMobile.Location = new Point(31, 9);
            this.txtMobile.Margin = new Padding(2, 2, 2, 2);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.Padding = new Padding(4, 3, 4, 3);
            this.txtMobile.PasswordChar = '\0';
            this.txtMobile.PromptColor = Color.Gray;
            this.txtMobile.PromptText = "手机号码";
            this.txtMobile.RectColor = Color.FromArgb(220, 220, 220);
            this.txtMobile.RectWidth = 1;
            this.txtMobile.Size = new Size(297, 32);
            this.txtMobile.TabIndex = 0;
            // 
            // panelPic
            // 
            this.panelPic.BackgroundImage = Properties.Resources.img_landing_bg;
            this.panelPic.BackgroundImageLayout = ImageLayout.Stretch;
            this.panelPic.Controls.Add(this.lblLogin);
            this.panelPic.Dock = DockStyle.Top;
            this.panelPic.Location = new Point(0, 32);
            this.panelPic.MaximumSize = new Size(0, 120);
            this.panelPic.MinimumSize = new Size(0, 120);
            this.panelPic.Name = "panelPic";
            this.panelPic.Size = new Size(356, 120);
            this.panelPic.TabIndex = 1;
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.Font = new Font("微软雅黑", 10F);
            this.lblLogin.ForeColor = Color.Black;
            this.lblLogin.Location = new Point(31, 91);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new Size(44, 23);
            this.lblLogin.TabIndex = 0;
            this.lblLogin.Text = "登录";
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.pictureBoxMin);
            this.panelTitle.Controls.Add(this.pictureBoxClose);
            this.panelTitle.Dock = DockStyle.Top;
            this.panelTitle.Location = new Point(0, 0);
            this.panelTitle.MaximumSize = new Size(0, 32);
            this.panelTitle.MinimumSize = new Size(0, 32);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new Size(356, 32);
            this.panelTitle.TabIndex = 0;
            this.panelTitle.MouseDown += new MouseEventHandler(this.panelTitle_MouseDown);
            this.panelTitle.MouseMove += new MouseEventHandler(this.panelTitle_MouseMove);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Image = Properties.Resources.ic_sys_min;
            this.pictureBoxMin.Location = new Point(285, 4);
            this.pictureBoxMin.Name = "pictureBoxMin";
            this.pictureBoxMin.Size = new Size(24, 24);
            this.pictureBoxMin.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxMin.TabIndex = 1;
            this.pictureBoxMin.TabStop = false;
            this.pictureBoxMin.Click += new EventHandler(this.pictureBoxMin_Click);
            this.pictureBoxMin.MouseEnter += new EventHandler(this.pictureBoxMin_MouseEnter);
            this.pictureBoxMin.MouseLeave += new EventHandler(this.pictureBoxMin_MouseLeave);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Image = Properties.Resources.ic_sys_close;
            this.pictureBoxClose.Location = new Point(322, 4);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new Size(24, 24);
            this.pictureBoxClose.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 0;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.Click += new EventHandler(this.pictureBoxClose_Click);
            this.pictureBoxClose.MouseEnter += new EventHandler(this.pictureBoxClose_MouseEnter);
            this.pictureBoxClose.MouseLeave += new EventHandler(this.pictureBoxClose_MouseLeave);
            // 
            // MagicBoxLoginByMobileCode
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(360, 458);
            this.Controls.Add(this.panelFill);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new Size(360, 458);
            this.MinimumSize = new Size(360, 458);
            this.Name = "MagicBoxLoginByMobileCode";
            this.Padding = new Padding(1);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "闪电魔盒登录";
            this.FormClosing += new FormClosingEventHandler(this.MagicBoxLoginByMobileCode_FormClosing);
            this.Load += new EventHandler(this.MagicBoxLoginByMobileCode_Load);
            this.Shown += new EventHandler(this.MagicBoxLoginByMobileCode_Shown);
            this.Paint += new PaintEventHandler(this.MagicBoxLoginByMobileCode_Paint);
            this.panelFill.ResumeLayout(false);
            this.panelLabel.ResumeLayout(false);
            this.panelLabel.PerformLayout();
            this.panelVerifyCode.ResumeLayout(false);
            this.panelVerifyCode.PerformLayout();
            this.panelMobile.ResumeLayout(false);
            this.panelPic.ResumeLayout(false);
            this.panelPic.PerformLayout();
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
