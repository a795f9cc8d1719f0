using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using ValraNia.BLL.Global;
using ValraNia.BLL.MessageHandler;
using ValraNia.Controller;
using ValraNia.MagicBox;
using ValraNia.MagicBox.LoginAndRegister;
using ValraNia.MagicBox.Setting;
using ValraNia.Runner.WinFormInstruction;
using ValraNia.StubServer;
using ValraNia.TWinControls.TWinTextBox;
using ValraNia.TWinControls.WinformOrder;
using ValraNia.Utils.Utils;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace ValraNia.Tests
{
    /// <summary>The tray client through its forms as the program joins them.</summary>
    [Collection("Global")]
    public class MagicBoxTests : IDisposable
    {
        /// <summary>
        /// This covers the private and static members the tests reach by reflection.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        const string Mobile = "13800000000", RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", App = "ValraNia.MagicBox";
        /// <summary>
        /// These are the real user folders. The constructor saves these files and Dispose puts them
        /// back.
        /// </summary>
        static readonly string Users = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MagicBox", "users");
        static readonly string AccountXml = Path.Combine(Users, "account.xml"), ConfigXml = Path.Combine(Users, "1001", "config.xml"),
            RememberXml = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ValraNia", "users", "account.xml"), // the password page's
            NewUser = Path.Combine(Users, "1002"); // the account the stand-in registers next
        readonly ServiceStub server = new ServiceStub();
        readonly Dictionary<string, byte[]> saved;
        readonly object runValue;
        readonly List<Timer> timers = new List<Timer>();
        readonly List<string> boxes = new List<string>(); // "caption|text"
        Exception failure;
        string welcome;

        public MagicBoxTests()
        {
            server.Start(0);
            ServiceUrl(server.BaseUrl);
            TestEnv.UseServer(server.BaseUrl);
            // Null marks a file that did not exist; Dispose deletes such a file again.
            saved = new[] { AccountXml, ConfigXml, RememberXml }.ToDictionary(p => p, p => File.Exists(p) ? File.ReadAllBytes(p) : null);
            // Without account.xml, no saved token can log in on start.
            File.Delete(AccountXml);
            // The Run value is kept and removed, so the autorun check sees only what the settings
            // write.
            using (var run = Registry.CurrentUser.CreateSubKey(RunKey)) { runValue = run.GetValue(App); run.DeleteValue(App, false); }
            Application.ThreadException += OnThreadException;
            // Visible message boxes and the welcome form are recorded and closed within about 50
            // ms, so no modal loop waits on them.
            Every(() =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm") // Mono draws them as forms
                        boxes.Add(f.Text + "|" + f.GetType().GetField("msgbox_text", Any).GetValue(f));
                    else if (f is MagicBoxWelcome)
                        welcome = All(f).OfType<Label>().First().Text;
                    else continue;
                    f.Close();
                }
            });
        }

        public void Dispose()
        {
            // Timers stop first, so no tick touches forms while they are being disposed.
            timers.ForEach(t => t.Dispose());
            // Only this program's forms are disposed.
            Application.OpenForms.Cast<Form>().Where(f => f.GetType().Namespace.StartsWith("ValraNia")).ToList().ForEach(f => f.Dispose());
            Application.ThreadException -= OnThreadException;
            foreach (var p in saved)
                if (p.Value == null) File.Delete(p.Key); else File.WriteAllBytes(p.Key, p.Value);
            using (var run = Registry.CurrentUser.CreateSubKey(RunKey))
                if (runValue == null) run.DeleteValue(App, false); else run.SetValue(App, runValue);
            if (Directory.Exists(NewUser)) Directory.Delete(NewUser, true);
            server.Stop();
        }

        // The forms read ServiceUrl; Mono makes AppSettings anew from the loaded section.
        static void ServiceUrl(string url)
        {
            // This changes the loaded setting in memory only; no config file is written.
            object config = typeof(ConfigurationManager).GetField("configSystem", Any).GetValue(null);
            ((Configuration)config.GetType().GetProperty("Configuration", Any).GetValue(config)).AppSettings.Settings["ServiceUrl"].Value = url;
        }

        // Mono still posts pointer moves to windows of disposed forms.
        void OnThreadException(object s, ThreadExceptionEventArgs e) => failure = failure ?? (e.Exception is ObjectDisposedException ? null : e.Exception);

        void Every(Action tick)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => tick();
            timers.Add(timer);
            timer.Start();
        }

        // Acts once on the first shown T from a UI timer (ticks in modal loops too); a failure closes the dialogs.
        void On<T>(Action<T> act) where T : Form
        {
            var watch = Stopwatch.StartNew();
            bool done = false;
            Every(() =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                // The check waits for the form for up to 20 s, then acts exactly once, or fails
                // with a timeout.
                if (done || form == null && watch.ElapsedMilliseconds < 20000) return;
                done = true;
                try { act(form ?? throw new TimeoutException(typeof(T).Name + " not shown")); }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        f.GetType().GetField("isSwitched", Any)?.SetValue(f, true); // else MagicBoxLogin's close ends the process
                        f.Close();
                    }
                }
            });
        }

        void Until(Func<bool> done, string what)
        {
            // Pumping messages lets timers and forms run on this thread. The loop stops on a
            // failure, on done, or after 20 s.
            for (Stopwatch watch = Stopwatch.StartNew(); failure == null && !done() && watch.ElapsedMilliseconds < 20000; Thread.Sleep(10))
                Application.DoEvents();
            // Rethrows a failure raised in a timer with its own stack trace.
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
            // Checking again makes a timeout fail with the given message.
            Assert.True(done(), what);
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Matches on name, text or prompt text. First throws if nothing matches.
        /// </summary>
        static Control Get(Control root, string key) => All(root).First(c => c.Name == key || c.Text == key || (c as UcTextBox)?.PromptText == key);

        static void Type(Control root, string key, string text) => ((UcTextBox)Get(root, key)).InputText = text;

        /// <summary>
        /// Calls the protected handler, so the event is raised without real input.
        /// </summary>
        static void Click(Control c, string on = "OnClick") => typeof(Control).GetMethod(on, Any).Invoke(c, new[] { EventArgs.Empty });

        static MagicBoxLoginByMobileCode Start() // as Program.Main runs it
        {
            var login = new MagicBoxLoginByMobileCode();
            login.Show();
            return login;
        }

        // Loaded: splash gone, page bridge bound, background work ready.
        MagicBoxForm Main()
        {
            MagicBoxForm main = null;
            object Field(string name) => typeof(MagicBoxForm).GetField(name, Any).GetValue(main);
            Until(() => (main = Application.OpenForms.OfType<MagicBoxForm>().FirstOrDefault(f => f.Visible)) != null
                && !All(main).OfType<StartingUserControl>().Any() && (bool)Field("isDataLoaded") && Field("reloadEvent") != null, "main window");
            Assert.True(Web(main).JavascriptObjectRepository.IsBound("winForm"));
            // The bridge script must have been sent to the page.
            Assert.Contains("CefSharp.BindObjectAsync(\"winForm\");", Web(main).Scripts);
            return main;
        }

        static ChromiumWebBrowser Web(Form f) => All(f).OfType<ChromiumWebBrowser>().Single();

        MagicBoxForm SmsLogin(MagicBoxLoginByMobileCode login)
        {
            Type(login, "txtMobile", Mobile);
            Click(Get(login, "lblGetVerifyCode"));
            // The code is read from the server only after it was requested.
            Type(login, "txtVerifyCode", server.LastSmsCode(Mobile));
            Click(Get(login, "btnLogin"));
            return Main();
        }

        // From the account drop-down the user panel opens on hover.
        void Logout(MagicBoxForm main, Form login)
        {
            Click(Get(main, "panelUserInfo"), "OnMouseEnter");
            Click(Get(Application.OpenForms.OfType<OrderForm>().Single(f => f.Visible), "退出登录"));
            Until(() => main.IsDisposed && login.Visible, "login window");
        }

        JObject UserInfo() => (JObject)JObject.Parse(HttpRequest.GetRequest(server.BaseUrl + "/account/userInfo", GlobalVariables.token))["data"];

        [Fact]
        public void SmsLogin_ChecksNumber_SavesTokenEncrypted_NextStartLogsIn_10002AsksPicture()
        {
            var login = Start();
            // Ten digits, one fewer than Mobile. The box must appear in place of a sent code.
            Type(login, "txtMobile", "1380000000");
            Click(Get(login, "lblGetVerifyCode"));
            Assert.Equal(new[] { "提示|手机号码错误，请重新输入!" }, boxes);

            var main = SmsLogin(login);
            Assert.False(login.Visible);
            Assert.Equal("欢迎使用闪电魔盒，魔盒测试", welcome);
            string account = File.ReadAllText(AccountXml);
            Assert.NotEmpty(XmlUtil.ReadNodeText(AccountXml, "users/magicbox/token"));
            // The saved file must not hold the token in plain text.
            Assert.DoesNotContain(GlobalVariables.token, account);
            Logout(main, login);
            // Logging out clears the saved token.
            Assert.Empty(XmlUtil.ReadNodeText(AccountXml, "users/magicbox/token"));

            // Restoring the file from before the logout lets the next start log in from it.
            File.WriteAllText(AccountXml, account); // the next start finds it so
            // Clearing the in-memory token means the login can only come from the file.
            GlobalVariables.token = string.Empty;
            var next = Start();
            main = Main();
            Assert.False(next.Visible);
            Assert.Single(Application.OpenForms.OfType<MagicBoxForm>()); // and one set of armed triggers:
            // A second subscription would show up here as a second entry.
            Assert.Single(((Delegate)typeof(MessageBLL).GetField("StopExecuteEvent", Any).GetValue(null)).GetInvocationList());
            Assert.Equal(1001, UserInfo().Value<int>("id"));
            Logout(main, next);

            // Three codes since the login: the next needs the picture code.
            for (int i = 0; i < 3; i++)
                HttpRequest.PostRequest(server.BaseUrl + "/account/sendCaptcha", "{'captchaTypeEnum':'LOGIN','loginAccount':'13800000000'}");
            object picture = null;
            On<PicValidationCodeFrm>(p => { picture = All(p).OfType<PictureBox>().Single().Image; p.Close(); });
            Click(Get(next, "lblGetVerifyCode"));
            Until(() => picture != null, "picture captcha");
        }

        [Fact]
        public void MainWindow_KeepsAnswering_UntilTheServiceUrlIsSet()
        {
            var login = Start();
            Type(login, "txtMobile", Mobile);
            Click(Get(login, "lblGetVerifyCode"));
            Type(login, "txtVerifyCode", server.LastSmsCode(Mobile));
            // Login starts with no ServiceUrl. The thread below sets the field 5 s later, from
            // outside the UI thread.
            ServiceUrl(""); // the main window's loader finds none: it is set later here
            Click(Get(login, "btnLogin"));
            var main = Application.OpenForms.OfType<MagicBoxForm>().Single();
            var ticks = new List<DateTime> { DateTime.Now };
            Every(() => ticks.Add(DateTime.Now));
            new Thread(() => { Thread.Sleep(5000); typeof(MagicBoxForm).GetField("serviceUrl", Any).SetValue(main, server.BaseUrl); }).Start();
            Main();
            // Every gap between UI ticks stays under 4 s, so the wait never blocked the UI thread.
            Assert.All(ticks.Zip(ticks.Skip(1), (a, b) => b - a), gap => Assert.True(gap.TotalSeconds < 4));
            Logout(main, login);
        }

        [Fact]
        public void Register_FromPasswordLogin_ThenPasswordLogin()
        {
            const string NewMobile = "13900000001";
            string agreement = null;
            var login = Start();
            // Each form's handler is registered before the click that opens it, since that click
            // may not return until the form closes.
            On<MagicBoxLogin>(pw =>
            {
                On<UserAgreementFrm>(a => { agreement = Web(a).Address; a.Close(); });
                Click(Get(pw, "《用户协议》"));
                On<MagicBoxRegister>(reg =>
                {
                    Type(reg, "txtEmailAddress", NewMobile);
                    Click(Get(reg, "lblGetVerifyCode"));
                    Type(reg, "txtEmailVerifyCode", server.LastSmsCode(NewMobile));
                    Type(reg, "txtLoginPwd", "secret1");
                    Click(Get(reg, "chkAgreement"));
                    On<MagicBoxRegisterSucceed>(ok => Click(Get(ok, "立即登录")));
                    Click(Get(reg, "btnRegister"));
                });
                Click(Get(pw, "注册账号"));
                Click(Get(pw, "立即登录"));
            });
            Type(login, "txtMobile", Mobile);
            // The countdown is checked at the end, after the password form.
            Click(Get(login, "lblGetVerifyCode")); // its countdown goes on after the password form
            Click(Get(login, "lblAccountLogin"));
            var main = Main();
            Assert.EndsWith("/useAgreement", agreement);
            Assert.EndsWith("，" + NewMobile, welcome);
            Assert.Equal(NewMobile, UserInfo().Value<string>("mobile"));
            // A newly registered account gets a config.xml with AboutClose "0".
            Assert.Equal("0", XmlUtil.ReadNodeText(Path.Combine(NewUser, "config.xml"), "Setting/AboutClose"));
            Logout(main, login);
            Until(() => Get(login, "lblGetVerifyCode").Text.StartsWith("重新获取"), "countdown");
        }

        [Fact]
        public void MainWindow_TitleButtons_Settings_Alert_CloseToTray()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigXml));
            // Starting at "1" makes the saved "0" show that the settings change took effect.
            File.WriteAllText(ConfigXml, "<Setting><AboutClose>1</AboutClose></Setting>");
            var login = Start();
            var main = SmsLogin(login);
            foreach (var (button, page) in new[] { ("btnCustomerService", "联系客服"), ("btnTool", "工具"), ("btnNoviceGuide", "新手引导") })
            {
                Click(Get(main, button));
                Assert.Equal($"JSBridge.callJsApi('Button','{page}');", Web(main).Scripts.Last());
            }

            On<SettingForm>(set =>
            {
                Click(Get(set, "switchButtonCheck"));
                ((ComboBox)Get(set, "cmbCloseMainFrm")).SelectedIndex = 0;
                Click(Get(set, "btnSave"));
                Click(Get(set, "btnAccountInfo"));
                Type(set, "输入名称", "魔盒改名");
                Click(Get(set, "保存"));
                Click(Get(set, "修改密码"));
                Type(set, "输入原密码", "magic123");
                Type(set, "设置新密码", "secret12");
                Type(set, "新密码确认", "secret12");
                Click(Get(set, "btnUpdate"));
                Click(Get(set, "pictureBoxClose"));
            });
            Directory.CreateDirectory(Path.GetDirectoryName(RememberXml));
            // With remember set to true, the password change must store a new remembered password.
            File.WriteAllText(RememberXml, "<users><magicbox><user><password /><remember>true</remember></user></magicbox></users>");
            Click(Get(main, "btnSet"));
            Until(() => boxes.Count == 3, "saved");
            Assert.Equal(new[] { "提示|保存成功", "提示|名称修改成功", "提示|密码修改成功" }, boxes);
            string remembered = XmlUtil.ReadNodeText(RememberXml, "users/magicbox/user/password");
            Assert.NotEmpty(remembered);
            // The stored value is base64, and its decoded bytes must not contain the new password.
            Assert.DoesNotContain("secret12", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(remembered))); // not the password itself
            // The startup switch writes a Run entry that ends in " --autorun".
            Assert.EndsWith(" --autorun", (string)Registry.CurrentUser.OpenSubKey(RunKey).GetValue(App));
            Assert.Equal("0", XmlUtil.ReadNodeText(ConfigXml, "Setting/AboutClose"));
            Assert.Equal("魔盒改名", UserInfo().Value<string>("name"));

            // The robot's alert: MessageNotify posts WM_CODE_MESSAGE, which only Windows delivers.
            void Alert(int operation)
            {
                new MessageNotify(operation, 1, 5, "运行完成", 0).ShowAlertsForm("alerts", "1", "a", "magicbox");
                // The message is delivered by calling WndProc directly.
                typeof(MagicBoxForm).GetMethod("WndProc", Any).Invoke(main, new object[] { Message.Create(main.Handle, 2307, IntPtr.Zero, IntPtr.Zero) });
            }
            Alert(0);
            Assert.True(GlobalVariables.alertForm.Visible);
            Assert.Equal("运行完成", GlobalVariables.alertForm.Controls[0].Text);
            // Operation 1 hides the form that operation 0 showed.
            Alert(1);
            Assert.False(GlobalVariables.alertForm.Visible);

            Click(Get(main, "picClose"));
            // After the saved setting, closing hides the window and keeps it alive.
            Assert.False(main.Visible || main.IsDisposed);
            Logout(main, login);
        }
    }
}
