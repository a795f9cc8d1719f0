using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using Newtonsoft.Json.Linq;
using ValraNia.BLL.Application;
using ValraNia.BLL.Flow;
using ValraNia.BLL.Global;
using ValraNia.BLL.Log;
using ValraNia.BLL.MessageHandler;
using ValraNia.BLL.OperateHelper;
using ValraNia.BLL.UserInfo;
using ValraNia.BLL.Variables;
using ValraNia.Controller;
using ValraNia.MagicBox;
using ValraNia.MagicBox.Runner;
using ValraNia.Models;
using ValraNia.Runner;
using ValraNia.StubServer;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;
using Xunit;

namespace ValraNia.Tests
{
    /// <summary>
    /// A run taken from the queue as ClassifyTasks drains it, with the billing stand-in unpaid.
    /// </summary>
    [Collection("Global")]
    public class RobotRunTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;

        private class Host : MagicBoxForm
        {
            public Host() : base("魔盒测试", 0m) { }
        }

        [Fact]
        public void Unpaid_RunIsRefusedAtTheRunCheck_LoggedAndNeverStarted()
        {
            ServiceStub server = new ServiceStub();
            JObject seed = JObject.Parse(File.ReadAllText(Path.Combine(TestEnv.BaseDir, "seed.json")));
            seed["tasks"] = new JArray(); // the run comes from this test
            string seedFile = Path.Combine(TestEnv.TempDir(), "seed.json");
            File.WriteAllText(seedFile, seed.ToString());
            server.Start(0, seedFile);
            string url = GlobalVariables.url = server.BaseUrl; // GlobalVariables built these from the ServiceUrl placeholder
            GlobalVariables.appController = new ApplicationController(url);
            GlobalVariables.feeController = new FeeController(url);
            GlobalVariables.resController = new ResourceController(url);
            LoginResponseModel account = HttpRequest.PostRequest(url + "/account/login", "{\"loginAccount\":\"13800000000\",\"password\":\""
                + EncryptUtil.MD5Encrypt("LOGIN_PASSWORD_magic123") + "\"}").FromJson<LoginResponseModel>();
            GlobalVariables.token = account.data.token;
            PathHelper paths = new PathHelper(account.data.userId, "magicbox");
            ChromiumWebBrowser web = new ChromiumWebBrowser("about:blank");
            Host form = new Host();
            _ = form.Handle;
            ClassifyTasks tasks = null;
            try
            {
                // As MagicBoxForm: MessageBLL loads the app list, then the background tasks start.
                new MessageBLL(web, new ApplicationBLL(paths, account, url), new FlowBLL(paths), new VariablesBLL(paths),
                    new CustomOrderBLL(paths, account, url), new LogBLL(url, account), paths, account, new UserInfoBLL(url, account.data.token));
                tasks = new ClassifyTasks(account, url, form, paths, web);
                PythonRunnerProcess runner = (PythonRunnerProcess)typeof(ClassifyTasks).GetField("runnerProcess", Any).GetValue(tasks);
                int idle = runner.PyProcessId;
                string flow = paths.GetPythonFilePath("app-greeting-001", "main");
                File.Delete(flow);
                GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo { AppId = "app-greeting-001", AppName = "问候示例", TaskName = "定时任务", RunId = "app-greeting-001_1" });

                var logs = (IDictionary<int, LogAddForm>)typeof(ServiceStub).GetField("logs", Any).GetValue(server);
                for (DateTime end = DateTime.Now.AddSeconds(20); logs.Count == 0 && DateTime.Now < end; Thread.Sleep(50))
                {
                    Application.DoEvents();
                }
                LogAddForm log = logs.Values.Single();
                Assert.Equal(("6", "账户余额不足", "问候示例", "1"), (log.status, log.failInfo, log.appName, log.type));
                Thread.Sleep(1000);
                Assert.False(File.Exists(flow));
                Assert.Equal(idle, runner.PyProcessId);
                Assert.Empty(runner.OutStringList);
                Assert.Empty(Application.OpenForms.OfType<NewRunnerFrm>());
            }
            finally
            {
                tasks?.Dispose();
                form.Dispose();
                server.Stop();
            }
        }
    }
}
