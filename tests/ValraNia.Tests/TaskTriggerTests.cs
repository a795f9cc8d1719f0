using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using ValraNia.BLL.Global;
using ValraNia.BLL.MessageHandler;
using ValraNia.BLL.OperateHelper;
using ValraNia.MagicBox;
using ValraNia.MagicBox.Runner;
using ValraNia.Models;
using ValraNia.StubServer;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;
using Xunit;
using Timer = System.Timers.Timer;

namespace ValraNia.Tests
{
    /// <summary>
    /// ClassifyTasks arms the server's tasks; each trigger queues the run (the drain held off).
    /// Shortened intervals stand for the minutes a rule waits.
    /// </summary>
    [Collection("Global")]
    public class TaskTriggerTests : IDisposable
    {
        /// <summary>
        /// The server's file-change task is expected to watch this directory.
        /// </summary>
        private const string WatchDir = "/tmp/magicbox-watch";
        private const string Maildir = "/var/lib/magicbox-mail/Maildir"; // .ci/dovecot's
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly ServiceStub server = new ServiceStub();
        private Host form;
        private ClassifyTasks tasks;

        private class Host : MagicBoxForm
        {
            public Host() : base("魔盒测试", 0m) { }

            public void Deliver(MessageType msg, uint wParam = 0) // as Windows does: to WndProc
            {
                Message m = Message.Create(Handle, (int)msg, (IntPtr)wParam, IntPtr.Zero);
                WndProc(ref m);
            }
        }

        /// <summary>
        /// Port 0 lets the stub server take any free port.
        /// </summary>
        private void Start()
        {
            Directory.CreateDirectory(WatchDir);
            server.Start(0);
            LoginResponseModel account = TestEnv.Login(server);
            form = new Host();
            tasks = new ClassifyTasks(account, server.BaseUrl, form, new PathHelper(account.data.userId, "magicbox"), new ChromiumWebBrowser(""));
            typeof(ClassifyTasks).GetField("isRunning", Any).SetValue(tasks, true);
            // Anything queued while the tasks were being armed is dropped, so each test counts
            // only the runs it causes.
            Clear();
        }

        public void Dispose()
        {
            tasks?.Dispose(); // cancels every trigger
            form?.Dispose();
            server.Stop();
            // Runs queued by a late tick are removed before the next test starts.
            Clear();
        }

        private static void Clear()
        {
            while (GlobalVariables.taskConQueue.TryDequeue(out _)) { }
        }

        /// <summary>
        /// Non-public fields are tried first. A field that exists but holds null also falls through
        /// to a public property of the same name.
        /// </summary>
        private static object Get(object o, string name) =>
            o.GetType().GetField(name, Any)?.GetValue(o) ?? o.GetType().GetProperty(name).GetValue(o);

        // The timers' ticks write dicTimeTimers while a test reads it: a copy is read (CopyTo doesn't check for changes).
        private static DictionaryEntry[] Entries(IDictionary timers)
        {
            var copy = new DictionaryEntry[timers.Count];
            timers.CopyTo(copy, 0);
            return copy;
        }

        private List<TaskTotalModel> ServerTasks() => (List<TaskTotalModel>)Get(server, "tasks");

