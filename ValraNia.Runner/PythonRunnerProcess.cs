/*
 * Runs application flows in a Python interpreter subprocess started with "-m ibot_interpreter", in
 * either debug runs (runType "0"), which are driven by pdb commands, or normal runs ("1"). The
 * constructor starts two named-pipe servers and the interpreter ahead of time. InitPythonProcess
 * then looks up the app, writes a Base64 JSON parameter block to the interpreter's standard input
 * and shows a runner form. Each standard-output line goes to PyProcess_OutputDataReceived, which
 * either handles pdb prompts (breakpoints, interrupts, variable queries) or parses a JSON message
 * and passes it to a Word* handler that updates the form, run logs, fees and UI events. When a run
 * ends or is stopped, InitRunnerCondition disposes the process and form and starts new pipe
 * servers and a new interpreter for the next run, with isProcessStoping marking that this teardown
 * has already happened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using ValraNia.BLL.DataRecord;
using ValraNia.BLL.Global;
using ValraNia.BLL.OperateHelper;
using ValraNia.Controller;
using ValraNia.Models;
using ValraNia.Runner.Delegate;
using ValraNia.Runner.Model;
using ValraNia.Runner.NamedPipe;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;
using ValraNia.Utils.Utils;

namespace ValraNia.Runner
{
    /// <summary>
    /// One instance serves many runs: each run calls InitPythonProcess on the interpreter that is
    /// already running, and the end of each run replaces that interpreter with a new one.
    /// </summary>
    public class PythonRunnerProcess
    {
        /// <summary>
        /// The lock is static, so every instance uses the same lock when it reads or writes its own
        /// isProcessStoping flag.
        /// </summary>
        private static readonly object lockObj = new object();

        public event PrintLogDelegate PrintLogEvent;
        public event StopProcessDelegate StopProcessEvent;
        public event ProgramInterruptDelegate ProgramInterruptEvent;
        public event QueryVariableValueDelegate QueryVariableValueEvent;
        public event UpdateBalanceAfterRunDelegate UpdateBalanceEvent;
        public event NoticeAfterSucceedDelegate NoticeEvent;
        /// <summary>
        /// The static event's current handler list is passed to each RobotPipeServer when
        /// StartUpPipeServer creates it. Because delegates are immutable, handlers added later
        /// reach only the servers created after that point.
        /// </summary>
        public static event ChooseFolderDelegate chooseFolderEvent;
        public event ChooseFileDelegate chooseFileEvent;
        /// <summary>
        /// Holds the id of the interpreter started most recently. It stays 0 until a start
        /// succeeds.
        /// </summary>
        public int PyProcessId => pyProcessId;
        private Form mainFrm = null;
        private RobotPipeServer robotPipeServer = null;
        private UiaPipeServer uiaPipeServer = null;
        private NewRunnerFrm runnerFrm = null;
        /// <summary>
        /// SetBreakPoint fills these counts through out parameters (the first in manual mode "0",
        /// the second in auto mode "1"). The output handler compares them with the number of
        /// "Breakpoint" lines it has seen to decide when to send "c" and continue.
        /// </summary>
        private int initBreakPointCount = 0;
        private int initAutoBreakPointCount = 0;
        /// <summary>
        /// Either "0" for a debug run or "1" for a normal run. With any other value, most branches
        /// in this class do nothing.
        /// </summary>
        private string runType = string.Empty;
        private string token = string.Empty;
        private string userId = string.Empty;
        private string appId = string.Empty;
        private string flowId = string.Empty;
        private string serviceUrl = string.Empty;
        /// <summary>
        /// Compared against "rpa" and "magicbox". Fees, statistics uploads, page reloads and the
        /// global run flag apply only to "magicbox".
        /// </summary>
        private string clientType = string.Empty;
        private string debugType = string.Empty;
        private ApplicationModel currentAppModel = null;
        private PathHelper pathHelper = null;
        private ProcessStartInfo startInfo = null;
        private Process pyProcess = null;
        private LogAddForm logRun = null;
        private TaskRunInfo currentTaskInfo = null;
        private DataTable logTable = null;
        /// <summary>
        /// Holds every non-empty stdout line of the current run, JSON messages included. The pdb
        /// handling reads it backwards from the newest prompt. InitPythonProcess clears it at the
        /// start of each run.
        /// </summary>
        public List<string> OutStringList = new List<string>();
        /// <summary>
        /// Maps variable names to their printed values. QueryVariablesValue rebuilds it, and the
        /// output handler fills the values in key order as each end marker arrives.
        /// </summary>
        private Dictionary<string, string> dicVariables = new Dictionary<string, string>();
        private LogController logController = null;   //日志服务
        private string robotPipeName = string.Empty;    //管道名称
        private string uiaPipeName = string.Empty;    //管道名称
        public DebugModel debugModel = null;
        /// <summary>
        /// Set when a run's teardown has begun. InitRunnerCondition and RunnerFrm_StopEvent check
        /// it so that a run is never restarted or killed twice, and InitPythonProcess clears it for
        /// the next run.
        /// </summary>
        private bool isProcessStoping = false;
        private FeeController feeController = null;
        private ChromiumWebBrowser webView = null;
        /// <summary>
        /// Set by an orderError in a normal run and cleared at processStart. While it is set, a
        /// successful end skips EndPay and the success upload.
        /// </summary>
        private bool isError = false;
        private int pyProcessId = 0;
        /// <summary>
        /// The order of calls matters: StartUpPipeServer creates the pipe names that
        /// GenerateParamModel later sends to Python. The interpreter is started at once, but
        /// nothing is written to its input until InitPythonProcess runs.
        /// </summary>
        public PythonRunnerProcess(PathHelper _pathHelper, string _clientType, ChromiumWebBrowser _webView)
        {
            pathHelper = _pathHelper;
            clientType = _clientType;
            webView = _webView;
            InitDataTable();
            InitProcessStartInfo();
            StartUpPipeServer();
            StartProcess();
        }

        /// <summary>
        /// 初始化CMD进程信息
        /// </summary>
        private void InitProcessStartInfo()
        {
            // The interpreter is the python.exe found in the "python" folder under the debug path.
            string exeFilePath = Path.Combine(pathHelper.GetDebugPath(), "python\\python.exe");
            startInfo = new ProcessStartInfo();
            startInfo.FileName = exeFilePath;
            startInfo.Arguments = "-m ibot_interpreter";
            // UseShellExecute must be false for the standard streams to be redirected. The
            // redirected streams are what the Begin*ReadLine calls and the StandardInput writes
            // use.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            // Only standard output is decoded as UTF-8, which keeps JSON messages with non-ASCII
            // text intact. The error stream uses the default encoding.
            startInfo.StandardOutputEncoding = Encoding.UTF8;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
        }

        /// <summary>
        /// 启动进程
        /// </summary>
        private void StartProcess()
        {
            // If Start returns null, pyProcessId keeps its previous value.
            pyProcess = Process.Start(startInfo);
            if (pyProcess != null)
            {
                pyProcessId = pyProcess.Id;
            }
        }

        /// <summary>
        /// 初始化Python进程
        /// </summary>
        public void InitPythonProcess(string _runType, string _appId, string _flowId, string _serviceUrl, string _token, string _userId, string _debugType, TaskRunInfo _currentTaskInfo, Form _mainFrm)
        {
            runType = _runType;
            appId = _appId;
            flowId = _flowId;
            serviceUrl = _serviceUrl;
            token = _token;
            userId = _userId;
            // debugType is only updated for debug runs. A normal run keeps whatever value a
            // previous debug run left.
            if (_runType == "0")
            {
                debugType = _debugType;
                // A debug run takes the app's inputs, not those of an earlier task run.
                currentTaskInfo = null;
            }
            else if (_runType == "1")
            {
                // For a normal run, the task supplies the inputs and the run_type, and RecordLog
                // reads its name fields.
                currentTaskInfo = _currentTaskInfo;
            }
            mainFrm = _mainFrm;
            // If the id is not in the cache, the method returns before anything is written. The
            // interpreter and pipe servers stay idle and no form is shown.
            currentAppModel = GetApplicationFromCacheByAppId(appId);
            if (currentAppModel == null)
            {
                return;
            }
            // Both controllers are created again for each run, so they always use the service URL
            // given for that run.
            logController = new LogController(serviceUrl);
            feeController = new FeeController(serviceUrl);
            // Clearing the list makes the pdb look-backs and the "Breakpoint" count see only this
            // run's output.
            OutStringList.Clear();
            // The form must exist before output handlers are attached in WriteParamToCmdProcess,
            // because the first messages already update runnerFrm.
            InitRunnerFrm();
            WriteParamToCmdProcess();
            // The flag is cleared under the shared lock, so the teardown at the end of this run
            // can happen once more.
            lock (lockObj)
            {
                isProcessStoping = false;
            }
            // In a normal run this call blocks until the modal runner dialog is closed, because it
            // uses Invoke with ShowDialog.
            BeginShowRunnerForm(runnerFrm);
        }

        /// <summary>
        /// 将参数写入命令行
        /// </summary>
        private void WriteParamToCmdProcess()
        {
            // The parameter block is built here so that it carries the pipe names from the latest
            // StartUpPipeServer call.
            string paramJson = GenerateParamModel(runType, appId, flowId, serviceUrl, token);
            robotPipeServer.Token = token;
            robotPipeServer.ServiceUrl = serviceUrl;
            // EnableRaisingEvents must be true for the Exited handler to fire.
            pyProcess.EnableRaisingEvents = true;
            // The handlers belong to the current Process object. Each run ends with a new Process,
            // so each interpreter gets them once.
            pyProcess.OutputDataReceived += new DataReceivedEventHandler(PyProcess_OutputDataReceived);
            pyProcess.ErrorDataReceived += new DataReceivedEventHandler(PyProcess_ErrorDataReceived);
            pyProcess.Exited += new EventHandler(PyProcess_Exited);
            // BeginOutputReadLine may be called only once per process; a second call throws
            // InvalidOperationException. For that reason this method must run at most once per
            // interpreter.
            pyProcess.BeginOutputReadLine();
            // The error stream is read too, so warnings or tracebacks cannot fill its pipe and
            // block the interpreter.
            pyProcess.BeginErrorReadLine();
            // A debug run creates a DebugModel around standard input and sends the parameters
            // through it, so that later pdb commands share the same writer.
            if (runType == "0")
            {
                InitDebugModel(pyProcess.StandardInput);
                ExecuteCommand(paramJson);
            }
            else if (runType == "1")
            {
                // The Base64 payload contains no line breaks, so WriteLine sends it as one line.
                // Setting AutoFlush to true afterwards also flushes the line that is already
                // buffered.
                pyProcess.StandardInput.WriteLine(paramJson); //带换行
                pyProcess.StandardInput.AutoFlush = true;
            }
            // The logged text is the Base64 form of the parameters, not the JSON itself.
            RPALog.Info("Python入参:" + paramJson);
        }

        /// <summary>
        /// 初始化运行窗体
        /// </summary>
        private void InitRunnerFrm()
        {
            // The old form's stop handler is detached before the form is disposed, so the old form
            // cannot stop the new run.
            if (runnerFrm != null)
            {
                runnerFrm.StopEvent -= RunnerFrm_StopEvent;
                runnerFrm.Dispose();
                runnerFrm = null;
            }
            runnerFrm = new NewRunnerFrm(clientType);
            runnerFrm.StopEvent += RunnerFrm_StopEvent;
        }

        /// <summary>
        /// 初始化调试模型
        /// </summary>
        private void InitDebugModel(StreamWriter streamWriter)
        {
            // The DebugModel wraps the interpreter's standard input. Every pdb command
            // (breakpoints, "c", "pp") is written through it.
            debugModel = new DebugModel(appId, streamWriter, pathHelper);
            debugModel.DebugType = debugType;
        }

        /// <summary>
        /// Python进程输出接收
        /// </summary>
        private void PyProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Empty lines are dropped before they are stored, so the look-back offsets count only
            // non-empty lines.
            if (string.IsNullOrEmpty(e.Data))
            {
                return;
            }

            OutStringList.Add(e.Data);
            // The match must be exact, including the trailing space. The branch is then chosen
            // from the line just before the prompt, OutStringList[Count-2].
            if (e.Data.Equals("(Pdb) "))
            {
                // Without at least one line before the prompt there is nothing to inspect, so the
                // prompt is ignored.
                if ((OutStringList.Count - 2) < 0)
                {
                    return;
                }
                //断点
                if (OutStringList[OutStringList.Count - 2].StartsWith(">"))
                {
                    if (debugModel.DebugType == "0")
                    {
                        SetBreakPoint();
                        if (initBreakPointCount == 0)
                        {
                            debugModel.ExecuteCommand("c");
                        }
                    }
                    else if (debugModel.DebugType == "1")
                    {
                        SetBreakPoint();
                    }
                }
                //程序中断
                else if (OutStringList[OutStringList.Count - 2].StartsWith("->"))
                {
                    ProgramInterrupt();
                }
                //程序中断，获取到指定指，开始写监听变量
                else if (OutStringList[OutStringList.Count - 2].EndsWith("'*#*'"))
                {
                    //获取变量2-(Pdb) pp 'web_ctrl1'
                    dicVariables[dicVariables.Keys.ToList()[debugModel.variableIndex]] = OutStringList[OutStringList.Count - 4];
                    // The value is stored under the key at position variableIndex in the key list.
                    // When the index reaches the dictionary's count, the whole map is published as
                    // JSON with code "0".
                    debugModel.variableIndex++;
                    if (dicVariables.Count == debugModel.variableIndex)
                    {
                        QueryVariableValueEvent.Invoke("0", dicVariables.ToJson());
                    }
                }
                //断点设置完成后继续执行
                else if (OutStringList[OutStringList.Count - 2].Contains("Breakpoint"))
                {
                    var bpList = OutStringList.FindAll(p => p.StartsWith("Breakpoint"));
                    if (debugModel.DebugType == "0")
                    {
                        if (bpList.Count == initBreakPointCount)
                        {
                            ExecuteCommand("c");
                        }
                    }
                    else if (debugModel.DebugType == "1")
                    {
                        if (bpList.Count == initAutoBreakPointCount)
                        {
                            ExecuteCommand("c");
                        }
                    }
                }
            }
            else
            {
                // Any other line is read as a JSON message. Lines that fail to parse or have no
                // cmd are ignored, although they stay in OutStringList.
                LogModel logModel = null;
                try
                {
                    logModel = e.Data.ToStringEx().FromJson<LogModel>();
                }
                catch (Exception)
                {
                    return;
                }
                if (logModel == null || logModel.cmd == null)
                {
                    return;
                }
                switch (logModel.cmd)
                {
                    case "processStart":
                        WordProcessStart();
                        break;
                    case "orderStart":
                        WordOrderStart(logModel);
                        break;
                    case "log":
                        WordLog(logModel);
                        break;
                    case "orderEnd":
                        WordOrderEnd();
                        break;
                    case "processEnd":
                        // On processEnd the end handling runs first, then InitRunnerCondition
                        // replaces the interpreter, then a magicbox page is reloaded.
                        WordProcessEnd("success");
                        InitRunnerCondition();
                        ReloadPage();
                        break;
                    case "orderError":
                        // The raw error line is logged before WordErrorText parses it.
                        RPALog.Error(e.Data.ToString(), null);
                        WordErrorText(logModel);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Python进程错误流接收
        /// </summary>
        private void PyProcess_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Python进程停止
        /// </summary>
        private void PyProcess_Exited(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 群控页面刷新
        /// </summary>
        private void ReloadPage()
        {
            // The reload is requested only for magicbox clients, through the JS bridge of the
            // embedded browser.
            if (clientType == "magicbox")
            {
                webView.ExecuteScriptAsync("JSBridge.callJsApi('reloadPage');");
            }
        }

        /// <summary>
        /// 初始化运行状态
        /// </summary>
        private void InitRunnerCondition()
        {
            // The flag, checked under the shared lock, lets only the first caller per run tear
            // down. The order is: release the process, close the form, then create pipe servers
            // and a new interpreter.
            lock (lockObj)
            {
                if (!isProcessStoping)
                {
                    isProcessStoping = true;
                    // Dispose only releases the Process handle; it does not end the interpreter.
                    pyProcess.Dispose();
                    pyProcess = null;
                    DisposeRunnerForm(runnerFrm);
                    // StartUpPipeServer creates servers only when the fields are null. Both end
                    // paths null them earlier through WordProcessEnd → ApplicationOff →
                    // DisconnectPipeServer.
                    StartUpPipeServer();
                    StartProcess();
                }
            }
        }

        /// <summary>
        /// 释放运行窗体
        /// </summary>
        /// <param name="form"></param>
        private void DisposeRunnerForm(NewRunnerFrm form)
        {
            if (form != null)
            {
                // In a debug run the form is closed and disposed here. In a normal run it is a
                // modal dialog that BeginShowRunnerForm disposes after ShowDialog returns, so only
                // its timer is stopped, from a pool task.
                if (runType == "0")
                {
                    form.TimerOff();
                    form.Close();
                    form.Dispose();
                    form = null;
                }
                else if (runType == "1")
                {
                    Task.Run(new Action(() =>
                    {
                        form.TimerOff();
                    }));
                }
            }
        }

        /// <summary>
        /// 生成参数模型
        /// </summary>
        /// <param name="runType">运行类型</param>
        /// <param name="appId">应用Id</param>
        /// <param name="flowId">流程Id</param>
        /// <param name="serviceUrl">服务Url</param>
        /// <param name="token">权限凭证</param>
        /// <returns></returns>
        private string GenerateParamModel(string runType, string appId, string flowId, string serviceUrl, string token)
        {
            ParamModel paramModel = new ParamModel();
            paramModel.app_id = appId;
            if (currentTaskInfo != null)
            {
                // run_type example: a task named "手动运行应用" gives 0, any other task gives 1, and no
                // task gives 0. A debug run then overrides the value to 2.
                paramModel.run_type = currentTaskInfo.TaskName.Equals("手动运行应用") ? 0 : 1;
            }
            else
            {
                paramModel.run_type = 0;
            }
            if (runType == "0")
            {
                paramModel.run_type = 2;    //调试或录制
            }
            // If clientType is neither value, client_type keeps its default.
            if (clientType == "rpa")
            {
                paramModel.client_type = 0; //企业端
            }
            else if (clientType == "magicbox")
            {
                paramModel.client_type = 1; //群控机
            }
            paramModel.server_url = serviceUrl;
            paramModel.user_token = token;
            paramModel.robot_pip = robotPipeName;
            paramModel.uia_pip = uiaPipeName;
            // The module search paths are added in this order: app folder, venv, extension folder,
            // robot folder.
            var appPath = pathHelper.GetAppPath(appId);
            paramModel.sys_path_list = new List<string>();
            paramModel.sys_path_list.Add(appPath);
            paramModel.sys_path_list.Add(pathHelper.GetVenvPath(appId));
            paramModel.sys_path_list.Add(pathHelper.GetIBotExtensionPath(appId));
            paramModel.sys_path_list.Add(pathHelper.GetIBotRoBotPath(appId));
            var env = new EnvironmentVariables();
            // This flag is what makes log contents arrive Base64-encoded, and WordLog decodes them
            // accordingly.
            env.enableLogBas64Encode = "true";
            env.screenScaleRate = ValraNia.Utils.Utils.ScreenParameters.ScalePercent.ToString();
            env.dataRootPath = pathHelper.GetRootPath();
            paramModel.environment_variables = env;
            // The module to run is the flow's module under the ibot_robot package.
            paramModel.mod = "ibot_robot." + flowId;
            if (runType == "0")
            {
                paramModel.debug = true;
            }
            else
            {
                paramModel.debug = false;
            }
            //用户临时填的输入可以从任务中获取
            if (currentTaskInfo != null)
            {
                paramModel.inputs = currentTaskInfo.inputs;
            }
            else
            {
                paramModel.inputs = currentAppModel.inputs;
            }
            // The JSON is encoded as UTF-8 and then Base64, so it reaches the interpreter as plain
            // ASCII.
            byte[] bytes = Encoding.UTF8.GetBytes(paramModel.ToJson());
            return Convert.ToBase64String(bytes);
        }

        //开始运行应用
        /// <summary>
        /// 收到进程开始的回应
        /// </summary>
        private void WordProcessStart()
        {
            // isError is reset at the start of every run, so an earlier run's error does not block
            // fees for this one.
            isError = false;
            ApplicationOn(runnerFrm);
            RPALog.TaskInfo("processStart");
            // Only magicbox normal runs mark the global run state and open a fee charge. EndPay or
            // ReleaseFeeByError settles that charge later.
            if (clientType == "magicbox" && runType == "1")
            {
                //设置为自动运行
                SetMagicboxRunState(true);
                RPALog.Info("开始调用扣费接口");
                var response = feeController.BeginPay(appId, token);
                RPALog.Info("调用扣费接口完成:" + response.code + "," + response.message + "," + response.data?.ToString());
            }
        }
        /// <summary>
        /// 收到顺序块开始的回应
        /// </summary>
        /// <param name="logModel"></param>
        private void WordOrderStart(LogModel logModel)
        {
            // The loosely typed message is serialized and deserialized again to convert it into
            // the typed message class.
            string messageJson = logModel.message.ToJson();
            OrderStartMessage orderStartMessage = messageJson.FromJson<OrderStartMessage>();
            OrderOn(orderStartMessage, runnerFrm);
        }
        /// <summary>
        /// 收到输出日志的回应
        /// </summary>
        private void WordLog(LogModel logModel)
        {
            string messageJson = logModel.message.ToJson();
            LogMessage logMessage = messageJson.FromJson<LogMessage>();
            // logContent arrives as Base64 because enableLogBas64Encode is set, so it is decoded
            // as UTF-8 here.
            byte[] logContentBytes = Convert.FromBase64String(logMessage.logContent);
            string logContent = Encoding.UTF8.GetString(logContentBytes);
            // In a debug run the line is sent to the page through PrintLogEvent and also added to
            // the table.
            if (runType == "0")
            {
                //应用测试接口
                var messageModel = GenerateLogMessage(logContent);
                var printModel = GenerateLogModel((LogType)(logMessage.logType), logModel.datetime, messageModel);
                PrintLogEvent.Invoke(printModel);
                //添加到界面
                AddRowToDataTable(printModel.type, printModel.time, logContent);
            }
            // In a normal run each line is recorded with status "2". RecordLog skips lines of type
            // 调试.
            if (runType == "1")
            {
                //记录日志-本机运行
                RecordLog("2", logContent, ((LogType)logMessage.logType).ToString());
            }
        }
        /// <summary>
        /// 收到顺序块结束的回应
        /// </summary>
        private void WordOrderEnd()
        {
            OrderOff(runnerFrm);
        }
        /// <summary>
        /// 收到进程结束的回应
        /// </summary>
        private void WordProcessEnd(string endType)
        {
            // Dialogs are closed and the pipes shut down before fees and statistics are handled.
            CloseDialogForms();
            ApplicationOff(runnerFrm);
            // In a debug run, the page is told that the run stopped, with code "0".
            if (runType == "0")
            {
                //应用测试接口
                StopProcessEvent.Invoke("0", "停止运行");
            }
            else if (runType == "1")
            {
                if (clientType == "magicbox")
                {
                    SetMagicboxRunState(false);
                    if (endType == "success")
                    {
                        // Only a success end with no orderError in the run settles the fee through
                        // EndPay and uploads the success record.
                        if (!isError)
                        {
                            //扣费-----------
                            var response = feeController.EndPay(appId, token);
                            if (response.data != null)
                            {
                                try
                                {
                                    // The balance is formatted with two decimals, so 12.5 becomes
                                    // "12.50". If the value is not a number, its raw text is
                                    // passed on instead.
                                    decimal val = Convert.ToDecimal(response.data);
                                    UpdateBalanceEvent.Invoke(val.ToString("#0.00"));
                                }
                                catch
                                {
                                    UpdateBalanceEvent.Invoke(response.data.ToStringEx());
                                }
                            }
                            //传递到数据服务--成功统计
                            new DataRecordBLL(serviceUrl).UpLoadDataV2("ad8caaf753bf4f8b891b9842df6059dd", token, appId, currentAppModel.versionNum, "");
                        }
                    }
                    else if (endType == "fail")
                    {
                        // A failed or stopped magicbox run releases the charge instead of settling
                        // it.
                        var response = feeController.ReleaseFeeByError(token);
                    }
                }
                // Clearing logRun makes the next RecordLog call start a new log record with no id.
                logRun = null;
            }
            RPALog.TaskInfo("processEnd");
        }
        /// <summary>
        /// 收到顺序块或进程错误的回应
        /// </summary>
        private void WordErrorText(LogModel logModel)
        {
            string messageJson = logModel.message.ToJson();
            OrderErrorMessage errMessage = messageJson.FromJson<OrderErrorMessage>();
            if (runType == "0")
            {
                //应用测试接口
                var messageModel = GenerateErrorMessage(errMessage);
                var printModel = GenerateLogModel(LogType.错误, logModel.datetime, messageModel);
                PrintLogEvent.Invoke(printModel);
                //添加到界面
                string flowName = string.Empty;
                // The flow name is the main flow's name when the id matches it, otherwise the name
                // of the matching sub-process. It stays empty when the id is blank or unknown.
                if (!string.IsNullOrWhiteSpace(errMessage.flowId))
                {
                    if (currentAppModel.flow.main.flowId == errMessage.flowId)
                    {
                        flowName = currentAppModel.flow.main.flowName;
                    }
                    else
                    {
                        var flow = currentAppModel.flow.processes.FirstOrDefault(p => p.flowId == errMessage.flowId);
                        if (flow != null)
                        {
                            flowName = flow.flowName;
                        }
                    }
                }
                else
                {
                    flowName = string.Empty;
                }
                // Example: flow "Main", lineNo 5 and error E give "指令出错：【Main】中第【5】条指令" followed
                // by a line break and E.
                string errText = "指令出错：【" + flowName + "】中第【" + errMessage.lineNo + "】条指令\r\n" + errMessage.error;
                AddRowToDataTable(printModel.type, printModel.time, errText);

                ErrorMessage em = new ErrorMessage();
                em.error = errMessage.error;
                em.tracback = errMessage.tracback;
            }
            // In a normal run, isError blocks EndPay at the end. Status "1" puts the error text in
            // failInfo. A magicbox run also releases the charge and uploads the failure record.
            if (runType == "1")
            {
                isError = true;
                //记录日志-本机运行
                RecordLog("1", errMessage.error, LogType.错误.ToString());
                RPALog.TaskInfo("orderError:" + errMessage.error);
                if (clientType == "magicbox")
                {
                    var response = feeController.ReleaseFeeByError(token);
                    //传递到数据服务--失败统计
                    new DataRecordBLL(serviceUrl).UpLoadDataV2("db32d030e25544ceb1488c99d7b4ab39", token, appId, currentAppModel.versionNum, "");
                }
            }
        }

        //生成消息
        /// <summary>
        /// 构建双方通信模型--日志
        /// </summary>
        /// <param name="pythonMessage"></param>
        /// <param name="logContent"></param>
        /// <returns></returns>
        private LogPrintModel GenerateLogModel(LogMessage pythonMessage, string logContent, string dateTime)
        {
            LogPrintModel logModel = new LogPrintModel();
            return logModel;
        }
        /// <summary>
        /// 将内容格式化
        /// </summary>
        /// <param name="logContent"></param>
        /// <returns></returns>
        private LogPrintMessage GenerateLogMessage(string logContent)
        {
            // Wraps plain log text in a message of type "log" for the page.
            LogPrintMessage logPrint = new LogPrintMessage();
            logPrint.type = "log";
            logPrint.msg = logContent;
            return logPrint;
        }
        /// <summary>
        /// 构建双方通信模型--错误
        /// </summary>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        private ErrorPrintMessage GenerateErrorMessage(OrderErrorMessage errMessage)
        {
            // The step number travels as index, together with the flow id, so the page can locate
            // the failing step.
            ErrorPrintMessage errPrint = new ErrorPrintMessage();
            errPrint.type = "error";
            errPrint.index = errMessage.lineNo;
            errPrint.flowId = errMessage.flowId;
            errPrint.msg = errMessage.error;
            return errPrint;
        }
        /// <summary>
        /// 构建双方通信模型--日志
        /// </summary>
        /// <param name="logType"></param>
        /// <param name="dateTime"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private LogPrintModel GenerateLogModel(LogType logType, string dateTime, object content)
        {
            // type is the enum member's name; for example, LogType.错误 gives "错误".
            LogPrintModel logModel = new LogPrintModel();
            logModel.type = logType.ToString();
            logModel.time = dateTime;
            logModel.content = content;
            return logModel;
        }

        //窗体处理
        /// <summary>
        /// 开启窗体
        /// </summary>
        /// <param name="form"></param>
        private void BeginShowRunnerForm(NewRunnerFrm form)
        {
            // If the form has no handle yet, nothing is shown, because both branches marshal calls
            // onto the form's thread.
            if (form.IsHandleCreated)
            {
                // In a debug run the form is shown without blocking, through BeginInvoke.
                if (runType == "0")
                {
                    form.BeginInvoke(new Action(() =>
                    {
                        form.Show();
                    }));
                }
                else if (runType == "1")
                {
                    // In a normal run the main window is hidden, and the runner form is shown
                    // modally on its own thread. Invoke waits for the dialog to close, then
                    // NoticeEvent fires and the form is disposed.
                    mainFrm.Invoke(new MethodInvoker(() =>
                    {
                        mainFrm.Hide();
                    }));
                    form.Invoke(new MethodInvoker(() =>
                    {
                        form.ShowDialog();
                        NoticeEvent?.Invoke();
                        form.Dispose();
                        form = null;
                        // The main window is shown on its own thread, as it is hidden above: from
                        // this thread it was a cross-thread call, which under Mono never returned.
                        mainFrm.Invoke(new MethodInvoker(mainFrm.Show));
                        //恢复窗体为非顶置
                        Win32Helper.SetWindowPos(mainFrm.Handle, -2, 0, 0, 0, 0, 3);
                    }));
                }
            }
        }

        /// <summary>
        /// 进程开启状态
        /// </summary>
        private void ApplicationOn(NewRunnerFrm form)
        {
            // In a debug run the start state is set on the form's thread and the caller waits. In
            // a normal run it is set from a pool task that is not awaited.
            if (runType == "0")
            {
                form.Invoke((Action)(() =>
                {
                    form.TimerOn();
                    form.AppTime = DateTime.Now;
                    form.AppName = currentAppModel.appName;
                }));
            }
            else if (runType == "1")
            {
                Task.Run(new Action(() =>
                {
                    form.TimerOn();
                    form.AppTime = DateTime.Now;
                    form.AppName = currentAppModel.appName;
                }));
            }
        }
        /// <summary>
        /// 顺序块启动状态
        /// </summary>
        /// <param name="message"></param>
        private void OrderOn(OrderStartMessage message, NewRunnerFrm form)
        {
            // The debug branch uses form?. and so skips a null form. FlowName receives the flow
            // id, not a name.
            if (runType == "0")
            {
                form?.Invoke((Action)(() =>
                {
                    form.OrderTime = DateTime.Now;
                    form.OrderLine = message.lineNo;
                    form.OrderName = message.orderName;
                    form.FlowName = message.flowId;
                }));
            }
            else if(runType=="1")
            {
                Task.Run(new Action(() =>
                {
                    form.OrderTime = DateTime.Now;
                    form.OrderLine = message.lineNo;
                    form.OrderName = message.orderName;
                    form.FlowName = message.flowId;
                }));
            }
        }
        /// <summary>
        /// 顺序块停止状态
        /// </summary>
        private void OrderOff(NewRunnerFrm form)
        {
            // OrderTime is reset to DateTime.MinValue when a block ends, using the same threading
            // split as OrderOn.
            if (runType == "0")
            {
                form?.Invoke((Action)(() =>
                {
                    form.OrderTime = DateTime.MinValue;
                }));
            }
            else if(runType=="1")
            {
                Task.Run(new Action(() =>
                {
                    form.OrderTime = DateTime.MinValue;
                }));
            }

        }
        /// <summary>
        /// 进程结束状态
        /// </summary>
        private void ApplicationOff(NewRunnerFrm form)
        {
            if (runType == "0")
            {
                form?.Invoke((Action)(() =>
                {
                    if (runType == "1")
                    {
                        mainFrm.Show();
                    }
                }));
            }
            else if(runType=="1")
            {

            }
            // The pipe servers are disconnected on every end path. InitRunnerCondition depends on
            // the fields being null afterwards.
            DisconnectPipeServer();
        }

        /// <summary>
        /// 停止运行
        /// </summary>
        public void StopRunFromMainForm()
        {
            // A stop from the main form passes type "0", which RecordLog records as status "0" in
            // a normal run.
            this.RunnerFrm_StopEvent("0", "取消运行");
        }

        //事件定义
        /// <summary>
        /// 来自RunnerFrm的停止消息
        /// </summary>
        private void RunnerFrm_StopEvent(string type, string logContent)
        {
            // Every exception is only logged, including the one GetProcessById throws when no
            // process has that id.
            try
            {
                // The stored id is used rather than pyProcess, because pyProcess is replaced when
                // a run ends; if no such process exists the exception is only logged. After a run
                // has ended (isProcessStoping still set) the id is the fresh interpreter's, which
                // is left waiting for the next run.
                var process = Process.GetProcessById(pyProcessId);
                // The flag is read here without the lock. A run whose teardown has already started
                // is not killed again.
                if (!process.HasExited && !isProcessStoping)
                {
                    // The process is killed before the end handling. In a normal run the lines it
                    // wrote before are handled before the stop is recorded: one handled after
                    // WordProcessEnd cleared logRun began a second log of its own.
                    process.Kill();
                    // In a normal run the method waits for the interpreter to exit, then records
                    // the stop message with the given type as its status. A stop from
                    // UiaPipeServer passes "1", so its text becomes failInfo; a stop from the main
                    // form passes "0".
                    if (runType == "1")
                    {
                        pyProcess.WaitForExit();
                        RecordLog(type, logContent, "消息");
                    }
                    // A stop always ends as "fail", which releases a magicbox charge, and then
                    // restarts the interpreter.
                    WordProcessEnd("fail");
                    InitRunnerCondition();
                }
            }
            catch (Exception exp)
            {
                RPALog.Error(exp.ToString(), null);
            }
        }

        /// <summary>
        /// 断开管道连接
        /// </summary>
        private void DisconnectPipeServer()
        {
            // Each server is disconnected, closed, disposed and then nulled. The null checks make
            // repeated calls harmless.
            if (robotPipeServer != null)
            {
                robotPipeServer.PipeDisconnect();
                robotPipeServer.PipeClose();
                robotPipeServer.Dispose();
                robotPipeServer = null;
            }
            if (uiaPipeServer != null)
            {
                uiaPipeServer.PipeDisconnect();
                uiaPipeServer.PipeClose();
                uiaPipeServer.Dispose();
                uiaPipeServer = null;
            }
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        private void RecordLog(string runStatus, string logContent, string logType)
        {
            if (logType == LogType.调试.ToString())
            {
                return;   //因为调试时运行无扣费，这里也就不记录本地运行日志了
            }
            // logRun lasts for the whole run, so the id returned by the first CreateLogV2 call is
            // sent with later calls. Each call replaces logDetailList, so only the newest line is
            // sent.
            if (logRun == null)
            {
                logRun = new LogAddForm();
            }
            logRun.logDetailList = new List<LogDetailAddForm>();
            // This depends on currentTaskInfo, which only normal runs assign. Every caller of
            // RecordLog is inside a runType "1" branch.
            logRun.appName = this.currentTaskInfo.AppName;
            logRun.status = runStatus; //成功 0/失败1
            logRun.taskName = this.currentTaskInfo.TaskName;
            logRun.appId = this.appId;
            logRun.versionNum = this.currentAppModel.versionNum;
            logRun.type = this.currentTaskInfo.TaskName == "手动运行应用" ? "0" : "1";
            // Status "2" marks a plain log line. Status "1" copies the full, untruncated text into
            // failInfo and clears videoName.
            if (runStatus == "0" || runStatus == "2")
            {
                logRun.failInfo = string.Empty;
            }
            else if (runStatus == "1")
            {
                logRun.videoName = string.Empty;
                logRun.failInfo = logContent;
            }
            // Only the detail entry is truncated. A 1500-character error keeps its full text in
            // failInfo, while the detail receives the first 1024 characters.
            if (logContent.Length > 1024)
            {
                logContent = logContent.Substring(0, 1024);
            }
            logRun.logDetailList.Add(new LogDetailAddForm()
            {
                content = logContent,
                startDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                type = logType
            });
            // If the service returns a non-empty response, its logId is kept for later calls. If
            // needRecharge is true, the embedded page is asked to open its recharge view.
            var responseJson = logController.CreateLogV2(logRun.ToJson(), token);
            if (!string.IsNullOrWhiteSpace(responseJson))
            {
                var logId = responseJson.GetFieldValue<string>("logId");
                logRun.id = logId;
                var needRecharge = responseJson.GetFieldValue<bool>("needRecharge");
                if (needRecharge)
                {
                    webView.ExecuteScriptAsync($"JSBridge.callJsApi('JumpToRecharge','去充值');");
                }
            }

        }

        /// <summary>
        /// 初始化数据表
        /// </summary>
        private void InitDataTable()
        {
            // The table has three columns: type, time and content. Rows are added only in debug
            // runs.
            logTable = new DataTable();
            logTable.Columns.Add("类型");
            logTable.Columns.Add("时间");
            logTable.Columns.Add("内容");
        }
        /// <summary>
        /// 向表添加行
        /// </summary>
        /// <param name="type"></param>
        /// <param name="time"></param>
        /// <param name="content"></param>
        private void AddRowToDataTable(string type, string time, string content)
        {
            DataRow dataRow = logTable.NewRow();
            dataRow["类型"] = type;
            dataRow["时间"] = time;
            dataRow["内容"] = content;
            logTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// 从缓存中获取应用信息
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        private ApplicationModel GetApplicationFromCacheByAppId(string appId)
        {
            try
            {
                // A null app list makes FirstOrDefault throw ArgumentNullException. The catch
                // turns that into null, the same result as an id that is not found.
                return GlobalVariables.appModelList.FirstOrDefault(p => p.appId == appId);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 设置断点
        /// </summary>
        public void SetBreakPoint()
        {
            // Manual mode "0" sets the user's breakpoints; auto mode "1" sets breakpoints from
            // appId and flowId. The number set is written to the field that the output handler
            // compares against.
            if (debugModel.DebugType == "0")
            {
                debugModel.BreakPointByManual(out initBreakPointCount);
            }
            else if (debugModel.DebugType == "1")
            {
                debugModel.BreakPointByAuto(appId, flowId, out initAutoBreakPointCount);
            }
        }
        /// <summary>
        /// 程序中断
        /// </summary>
        private void ProgramInterrupt()
        {
            string locationLine = OutStringList[OutStringList.Count - 3];
            string[] pathParts = locationLine.Split('\\');
            string fileName = pathParts[pathParts.Length - 1];
            string currentFlowId = fileName.Split('.')[0];
            int index1 = fileName.IndexOf("(");
            int index2 = fileName.IndexOf(")");
            string lineNoText = fileName.Substring(index1 + 1, index2 - index1 - 1);
            int.TryParse(lineNoText, out int currentLineNo);
            //读取断点信息

            //根据调试类型自动化调试还是手动
            if (debugModel.DebugType == "0")
            {
                // In manual mode the saved breakpoint list for the flow maps pdb line numbers to
                // step numbers. The first entry with a matching line wins, and no match gives step
                // 0.
                string filePath = pathHelper.GetBreakPointPath(appId, currentFlowId);
                List<BreakPointModel> bpList = JsonFileUtil.ReadJsonFile(filePath).FromJson<List<BreakPointModel>>();
                string stepNo = string.Empty;
                foreach (var item in bpList)
                {
                    if (item.lineNo == currentLineNo)
                    {
                        stepNo = item.stepNo;
                        break;
                    }
                }
                int.TryParse(stepNo, out int currentStepNo);

                //情形2：点击继续执行按钮，如果存断点，就要继续运行到下一个断点再中断
                if (debugModel.isContinueRun)
                {
                    ProgramInterruptEvent.Invoke("1", currentStepNo, currentFlowId);
                }
                //情形1：程序断住了，还没得到继续指令
                else
                {
                    ProgramInterruptEvent.Invoke("2", currentStepNo, currentFlowId);
                }
            }
            else if (debugModel.DebugType == "1")
            {
                // In auto mode the flow's step-to-line map is searched backwards, from line to
                // step. The first step with a matching line is reported, always with code "1".
                string filePath = pathHelper.GetPdbPath(appId, currentFlowId);
                Dictionary<string, int> stepLineMap = JsonFileUtil.ReadJsonFile(filePath).FromJson<Dictionary<string, int>>();
                string stepNo = string.Empty;
                foreach (var item in stepLineMap)
                {
                    if (item.Value == currentLineNo)
                    {
                        stepNo = item.Key;
                        break;
                    }
                }
                int.TryParse(stepNo, out int currentStepNo);
                ProgramInterruptEvent.Invoke("1", currentStepNo, currentFlowId);
            }
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="command"></param>
        private void ExecuteCommand(string command)
        {
            // This goes through debugModel, so it can only be used in debug runs, after
            // InitDebugModel.
            debugModel.ExecuteCommand(command);
        }

        /// <summary>
        /// 查询变量值
        /// </summary>
        /// <param name="variableList"></param>
        /// <returns></returns>
        public Dictionary<string, string> QueryVariablesValue(List<string> variableList)
        {
            // The dictionary is returned at once with empty values. The output handler fills it in
            // later and publishes it through QueryVariableValueEvent. A duplicate name makes Add
            // throw after that name's "pp" command has already been sent.
            dicVariables = new Dictionary<string, string>();
            for (int i = 0; i < variableList.Count; i++)
            {
                debugModel.ExecuteCommand("pp " + variableList[i]);
                dicVariables.Add(variableList[i], "");
                debugModel.ExecuteCommand("pp '*#*'");    //仅仅做一个结束变量的标记，以提高程序的准确性
            }
            return dicVariables;
        }

        /// <summary>
        /// 启动管道服务
        /// </summary>
        private void StartUpPipeServer()
        {
            // New names are generated on every call. Each server is created only when its field is
            // null, and the new names reach Python in the next GenerateParamModel call.
            robotPipeName = Guid.NewGuid().ToString();
            if (robotPipeServer == null)
            {
                // The screenshot path uses the appId stored at the moment of creation. For a
                // server created during a restart, that is the appId of the run that just ended.
                robotPipeServer = new RobotPipeServer(robotPipeName, pathHelper.GetScreenShotPath(appId), pathHelper.GetDataBaseFilePath(), clientType, webView, chooseFolderEvent);
            }
            uiaPipeName = Guid.NewGuid().ToString();
            if (uiaPipeServer == null)
            {
                uiaPipeServer = new UiaPipeServer(uiaPipeName);
                // When the UIA pipe server requests a stop, the run is stopped with type "1",
                // which a normal run records as a failure.
                uiaPipeServer.StopEvent += UiaPipeServer_StopEvent;
            }
        }
        private void UiaPipeServer_StopEvent(string content)
        {
            RunnerFrm_StopEvent("1", content);
        }


        /// <summary>
        /// 设置群控机运行状态
        /// </summary>
        /// <param name="state"></param>
        private void SetMagicboxRunState(bool state)
        {
            // This is an application-wide flag, set at a magicbox run's start and cleared at its
            // end.
            GlobalVariables.isMagicboxRun = state;
        }

        /// <summary>
        /// 关闭对话框
        /// </summary>
        private void CloseDialogForms()
        {
            //274为WM_SYSCOMMAND，61536为SC_CLOSE
            int WM_SYSCOMMAND = 274;
            int SC_CLOSE = 61536;
            // Each listed title is looked up by exact window title and sent a close command when a
            // window is found. The list is cleared afterwards, even for titles that had no window.
            if (GlobalVariables.formTitleList.Count > 0)
            {
                for (int i = 0; i < GlobalVariables.formTitleList.Count; i++)
                {
                    var hwndDialog = Win32Helper.FindWindow(null, GlobalVariables.formTitleList[i]);
                    if (hwndDialog != IntPtr.Zero)
                    {
                        Win32Helper.SendMessage(hwndDialog, WM_SYSCOMMAND, SC_CLOSE, 0);
                    }
                }
                GlobalVariables.formTitleList.Clear();
            }
        }
    }
}
