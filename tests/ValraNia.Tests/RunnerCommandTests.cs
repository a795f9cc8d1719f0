using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValraNia.BLL.Application;
using ValraNia.BLL.Fee;
using ValraNia.Models;
using ValraNia.Models.WindowsFormModels.GetSystemFolder;
using ValraNia.Models.WindowsFormModels.OpenChooseDialog;
using ValraNia.Models.WindowsFormModels.OpenInputDialog;
using ValraNia.Models.WindowsFormModels.OpenSelectFileDialog;
using ValraNia.Runner.WinFormInstruction;
using ValraNia.StubServer;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;
using Xunit;

namespace ValraNia.Tests
{
    /// <summary>Robot commands called as RobotPipeServer calls them, read back as the JSON it writes.</summary>
    [Collection("Global")]
    public class RunnerCommandTests
    {
        // The request as the pipe reads it and the parameter text it makes.
        static JObject Send(string command, object parameters, Func<IBotRequestModel, string, IBotResponseModel> call)
        {
            IBotRequestModel r = new JObject { ["command"] = command, ["version"] = "1", ["request_serial_no"] = "s-" + command, ["parameter_object"] = JObject.FromObject(parameters) }
                .ToString().FromJson<IBotRequestModel>();
            JObject reply = JObject.Parse(call(r, JsonConvert.SerializeObject(r.parameter_object)).ToJson());
            Assert.Equal("s-" + command, reply.Value<string>("request_serial_no"));
            return reply;
        }

        [Fact]
        public void SaveStorage_ThenQueryStorage_GivesContentBack()
        {
            // Quotes, an apostrophe and braces in the content check that it survives storage and
            // JSON escaping unchanged.
            string db = Path.Combine(TestEnv.TempDir(), "storage.db"), content = "\"it's\" {\"a\":1}";
            JObject Storage(string command, object parameters) => Send(command, parameters, (r, p) =>
            {
                // Each call builds a new CustomDataBLL over the same file, so the query can only
                // find what the save wrote to disk.
                var bll = new CustomDataBLL(r.parameter_object.ToString().FromJson<CustomDataModel>(), db);
                return command == "saveStorage" ? bll.SaveCustomData(r.command, r.version, r.request_serial_no) : bll.QueryCustomData(r.command, r.version, r.request_serial_no);
            });
            Assert.Equal(0, Storage("saveStorage", new { appId = "app-1", key = "k1", content }).Value<int>("result_status"));
            JObject found = Storage("queryStorage", new { appId = "app-1", key = "k1" });
            Assert.Equal((0, content), (found.Value<int>("result_status"), found["parameter_object"].Value<string>("content")));
        }