        /// <summary>
        /// Polls every 50 ms for up to ms milliseconds and returns null on timeout, so callers use
        /// NotNull or a null-conditional.
        /// </summary>
        private static TaskRunInfo Run(string taskName, int ms = 10000)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(50))
                if (GlobalVariables.taskConQueue.Any(r => r.TaskName == taskName)) break;
            return GlobalVariables.taskConQueue.FirstOrDefault(r => r.TaskName == taskName);
        }

        [Fact]
        public void Timed_MinuteHourDayWeekMonth_QueueTheRunByTheRule()
        {
            // Past second 45 it waits into the next minute, for example 11 s at second 50, so
            // "now" and the armed rules fall in the same minute.
            if (DateTime.Now.Second > 45) Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            DateTime now = DateTime.Now, at = now.AddMinutes(5); // NextTime is not now
            string[] rules = { "每分钟问候", "hour", "day", "week", "month" };
            Start();
            // rules[1] to rules[4] are added with type equal to their index, while rules[0] is
            // already on the server, which makes five timers.
            for (int type = 1; type <= 4; type++) // the page adds four tasks and says so
                ServerTasks().Add(new TaskTotalModel { taskName = rules[type], taskType = "0", appId = "app-greeting-001", taskStrategy = "0", status = "1",
                    taskDetailTime = new TaskTimeModel { type = type + "", hour = (type == 1 ? 1 : at.Hour) + "", minute = at.Minute + "",
                        weekType = type == 3 ? ((int)now.DayOfWeek + 6) % 7 + "" : "", month = now.Month + "" } });
            form.Deliver(MessageType.WM_CODE_TASKCHANGED);

            IDictionary timers = (IDictionary)Get(tasks, "dicTimeTimers");
            Assert.Equal(5, timers.Count);
            foreach (Timer timer in Entries(timers).Select(d => d.Key))
            {
                Assert.Equal(60000, timer.Interval); // the minute rule's "1", the others' poll
                timer.Interval = 200;
            }
            Assert.Equal("{\"greeting\":\"定时问候\"}", Run(rules[0])?.inputs);
            Thread.Sleep(1000);
            // After a second only the minute rule has queued; the others are still waiting for
            // their NextTime.
            Assert.Equal(new[] { rules[0] }, GlobalVariables.taskConQueue.Select(r => r.TaskName).Distinct());

            foreach (object e in Entries(timers).Select(d => d.Value))
                e.GetType().GetProperty("NextTime").SetValue(e, DateTime.Now); // the clock reaches NextTime
            foreach (string name in rules)
                Assert.NotNull(Run(name));
            Thread.Sleep(1000);
            foreach (object e in Entries(timers).Select(d => d.Value))
            {
                string name = (string)Get(e, "taskName");
                DateTime next = (DateTime)Get(e, "NextTime");
                // The minute rule queues on every tick, so its count is not checked.
                if (name == rules[0]) continue;
                Assert.Single(GlobalVariables.taskConQueue, r => r.TaskName == name); // once; NextTime moves on
                // The hour rule moves on one hour. The week rule moves seven days, and the day and
                // month rules move to tomorrow.
                if (name == "hour") Assert.Equal(DateTime.Now.AddHours(1).Hour, next.Hour);
                else Assert.Equal(DateTime.Today.AddDays(name == "week" ? 7 : 1), next.Date);
            }
        }

        [Fact]
        public void Timed_RangeAhead_WaitsForItsStart_MonthWithWeekday_OnThatWeekdayOnly()
        {
            if (DateTime.Now.Second > 45) Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            DateTime now = DateTime.Now;
            Start();
            // weekType is set only for the month type ("4"), as the weekday of now plus days. A
            // from value makes the rule a range running from that moment to seven days later.
            void Add(string name, string type, string minute, int days = 0, DateTime? from = null) =>
                ServerTasks().Add(new TaskTotalModel { taskName = name, taskType = "0", appId = "app-greeting-001", taskStrategy = "0", status = "1",
                    taskDetailTime = new TaskTimeModel { type = type, hour = now.Hour + "", minute = minute, month = now.Month + "",
                        weekType = type == "4" ? ((int)now.AddDays(days).DayOfWeek + 6) % 7 + "" : "", isRange = from == null ? "0" : "1",
                        startTime = from?.ToString("yyyy-MM-dd HH:mm:ss"), endTime = from?.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss") } });
            Add("minute-range", "0", "1", from: now.AddMinutes(3)); // NextTime now + 1 minute: three ticks to its start
            // The day rule's range starts in three days, so reaching NextTime today must not queue
            // it.
            Add("day-range", "2", now.Minute + "", from: now.AddDays(3));
            Add("month-today", "4", now.Minute + "");
            // The weekday is tomorrow's, so the month rule must not queue today.
            Add("month-tomorrow", "4", now.Minute + "", 1);
            form.Deliver(MessageType.WM_CODE_TASKCHANGED);

            IDictionary timers = (IDictionary)Get(tasks, "dicTimeTimers");
            foreach (Timer timer in Entries(timers).Select(d => d.Key))
                timer.Interval = 200;
            Assert.NotNull(Run("minute-range"));

            foreach (object e in Entries(timers).Select(d => d.Value))
                if (new[] { "day-range", "month-today", "month-tomorrow" }.Contains((string)Get(e, "taskName")))
                    e.GetType().GetProperty("NextTime").SetValue(e, DateTime.Now); // the clock reaches NextTime
            Assert.NotNull(Run("month-today"));
            Thread.Sleep(1000);
            Assert.DoesNotContain(GlobalVariables.taskConQueue, r => r.TaskName == "month-tomorrow" || r.TaskName == "day-range");
            object day = Entries(timers).Select(d => d.Value).Single(e => (string)Get(e, "taskName") == "day-range");
            Assert.Equal(DateTime.Today.AddDays(1), ((DateTime)Get(day, "NextTime")).Date); // it moves on towards its start
        }

        [Fact]
        public void FileChange_MatchingFile_QueuesTheRun()
        {
            Start();
            // Two files are written with different extensions, but exactly one run is expected.
            foreach (string ext in new[] { ".log", ".txt" })
                File.WriteAllText(Path.Combine(WatchDir, Guid.NewGuid().ToString("N") + ext), "");

            Assert.Equal("app-clock-002", Run("新文件报时")?.AppId);
            Thread.Sleep(500);
            Assert.Single(GlobalVariables.taskConQueue, r => r.TaskName == "新文件报时");
        }

        [Fact]
        public void Email_UnreadMailFittingTheRules_QueuesTheRun()
        {
            Start();
            Timer timer = (Timer)Get(((IList)Get(tasks, "emailListenList"))[0], "emailTimer");
            Assert.Equal(60000, timer.Interval);
            // The listener's interval is checked before it is shortened; the mail's subject does
            // not fit the title rule.
            string other = Mail("hello");
            timer.Interval = 500;
            Thread.Sleep(3000);
            Assert.Single(Directory.GetFiles(Maildir + "/cur", other + "*S")); // read, but not fitting the title rule
            Assert.Empty(GlobalVariables.taskConQueue);

            Mail("请报时");
            Assert.Equal("app-clock-002", Run("新邮件报时")?.AppId);
        }

        [Theory]
        [InlineData("1")] // any rule: only the title is set, the others are left empty
        [InlineData("0")] // every rule: the empty recipient holds
        public void Email_RulesLeftEmpty_DoNotDecide(string screenType)
        {
            Start();
            // The recipient rule is emptied, so the title alone has to decide under both screen
            // types.
            TaskEmailModel rules = ServerTasks().Single(t => t.taskName == "新邮件报时").taskDetailEmail;
            rules.screenType = screenType;
            rules.receiptPeople = "";
            form.Deliver(MessageType.WM_CODE_TASKCHANGED);
            ((Timer)Get(((IList)Get(tasks, "emailListenList"))[0], "emailTimer")).Interval = 500;

            Mail("hello");
            Thread.Sleep(3000);
            Assert.DoesNotContain(GlobalVariables.taskConQueue, r => r.TaskName == "新邮件报时");
            Mail("请报时");
            Assert.Equal("app-clock-002", Run("新邮件报时")?.AppId);
        }

        /// <summary>
        /// The mail is written into tmp and then moved into new, as Maildir delivery requires, so a
        /// reader never sees a partly written file.
        /// </summary>
        private static string Mail(string subject)
        {
            string name = Guid.NewGuid().ToString("N") + ".magicbox", tmp = Path.Combine(Maildir, "tmp", name);
            // The blank line after the headers starts the body.
            File.WriteAllText(tmp, "From: Boss <boss@example.com>\r\nTo: magicbox@localhost\r\nSubject: " + subject + "\r\n\r\nbody\r\n");
            File.Move(tmp, Path.Combine(Maildir, "new", name));
            return name;
        }

        [Fact]
        public void Hotkey_Entry_QueuesTheRunOnWmHotkey_TeardownDropsIt()
        {
            Start();
            // Exactly one hotkey is registered, and its key is sent as wParam.
            form.Deliver(MessageType.WM_HOTKEY, GlobalVariables.dicShortcut.Single().Key);
            Assert.Equal("{\"greeting\":\"快捷键问候\"}", Run("快捷键问候", 1000)?.inputs);

            tasks.Dispose();
            // Disposing the tasks unregisters their hotkeys.
            Assert.Empty(GlobalVariables.dicShortcut);
        }

        [Fact]
        public void TaskChanged_ReloadsTheTaskList_ArmingOnlyActiveTasks()
        {
            Start();
            var list = ServerTasks();
            // Each of the first four tasks is changed differently: strategy, status, deleted flag
            // and name.
            list[0].taskStrategy = "1";
            list[1].status = "0";
            list[2].deleted = 1;
            list[3].taskName = "改名快捷键";

            form.Deliver(MessageType.WM_CODE_TASKCHANGED);
            foreach (string armed in new[] { "dicTimeTimers", "fileListenList", "emailListenList" })
                Assert.Empty((IEnumerable)Get(tasks, armed));
            form.Deliver(MessageType.WM_HOTKEY, GlobalVariables.dicShortcut.Single().Key);
            // The renamed task stays armed and queues under its new name.
            Assert.NotNull(Run("改名快捷键", 1000));
        }
    }
}
