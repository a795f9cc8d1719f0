using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ValraNia.BLL.Application;
using ValraNia.BLL.Global;
using ValraNia.BLL.OperateHelper;
using ValraNia.BLL.Python;
using ValraNia.BLL.Variables;
using ValraNia.DAL;
using ValraNia.Models;
using ValraNia.StubServer;
using ValraNia.Utils.Extensions;
using Xunit;

namespace ValraNia.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters because Generate replaces
    /// the shared GlobalVariables.applicationBLL.
    /// </summary>
    [Collection("Global")]
    public class BLLTests
    {
        // As the queue runner does: the app folders, then the flow and package scripts; answers the generator's message.
        static string Generate(ApplicationModel app, PathHelper pathHelper)
        {
            // The shared BLL is replaced so that it uses this test's PathHelper and not one left
            // by an earlier test.
            GlobalVariables.applicationBLL = new ApplicationBLL(pathHelper);
            GlobalVariables.applicationBLL.CreateApplicationDirectory(app.appId);
            string msg = string.Empty;
            GeneratePythonFileBLL generator = new GeneratePythonFileBLL("http://127.0.0.1:1", null, pathHelper);
            // Both calls write into the same msg, and the tests treat an empty msg as success.
            generator.GenerateFlowFile(app, ref msg);
            generator.GeneratePackageFile(app, ref msg);
            return msg;
        }

        [Fact]
        public void GeneratePython_WritesFlowFilesStepLineMapAndPackage()
        {
            // As the queue runner does: the package JSON, the app folders, then the generator.
            ApplicationModel app = File.ReadAllText(Path.Combine(TestEnv.BaseDir, "TestData", "flow_app.json")).FromJson<ApplicationModel>();
            // A fresh Guid user folder keeps each run apart, and the finally block removes it.
            PathHelper pathHelper = new PathHelper("test-" + Guid.NewGuid().ToString("N"), "magicbox");
            try
            {
                // An empty message means neither the flow nor the package step reported anything.
                Assert.Equal(string.Empty, Generate(app, pathHelper));

                string[] lines = File.ReadAllLines(pathHelper.GetPythonFilePath(app.appId, "main"));
                Assert.Equal("import ibot_interpreter as ibot", lines[0]);
                Assert.Contains("    greeting = 'hi'", lines);
                Assert.Contains("        args['greeting'] = greeting", lines);
                Assert.Equal("    return args", lines.Last());

                // Step 4 has no template: no code and no line; every other step maps to its call line.
                var pdb = File.ReadAllText(pathHelper.GetPdbPath(app.appId, "main")).FromJson<Dictionary<string, int>>();
                // Only the steps that produced code appear in the map.
                Assert.Equal(new[] { "1", "2", "3", "5" }, pdb.Keys.OrderBy(k => k).ToArray());
                Assert.DoesNotContain(lines, l => l.Contains("(\"main\", 4,"));
                foreach (var step in pdb)
                {
                    // Map values are 1-based line numbers, so a value of 12 refers to lines[11].
                    Assert.Contains("_block=(\"main\", " + step.Key + ", ", lines[step.Value - 1]);
                }
                // Double quotes in the text reach the script escaped with a backslash.
                Assert.Equal("    ibot.call(\"printLog\", text=\"say \\\"hi\\\"\", _block=(\"main\", 1, \"log\"))", lines[pdb["1"] - 1]);
                // Step 2 keeps its mapped line, even though that line is written behind "# ".
                Assert.Equal("#     ibot.call(\"wait\", seconds=1, _block=(\"main\", 2, \"wait\"))", lines[pdb["2"] - 1]);
                // Retry handling: the step sits two levels in, inside for/try.
                Assert.Equal("    for _retry in range(int(\"3\") + 1):", lines[pdb["3"] - 3]);
                Assert.Equal("        try:", lines[pdb["3"] - 2]);
                Assert.StartsWith("            ibot.call(\"wait\", seconds=2,", lines[pdb["3"] - 1]);
                Assert.Contains(lines, l => l.Contains("retryTime=\"3\", retrySecond=\"1\""));

                Assert.Contains("ibot.call(\"wait\", seconds=1, _block=(\"sub1\", 1, \"wait\"))", File.ReadAllText(pathHelper.GetPythonFilePath(app.appId, "sub1")));
                string package = File.ReadAllText(Path.Combine(pathHelper.GetIBotRoBotPath(app.appId), "package.py"));
                // Lines are joined with CRLF and there is no trailing line break. g1 is quoted,
                // while g2 is written bare as 5.
                Assert.Equal("variables = {}\r\nvariables[\"g1\"] = \"x\"\r\nvariables[\"g2\"] = 5", package);

                // A null flow writes nothing.
                string none = pathHelper.GetPythonFilePath(app.appId, "none");
                // A null flow makes CreatePythonFile answer false and create no file.
                Assert.False(new PythonProcessFile(app.appId, null).CreatePythonFile(none));
                Assert.False(File.Exists(none));
            }
            finally
            {
                // The recursive delete removes every app folder the test created under this user.
                Directory.Delete(pathHelper.GetUserIdPath(), true);
            }
        }

        [Fact]
        public void GeneratePython_TextWithQuotesBackslashesAndLineBreaks_AndAnEmptyNumber_RunAsWritten()
        {
            ApplicationModel app = File.ReadAllText(Path.Combine(TestEnv.BaseDir, "TestData", "flow_app.json")).FromJson<ApplicationModel>();
            // As C#, this is: it's "C:\dir\" then a line feed then next. It has a single quote,
            // double quotes, a backslash right before a quote, and a line break.
            string text = "it's \"C:\\dir\\\"\nnext";
            app.flow.main.flowVariables[0].value = text;
            app.flow.package.variables[0].value = text;
            // An empty value for g2 must come back as None, which is null in the JSON.
            app.flow.package.variables[1].value = "";
            PathHelper pathHelper = new PathHelper("test-" + Guid.NewGuid().ToString("N"), "magicbox");
            try
            {
                Generate(app, pathHelper);

                // The interpreter stand-in's python imports both scripts and hands back the values.
                ProcessStartInfo start = new ProcessStartInfo(Path.Combine(TestEnv.BaseDir, "python", "python.exe"),
                    "-c \"import json; from ibot_robot import package, main; print(json.dumps([package.variables['g1'], main.main({})['greeting'], package.variables['g2']]))\"")
                { WorkingDirectory = pathHelper.GetAppPath(app.appId).Replace('\\', Path.DirectorySeparatorChar), UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (Process python = Process.Start(start))
                {
                    // Standard output is read to the end before waiting, so the child cannot block
                    // on a full output pipe.
                    string output = python.StandardOutput.ReadToEnd();
                    python.WaitForExit();
                    // The script's error output becomes the failure message.
                    Assert.True(python.ExitCode == 0, python.StandardError.ReadToEnd());
                    // Only the last output line is parsed, so anything the scripts print before it
                    // is ignored.
                    Assert.Equal(new[] { text, text, null }, output.Trim().Split('\n').Last().FromJson<string[]>());
                }
            }
            finally
            {
                Directory.Delete(pathHelper.GetUserIdPath(), true);
            }
        }

        [Fact]
        public void UpdateGlobalVariable_Succeeds_WhenTwoOtherVariablesShareAName()
        {
            // Creating a variable does not check its name, so a package can hold two of one name.
            PathHelper pathHelper = new PathHelper("test-" + Guid.NewGuid().ToString("N"), "magicbox");
            try
            {
                new ApplicationBLL(pathHelper).CreateApplicationDirectory("app1");
                // The package starts with an empty variable list, so the three creates fill
                // positions 0 to 2.
                File.WriteAllText(pathHelper.GetPackageJsonPath("app1"), "{\"appId\":\"app1\",\"flow\":{\"package\":{\"variables\":[]}}}");
                VariablesBLL variables = new VariablesBLL(pathHelper);
                ApplicationModel app = null;
                foreach (string name in new[] { "a", "a", "b" })
                {
                    variables.CreateGlobalVariable("app1", "{\"name\":\"" + name + "\",\"value\":\"1\",\"kind\":\"number\"}", ref app);
                    // The returned app is saved after each create, so the file holds both "a"
                    // entries before the update.
                    File.WriteAllText(pathHelper.GetPackageJsonPath("app1"), app.ToJson());
                }

                bool isSucceed = false;
                // This renames "b" to "c". The duplicate "a" entries must not make the update
                // fail.
                variables.UpdateGlobalVariable("app1", "b", "{\"name\":\"c\",\"value\":\"2\",\"kind\":\"number\"}", ref app, ref isSucceed);
                Assert.True(isSucceed);
                // Order is kept: the updated variable stays in its place rather than moving to the
                // end.
                Assert.Equal(new[] { "a", "a", "c" }, app.flow.package.variables.Select(v => v.name).ToArray());
            }
            finally
            {
                Directory.Delete(pathHelper.GetUserIdPath(), true);
            }
        }

        [Fact]
        public void ImportResourceFile_SameNameAgain_ReplacesTheLocalCopy()
        {
            ServiceStub server = new ServiceStub();
            server.Start(0);
            PathHelper pathHelper = new PathHelper("test-" + Guid.NewGuid().ToString("N"), "magicbox");
            try
            {
                ApplicationBLL bll = new ApplicationBLL(pathHelper, TestEnv.Login(server), server.BaseUrl);
                bll.CreateApplicationDirectory("app1");
                File.WriteAllText(pathHelper.GetPackageJsonPath("app1"), "{\"appId\":\"app1\",\"resources\":[]}");
                string file = Path.Combine(TestEnv.TempDir(), "data.txt");
                // The same file name is imported twice with different content.
                foreach (string text in new[] { "old", "new" })
                {
                    File.WriteAllText(file, text);
                    ResponseModel ret = null;
                    // Both imports, the repeat included, must answer 0 and leave ret null.
                    Assert.Equal(0, bll.ImportResourceFile("app1", file, ref ret));
                    Assert.Null(ret);
                }
                // The local copy holds the second content.
                Assert.Equal("new", File.ReadAllText(Path.Combine(pathHelper.GetAppResourcesPath("app1"), "data.txt")));
                // Still one resource entry, named "appId/fileName", not two.
                Assert.Equal("app1/data.txt", Assert.Single(File.ReadAllText(pathHelper.GetPackageJsonPath("app1")).FromJson<ApplicationModel>().resources).fileName);
            }
            finally
            {
                server.Stop();
                Directory.Delete(pathHelper.GetUserIdPath(), true);
            }
        }

        [Fact]
        public void CustomData_SavesUpdatesAndQueries_WithTheKeyStoredAsMd5()
        {
            string db = Path.Combine(TestEnv.TempDir(), "user.db3");
            CustomDataModel data = new CustomDataModel { appId = "app1", key = "greeting", content = "hello" };
            // The first save inserts, and the second save for the same appId and key must update.
            Assert.Equal(0, new CustomDataBLL(data, db).SaveCustomData("saveStorage", "1", "r1").result_status);
            data.content = "it's new";
            IBotResponseModel saved = new CustomDataBLL(data, db).SaveCustomData("saveStorage", "1", "r2");
            Assert.Equal(0, saved.result_status);
            Assert.Equal("r2", saved.request_serial_no);

            var rows = SQLiteDBHelper.QueryDB(db, "SELECT key, content FROM app_storage_data");
            // One row after two saves shows that the second save updated rather than added.
            Assert.Single(rows.Rows);
            // The stored key is a fixed hash string rather than "greeting", so lookups must hash
            // the key the same way.
            Assert.Equal("699e0311097c48b46019dcfc07c772a1", rows.Rows[0]["key"].ToString());

            IBotResponseModel found = new CustomDataBLL(new CustomDataModel { appId = "app1", key = "greeting" }, db).QueryCustomData("queryStorage", "1", "r3");
            Assert.Equal(0, found.result_status);
            Assert.Equal("it's new", ((Dictionary<string, string>)found.parameter_object)["content"]);

            // The same key under another appId misses, which answers result_status 1 with empty
            // content.
            IBotResponseModel missing = new CustomDataBLL(new CustomDataModel { appId = "app2", key = "greeting" }, db).QueryCustomData("queryStorage", "1", "r4");
            Assert.Equal(1, missing.result_status);
            Assert.Equal("", ((Dictionary<string, string>)missing.parameter_object)["content"]);
        }

        [Fact]
        public void FileListen_RaisesRunInfoOnlyForMatchingRuleAndType()
        {
            string dir = TestEnv.TempDir();
            List<TaskRunInfo> created = new List<TaskRunInfo>(), deleted = new List<TaskRunInfo>();
            // notes.txt matches neither rule, so each list should end with only the a.xlsx event.
            FileListenHelper onCreate = new FileListenHelper(new TaskFileModel { filePath = dir, isContainChildPath = "0", type = "0", rule = ".xlsx;report" }, "app1", "App", "task", 7, "{}");
            FileListenHelper onDelete = new FileListenHelper(new TaskFileModel { filePath = dir, isContainChildPath = "0", type = "1", rule = ".xlsx" }, "app1", "App", "task", 8, "{}");
            // Events arrive on watcher threads, hence the locks on both lists.
            onCreate.fileListenEvent += info => { lock (created) created.Add(info); };
            onDelete.fileListenEvent += info => { lock (deleted) deleted.Add(info); };
            onCreate.FileListen();
            onDelete.FileListen();

            // notes.txt is written first so that a wrong match would be seen before a.xlsx.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "x");
            File.WriteAllText(Path.Combine(dir, "a.xlsx"), "x");
            Assert.True(SpinWait.SpinUntil(() => { lock (created) return created.Count > 0; }, 10000));
            File.Delete(Path.Combine(dir, "notes.txt"));
            File.Delete(Path.Combine(dir, "a.xlsx"));
            Assert.True(SpinWait.SpinUntil(() => { lock (deleted) return deleted.Count > 0; }, 10000));
            // This leaves time for late or repeated events to arrive before the counts are
            // checked.
            Thread.Sleep(1000);
            onCreate.CancelListen();
            onDelete.CancelListen();

            TaskRunInfo run = Assert.Single(created);
            Assert.Equal("app1", run.AppId);
            Assert.Equal("App", run.AppName);
            Assert.Equal("task", run.TaskName);
            Assert.Equal("{}", run.inputs);
            // RunId begins with the number given to the helper, followed by "_".
            Assert.StartsWith("7_", run.RunId);
            Assert.StartsWith("8_", Assert.Single(deleted).RunId);
        }
    }
}