        [Fact]
        public void GetSystemFolder_AnswersTheFolderPath()
        {
            string Folder(string name) => Send("getSystemFolder", new { systemFolderName = name }, (r, p) =>
                new GetSystemFolder(p.FromJson<GetFolderPathRequestParameter>().systemFolderName).GetBotResponseModel(r.command, r.version, r.request_serial_no))["parameter_object"].Value<string>("resultFolderPath");
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), Folder("桌面"));
            Assert.Equal(Path.GetTempPath(), Folder("临时"));
            // GetTempPath already ends with a separator; the Downloads path is built by hand with
            // a trailing backslash to match.
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\Downloads\", Folder("下载"));
        }

        // The command finds processes by "<name>.exe": a copy of the program gets a name of its own.
        static JObject RunOrOpen(string program, object parameters, out string name, string extension = ".exe")
        {
            // The "N" format gives 32 hex digits and no dashes. This unique name lets
            // GetProcessesByName find only this copy.
            name = "robot-" + Guid.NewGuid().ToString("N");
            JObject p = JObject.FromObject(parameters);
            p["windowFormat"] = p["isAdmin"] = 0;
            // The assignment both sets pathOrCommand and yields the path the program is copied to.
            File.Copy(program, (string)(p["pathOrCommand"] = Path.Combine(TestEnv.TempDir(), name + extension)));
            return Send("runOrOpen", p, (r, _) => new RunOrOpen0227(r).Execute());
        }

        // A C program built from its main's body.
        static string Program(string main)
        {
            string file = Path.Combine(TestEnv.TempDir(), "program");
            // With "-x c" and "-", gcc reads C source from stdin, so no source file is needed. The
            // output has no extension.
            using (Process gcc = Process.Start(new ProcessStartInfo("gcc", "-x c -o " + file + " -") { UseShellExecute = false, RedirectStandardInput = true }))
            {
                gcc.StandardInput.Write("#include <unistd.h>\nint main(void) { " + main + " }\n");
                gcc.StandardInput.Close();
                // Waiting ensures the built file exists before the caller copies it.
                gcc.WaitForExit();
            }
            return file;
        }

        // The reply, or null when the command hasn't answered within 20 s (its program is then ended).
        static JObject RunOrOpenWithin(string program, object parameters, string extension = ".exe")
        {
            string name = null;
            var call = System.Threading.Tasks.Task.Run(() => RunOrOpen(program, parameters, out name, extension));
            if (call.Wait(20000)) return call.Result;
            foreach (Process p in Process.GetProcessesByName(name)) p.Kill();
            return null;
        }

        [Fact]
        public void RunOrOpen_StartsTheProgram_ReturnsItsProcessId()
        {
            // A program that only waits, whatever becomes of its input and output.
            string sleeper = Program("for (;;) pause();");
            JObject reply = RunOrOpen(sleeper, new { afterRun = 0 }, out string name);
            // Single holds because the name is unique to this call.
            var started = Process.GetProcessesByName(name).Single();
            started.Kill();
            Assert.Equal((0, started.Id), (reply.Value<int>("result_status"), reply["parameter_object"]["processInfo"].Value<int>("pid")));
        }

        [Fact]
        public void RunOrOpen_ProgramNotFoundWithinTheWait_AnswersStatus1()
        {
            // Element commands reach UI Automation (Windows only) first; this not-found branch doesn't.
            JObject reply = RunOrOpen("/bin/true", new { afterRun = 1, waitingTimeoutFlag = 1, waitingTimeout = 1 }, out _);
            Assert.Equal((1, "超时"), (reply.Value<int>("result_status"), reply.Value<string>("result_status_reason")));
        }

        [Fact]
        public void RunOrOpen_WaitingWithoutLimit_EndsForAPathWithoutExe_AndForAProgramThatHasExited()
        {
            // The extension is empty, so the copied path has no ".exe".
            JObject found = RunOrOpenWithin(Program("for (;;) pause();"), new { afterRun = 1, waitingTimeoutFlag = 0 }, "");
            Assert.Equal(0, found?.Value<int>("result_status"));
            // The sleeper never exits by itself.
            Process.GetProcessById(found["parameter_object"]["processInfo"].Value<int>("pid")).Kill();
            JObject ended = RunOrOpenWithin("/bin/true", new { afterRun = 1, waitingTimeoutFlag = 0 });
            Assert.Equal(1, ended?.Value<int>("result_status"));
        }

        [Fact]
        public void RunOrOpen_WaitingForTheExit_EndsWhenAProgramWritingMuchOutputEnds()
        {
            // 200000 bytes is more than a Linux pipe buffer (64 KiB by default). If the output
            // were captured and never read, write would block and the program would never end. The
            // exit code is 0 unless write fails.
            JObject reply = RunOrOpenWithin(Program("static char text[200000]; return write(1, text, sizeof text) < 0;"), new { afterRun = 2 });
            Assert.Equal(0, reply?.Value<int>("result_status"));
        }

        [Fact]
        public void DeductionAndAppOrderInfo_AnswerFromTheServer()
        {
            const string App = "app-greeting-001";
            // A fresh server gives an account with no balance, which the first two assertions rely
            // on.
            ServiceStub server = new ServiceStub();
            server.Start(0);
            string token = TestEnv.Login(server).data.token;
            // Status 0 always; "result" holds the server's answer, or "" when it refuses.
            string Result(string command, string appId) => Send(command, new { appId }, (r, p) =>
            {
                string id = JObject.Parse(r.parameter_object.ToString()).Value<string>("appId");
                return command == "getAppOrderInfo" ? new ApplicationBLL(server.BaseUrl).GetApplicationOrderReleaseInfo(r.command, r.version, r.request_serial_no, id, token)
                    : new FeeBLL(server.BaseUrl).DeductionFee(r.command, r.version, r.request_serial_no, id, token);
            })["parameter_object"].Value<string>("result");

            JObject info = JObject.Parse(Result("getAppOrderInfo", App));
            Assert.Equal(("问候示例", 0m), (info.Value<string>("appName"), info.Value<decimal>("balance"))); // unpaid
            // Without a balance, the deduction is refused and the result is "".
            Assert.Equal("", Result("deductionFeeOfPerUse", App));
            TestEnv.TopUp(server);
            Assert.Equal(4m, JObject.Parse(Result("deductionFeeOfPerUse", App)).Value<decimal>("balance"));
        }

        // Sends a dialog command on this thread; a timer answers the dialog when open.
        static (string, string) Answering(Action<Form> answer, Func<JObject> send)
        {
            // A WinForms timer ticks only while this thread pumps messages, which happens while
            // the dialog shown by send() is open.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // Every dialog command in these tests passes the title "对话框".
                    var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "对话框");
                    if (form == null) return;
                    // Stopping first keeps a later tick from answering the dialog a second time.
                    timer.Stop();
                    answer(form);
                    form.Close(); // if the answer didn't
                };
                timer.Start();
                // The first property inside parameter_object holds the dialog result.
                var result = send()["parameter_object"].First.First;
                return (result.Value<string>("pressed_button"), result.Value<string>("value"));
            }
        }

        [Fact]
        public void InputAndChooseDialogs_ReturnAnswerAndButton()
        {
            (string, string) Input(Action<Form> answer) => Answering(answer, () =>
                Send("openInputDialog", new { dialogType = 0, title = "对话框", instruction = "名字", defaultValue = "无" }, (r, p) =>
                {
                    var q = p.FromJson<InputDialogRequestParameter>();
                    return new OpenInputDialog(q.dialogType, q.title, q.instruction, q.defaultValue).GetBotResponseModel(r.command, r.version, r.request_serial_no);
                }));
            (string, string) Choose(int dialogType, int chooseType, Action<Form> answer) => Answering(answer, () =>
                Send("openChooseDialog", new { dialogType, title = "对话框", chooseType, chooseList = "甲;乙;丙", defaultChooseFirst = 1, instruction = "选" }, (r, p) =>
                {
                    var q = p.FromJson<ChooseDialogRequestParameter>();
                    return new OpenChooseDialog(q.dialogType, q.title, q.chooseType, q.chooseList, q.defaultChooseFirst, q.instruction).GetBotResponseModel(r.command, r.version, r.request_serial_no);
                }));

            Assert.Equal(("确定", "张三"), Input(f => { f.Controls.OfType<TextBox>().Single().Text = "张三"; f.AcceptButton.PerformClick(); }));
            // Cancel leaves the value empty, not the default.
            Assert.Equal(("取消", ""), Input(f => f.CancelButton.PerformClick()));
            Assert.Equal(("确定", "乙"), Choose(0, 0, f => { f.Controls.OfType<ComboBox>().Single().SelectedItem = "乙"; f.AcceptButton.PerformClick(); }));
            // Several items: the first is ticked at the start, the third here.
            Assert.Equal(("确定", "甲;丙"), Choose(1, 1, f => { f.Controls.OfType<DataGridView>().Single().Rows[2].Cells[0].Value = true; f.AcceptButton.PerformClick(); }));
        }

        [Fact]
        public void SelectFileDialog_WithMultiSelect_ReturnsEveryPickedFile()
        {
            string dir = TestEnv.TempDir(), a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            File.WriteAllText(a, "a");
            File.WriteAllText(b, "b");
            // Mono's file dialog takes several quoted names typed into its file name box.
            var picked = Answering(f =>
            {
                // This is a depth-first search for the first editable (DropDown) ComboBox, which
                // is the file name box.
                ComboBox Names(Control c) => c.Controls.Cast<Control>().Select(Names).FirstOrDefault(n => n != null)
                    ?? (c is ComboBox box && box.DropDownStyle == ComboBoxStyle.DropDown ? box : null);
                Names(f).Text = "\"a.txt\" \"b.txt\"";
                f.AcceptButton.PerformClick();
            }, () => Send("openSelectFileDialog", new { title = "对话框", fileType = 0, multiSelect = 1, checkFileExist = 1, defaultPath = dir }, (r, p) =>
            {
                var q = p.FromJson<SelectFileDialogRequestParameter>();
                // The dialog action runs directly on this thread, where the timer can reach its
                // form.
                return new OpenSelectFileDialog(q.title, q.fileType, q.multiSelect, q.checkFileExist, q.defaultPath, action => action()).GetBotResponseModel(r.command, r.version, r.request_serial_no);
            }));
            // The picked paths come back joined by ';' in the order typed.
            Assert.Equal(("确定", a + ";" + b), picked);
        }
    }
}
