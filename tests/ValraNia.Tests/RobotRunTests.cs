using System;
using System.Collections.Generic;
using System.Diagnostics;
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
    /// Runs taken from the queue as ClassifyTasks drains it: run check, generated flow, the interpreter
    /// stand-in, the runner window, the run log and the fee. The main window is on the test's thread.
    /// </summary>
    [Collection("Global")]
    public class RobotRunTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly ServiceStub server = new ServiceStub();
        private readonly object[] saved = { GlobalVariables.url, GlobalVariables.appController, GlobalVariables.feeController, GlobalVariables.resController, GlobalVariables.token };
        private readonly ChromiumWebBrowser web = new ChromiumWebBrowser("about:blank");
        private readonly LoginResponseModel account;
        private readonly PathHelper paths;
        private readonly MessageBLL page;
        private readonly PythonRunnerProcess runner;
        private readonly List<string> balances = new List<string>();
        private readonly Host form;
        private readonly ClassifyTasks tasks;
        private int notices;

        private class Host : MagicBoxForm
        {
            public Host() : base("魔盒测试", 0m) { }

            protected override void OnLoad(EventArgs e) { } // the window's own start (browser, data thread) is not this job
        }

        public RobotRunTests()
        {
            // Mono keeps the runner window's WinForms context on its pool thread after the run, and
            // later HTTP calls on that thread wait on it for ever; the .NET Framework's pool drops it.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            server.Start(0, Seed());
            TestEnv.UseServer(server.BaseUrl);
            account = TestEnv.Login(server);
            GlobalVariables.token = account.data.token;
            paths = new PathHelper(account.data.userId, "magicbox");
            // As MagicBoxForm.InitVariables, then StartUpBackgroundTasks on the window's thread.
            page = TestEnv.Page(web, paths, account, server.BaseUrl);
            form = new Host();
            _ = form.Handle;
            tasks = new ClassifyTasks(account, server.BaseUrl, form, paths, web);
            tasks.UpdateBalanceEvent += balances.Add;
            tasks.NoticeEvent += () => notices++;
            runner = (PythonRunnerProcess)typeof(ClassifyTasks).GetField("runnerProcess", Any).GetValue(tasks);
        }

        public void Dispose()
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            tasks.Dispose();
            Interpreter()?.Kill();
            form.Dispose(); // not Close: MagicBoxForm's closing ends the process
            server.Stop();
            GlobalVariables.url = (string)saved[0];
            GlobalVariables.appController = (ApplicationController)saved[1];
            GlobalVariables.feeController = (FeeController)saved[2];
            GlobalVariables.resController = (ResourceController)saved[3];
            GlobalVariables.token = (string)saved[4];
        }

        /// <summary>The seed without its triggers (runs come from this test), plus an app whose step raises and a long one.</summary>
        private static string Seed()
        {
            JObject seed = JObject.Parse(File.ReadAllText(Path.Combine(TestEnv.BaseDir, "seed.json")));
            seed["tasks"] = new JArray();
            JArray apps = (JArray)seed["apps"], greet = (JArray)apps[0]["flow"]["main"]["flowSteps"];
            JToken Step(int i, int no, string template = null)
            {
                JToken step = greet[i].DeepClone();
                step["stepNo"] = no;
                step["templateId"] = template ?? step["templateId"];
                return step;
            }
            void App(string appId, params JToken[] steps)
            {
                JToken app = apps[0].DeepClone();
                app["id"] = apps.Count + 1;
                app["appId"] = app["appName"] = appId;
                app["flow"]["main"]["flowSteps"] = new JArray(steps);
                apps.Add(app);
            }
            App("app-raise", Step(0, 1), Step(0, 2, "raise"), Step(3, 3));
            App("app-wait", Enumerable.Range(1, 20).Select(i => Step(2, i)).ToArray());
            string file = Path.Combine(TestEnv.TempDir(), "seed.json");
            File.WriteAllText(file, seed.ToString());
            return file;
        }

        private static bool Until(Func<bool> done, int ms = 20000)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents(); // the main window's thread: the runner hides and shows it through Invoke
                // The runner window's own thread adds to and removes from Application.OpenForms while
                // a check reads it: a read that meets such a change is tried again.
                try { if (done()) return true; } catch (InvalidOperationException) { }
            }
            return false;
        }

        private Process Interpreter()
        {
            try { return Process.GetProcessById(runner.PyProcessId); } catch (ArgumentException) { return null; }
        }

        // The runner's thread has told the page (NoticeEvent) and given the main window back.
        private bool Ended(int runs) => notices == runs && !(bool)typeof(ClassifyTasks).GetField("isRunning", Any).GetValue(tasks) && form.Visible;

        private static NewRunnerFrm Window => Application.OpenForms.OfType<NewRunnerFrm>().FirstOrDefault();

        private decimal Balance() => Convert.ToDecimal(new FeeController(server.BaseUrl).QueryAccountBalance(account.data.token).data);

        private List<LogAddForm> Logs => ((IDictionary<int, LogAddForm>)typeof(ServiceStub).GetField("logs", Any).GetValue(server)).Values.ToList();

        private List<LogDetailModel> Details(string logId) => new LogBLL(server.BaseUrl, account).ExportLog(logId);

        // As a trigger queues it.
        private static void Queue(string appId) =>
            GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo { AppId = appId, AppName = appId, TaskName = "定时任务", RunId = appId + "_1" });

        private string Flow(string appId) => paths.GetPythonFilePath(appId, "main");

        [Fact]
        public void Unpaid_RunIsRefusedAtTheRunCheck_LoggedAndNeverStarted()
        {
            int idle = runner.PyProcessId;
            File.Delete(Flow("app-greeting-001"));
            Queue("app-greeting-001");

            Assert.True(Until(() => Logs.Count == 1));
            LogAddForm log = Logs[0];
            Assert.Equal(("6", "账户余额不足", "问候示例", "1"), (log.status, log.failInfo, log.appName, log.type));
            Thread.Sleep(1500);
            Assert.False(File.Exists(Flow("app-greeting-001")));
            Assert.Equal(idle, runner.PyProcessId);
            Assert.False(Interpreter().HasExited);
            Assert.Empty(runner.OutStringList);
            Assert.Null(Window);
        }

        [Fact]
        public void InterpreterGone_TheRunFails_LaterRunsStillLeaveTheQueue()
        {
            TestEnv.TopUp(server);
            Process idle = Interpreter();
            idle.Kill();
            idle.WaitForExit();
            Queue("app-greeting-001");
            Queue("app-raise");

            Assert.True(Until(() => GlobalVariables.taskConQueue.IsEmpty));
            // The second run has reached the runner and its start has failed too (the test's end must
            // not come while it still runs).
            Assert.True(Until(() => "app-raise".Equals(typeof(PythonRunnerProcess).GetField("appId", Any).GetValue(runner))
                && !(bool)typeof(ClassifyTasks).GetField("isRunning", Any).GetValue(tasks)));
        }

        [Fact]
        public void Paid_ManualRun_GeneratesStartsShowsLogsAndSettles()
        {
            TestEnv.TopUp(server);
            int idle = runner.PyProcessId;
            File.Delete(Flow("app-greeting-001"));
            TestEnv.Send(page, MessageType.WM_CODE_EXECUTECHAIN, new MsgParams { id = "r1", project = "app-greeting-001", content = "1" });

            Assert.True(Until(() => Window?.Visible == true));
            Assert.True(Until(() => Ended(1)));
            Assert.Null(Window);
            Assert.True(File.Exists(Flow("app-greeting-001")));
            Assert.Contains(runner.OutStringList, l => l.Contains("\"processEnd\""));
            Assert.NotEqual(idle, runner.PyProcessId); // a fresh interpreter waits for the next run
            Assert.Equal(new[] { "4.00" }, balances);
            Assert.Equal(4m, Balance());
            LogAddForm log = Logs.Single();
            Assert.Equal(("2", "app-greeting-001", "0"), (log.status, log.appId, log.type));
            string details = string.Join("\n", Details(log.id).Select(d => d.content));
            Assert.Contains("printLog(content='问候开始')", details);
            Assert.Contains("printLog(content='问候结束')", details);
        }

        [Fact]
        public void RaisingStep_EndsTheRunAsFailed_AndReleasesTheFee()
        {
            TestEnv.TopUp(server);
            Queue("app-raise");

            Assert.True(Until(() => Ended(1)));
            Assert.Contains(runner.OutStringList, l => l.Contains("\"orderError\""));
            LogAddForm log = Logs.Single();
            Assert.Equal("1", log.status);
            Assert.Contains("raise", log.failInfo);
            Assert.Equal(5m, Balance());
            Assert.Empty(balances);
            Assert.Equal("10004", new FeeController(server.BaseUrl).EndPay("app-raise", account.data.token).code); // nothing held
        }

        [Fact]
        public void InterpreterWritingMuchToItsErrorStream_RunsToItsEnd()
        {
            TestEnv.TopUp(server);
            // Python's own import trace (over 64 KB) on stderr, from the interpreter started after the first run.
            ((ProcessStartInfo)typeof(PythonRunnerProcess).GetField("startInfo", Any).GetValue(runner)).EnvironmentVariables["PYTHONVERBOSE"] = "2";
            for (int run = 1; run <= 2; run++)
            {
                Queue("app-greeting-001");
                Assert.True(Until(() => Ended(run)));
            }
            Assert.Contains(runner.OutStringList, l => l.Contains("\"processEnd\""));
        }

        [Fact]
        public void StopButton_AndThePagesStop_EndTheRunningRobot()
        {
            TestEnv.TopUp(server);
            for (int run = 1; run <= 2; run++)
            {
                Queue("app-wait");
                Assert.True(Until(() => runner.OutStringList.Any(l => l.Contains("\"orderStart\"")) && Window?.Visible == true));
                Process robot = Interpreter();
                NewRunnerFrm window = Window;
                if (run == 1) // the window's stop button
                {
                    Button stop = (Button)typeof(NewRunnerFrm).GetField("btnStop", Any).GetValue(window);
                    window.Invoke(new Action(stop.PerformClick));
                }
                else // collapsed to its icon, then the page's stop (STOPEXECUTE)
                {
                    window.Invoke(new Action(() => typeof(NewRunnerFrm).GetMethod("lblPutOff_Click", Any).Invoke(window, new object[] { null, EventArgs.Empty })));
                    Assert.True(Until(() => window.Opacity == 0 && Application.OpenForms.OfType<NewIconFrm>().Any(f => f.Visible)));
                    TestEnv.Send(page, MessageType.WM_CODE_STOPEXECUTE, new MsgParams { id = "s1" });
                }
                Assert.True(Until(() => robot.HasExited && Window == null && Ended(run) && !Application.OpenForms.OfType<NewIconFrm>().Any(), 10000));
                Assert.DoesNotContain(runner.OutStringList, l => l.Contains("\"processEnd\""));
            }
            Assert.Equal(5m, Balance());
            Assert.Equal("10004", new FeeController(server.BaseUrl).EndPay("app-wait", account.data.token).code); // released, nothing held
            Assert.Equal(new[] { "0", "0" }, Logs.Select(l => l.status)); // each run's log ends with the stop
            Assert.All(Logs, l => Assert.Equal("取消运行", Details(l.id).Last().content));
        }

        [Fact]
        public void PagesStop_AfterTheRunEnded_LeavesTheNextRunToStartAndEnd()
        {
            TestEnv.TopUp(server);
            Queue("app-greeting-001");
            Assert.True(Until(() => Ended(1)));
            Process idle = Interpreter();
            TestEnv.Send(page, MessageType.WM_CODE_STOPEXECUTE, new MsgParams { id = "s1" });
            Assert.False(idle.WaitForExit(1000));
            Queue("app-greeting-001");
            Assert.True(Until(() => Ended(2)));
            Assert.Contains(runner.OutStringList, l => l.Contains("\"processEnd\""));
            Assert.Equal(new[] { "2", "2" }, Logs.Select(l => l.status)); // no stop logged between the runs
        }
    }
}
