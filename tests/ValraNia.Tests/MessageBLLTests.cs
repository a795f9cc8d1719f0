using System;
using System.IO;
using System.Linq;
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
using ValraNia.Models;
using ValraNia.StubServer;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;
using Xunit;
using static ValraNia.BLL.MessageHandler.MessageType;

namespace ValraNia.Tests
{
    /// <summary>Page requests handed to MessageProcessing as WndProc hands them; server and browser stand-ins.</summary>
    [Collection("Global")]
    public class MessageBLLTests
    {
        static readonly ServiceStub Server = StartServer();
        readonly ChromiumWebBrowser web = new ChromiumWebBrowser("about:blank");
        readonly LoginResponseModel account;
        readonly PathHelper paths;
        readonly MessageBLL bll;

        static ServiceStub StartServer()
        {
            ServiceStub server = new ServiceStub();
            server.Start(0);
            TestEnv.UseServer(server.BaseUrl);
            return server;
        }

        public MessageBLLTests()
        {
            account = TestEnv.Login(Server);
            // MessageBLL reads the token from GlobalVariables, so it is set before the page is
            // created. The "Global" collection keeps classes that share these globals from running
            // in parallel.
            GlobalVariables.token = account.data.token;
            paths = new PathHelper(account.data.userId, "magicbox");
            bll = Create(Server.BaseUrl);
        }

        MessageBLL Create(string url) => TestEnv.Page(web, paths, account, url);

        string Send(MessageType type, MsgParams p, MessageBLL target = null) => TestEnv.Send(target ?? bll, type, p);

        /// <summary>
        /// Each test uses its own ids, so earlier answers never match. Last picks the newest answer
        /// for that id.
        /// </summary>
        string Answer(string id) => web.Scripts.Last(s => s.StartsWith($"JSBridge.finishEvent('{id}'"));

        [Fact]
        public void Balance_FillsJsParam_AndAnswersThePage()
        {
            decimal balance = TestEnv.TopUp(Server);

            string jsParam = Send(WM_CODE_GetRPAAccountBalance, new MsgParams { id = "b1" });

            Assert.Equal(balance, decimal.Parse(jsParam));
            // The answer form is finishEvent(id, status, value), where status '0' is success and
            // the value is the jsParam just returned.
            Assert.Equal($"JSBridge.finishEvent('b1','0','{jsParam}');", Answer("b1"));
        }

        [Fact]
        public void ManualRun_DownloadsAMissingApp_AndQueuesItsRunInfo()
        {
            // Removing the app and emptying the queue first lets the assertions see this run's
            // download and its single queued run.
            GlobalVariables.appModelList.RemoveAll(a => a.appId == "app-greeting-001");
            while (GlobalVariables.taskConQueue.TryDequeue(out _)) { }

            Send(WM_CODE_EXECUTECHAIN, new MsgParams { id = "r1", project = "app-greeting-001", content = "1" });

            Assert.Contains(GlobalVariables.appModelList, a => a.appId == "app-greeting-001");
            Assert.True(GlobalVariables.taskConQueue.TryDequeue(out TaskRunInfo run));
            Assert.Equal(("app-greeting-001", "问候示例", "手动运行应用"), (run.AppId, run.AppName, run.TaskName));
            Assert.Equal("JSBridge.finishEvent('r1','0','');", Answer("r1"));
        }

        [Fact]
        public void AppSwitch_DeletesAndDownloadsTheLocalApp()
        {
            Send(WM_CODE_SWITCH, new MsgParams { id = "w1", project = "app-clock-002", content = "delete" });
            Assert.DoesNotContain(GlobalVariables.appModelList, a => a.appId == "app-clock-002");

            Send(WM_CODE_SWITCH, new MsgParams { id = "w2", project = "app-clock-002", content = "create" });
            Assert.Contains(GlobalVariables.appModelList, a => a.appId == "app-clock-002");
            Assert.Equal("JSBridge.finishEvent('w2','0','');", Answer("w2"));
        }

        [Fact]
        public void SystemMachineAndWindowInfo_AnswerThePage()
        {
            Send(WM_CODE_SYSTEMINFO, new MsgParams { id = "i1", content = "Desktop" });
            Send(WM_CODE_GetMachineCode, new MsgParams { id = "i2" });
            Send(WM_CODE_GETWINDOWINFO, new MsgParams { id = "i3" });

            // Backslashes are doubled because the path is placed inside a quoted JavaScript
            // string.
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Replace("\\", "\\\\");
            Assert.Equal($"JSBridge.finishEvent('i1','0','{desktop}');", Answer("i1"));
            Assert.Equal($"JSBridge.finishEvent('i2','0','{AddressHelp.GetMacAddress()}');", Answer("i2"));
            Assert.StartsWith("JSBridge.finishEvent('i3','0','[", Answer("i3"));
        }

        [Fact]
        public void RunVideo_IsDownloadedIntoTheVideoLogs()
        {
            string source = Path.Combine(TestEnv.TempDir(), "run-1.mp4"), target = paths.GetVideoLogsPath() + "\\run-1.mp4";
            File.WriteAllBytes(source, new byte[] { 1, 2, 3 });
            new VideoResourceController(Server.BaseUrl).UploadVideoFile(source, account.data.token);
            Directory.CreateDirectory(paths.GetVideoLogsPath()); // MagicBoxForm makes it at start
            // Deleting first means the bytes read back can only come from this download.
            File.Delete(target);

            Send(WM_CODE_RPAVideo, new MsgParams { id = "v1", content = "run-1.mp4" });

            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(target));
        }

        [Fact]
        public void RunLogAndMobileCode_AnswerThePage()
        {
            LogAddForm log = new LogAddForm { appId = "app-greeting-001", status = "0", logDetailList = new[] { new LogDetailAddForm { content = "步骤一", type = "消息" } }.ToList() };
            string logId = new LogController(Server.BaseUrl).CreateLogV2(log.ToJson(), account.data.token).GetFieldValue<string>("logId");

            Send(WM_CODE_RUNNINGSTATUS, new MsgParams { id = "l1", project = logId });
            Send(WM_CODE_SENDMOBILECODE, new MsgParams { id = "m1" });

            Assert.Contains("步骤一", Answer("l1"));
            Assert.NotNull(Server.LastSmsCode("13800000000"));
            Assert.StartsWith("JSBridge.finishEvent('m1','0'", Answer("m1"));
        }

        [Fact]
        public void UnknownApp_AndUnreachableServer_AnswerFailure()
        {
            // The count is taken first to show that a failing run queues nothing.
            int queued = GlobalVariables.taskConQueue.Count;
            Send(WM_CODE_EXECUTECHAIN, new MsgParams { id = "e1", project = "no-such-app", content = "1" });
            Assert.Equal(queued, GlobalVariables.taskConQueue.Count);
            Assert.Equal("JSBridge.finishEvent('e1','1','应用不存在');", Answer("e1"));

            // A free port has no listener, so every request to this page fails to connect.
            MessageBLL offline = Create("http://127.0.0.1:" + TestEnv.FreePort());
            // An unreachable server yields "-1" as jsParam and status '1'.
            Assert.Equal("-1", Send(WM_CODE_GetRPAAccountBalance, new MsgParams { id = "e2" }, offline));
            Assert.Equal("JSBridge.finishEvent('e2','1','-1');", Answer("e2"));
        }
    }
}
