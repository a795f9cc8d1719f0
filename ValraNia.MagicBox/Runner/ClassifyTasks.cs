/*
 * Turns the account's task list into live triggers and feeds queued runs, one at a time, to a
 * Python runner. At construction, and again whenever the form asks for a task reload, tasks are
 * fetched from the server and classified. Timed tasks get a System.Timers.Timer plus a schedule
 * entry in dicTimeTimers, while file, email and shortcut tasks get listener helpers. The timer
 * handlers and listener callbacks push TaskRunInfo entries onto the shared
 * GlobalVariables.taskConQueue unless design mode is on. A one-second drain timer takes one entry
 * per tick, checks the app with the server, generates its flow and package files and runs it under
 * a static lock. CancelTasks tears everything down and must run before triggers are rebuilt;
 * Dispose does the same on logout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using ValraNia.Models;
using ValraNia.Controller;
using ValraNia.BLL.Global;
using ValraNia.BLL.OperateHelper;
using Newtonsoft.Json;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ValraNia.Runner;
using CefSharp.WinForms;
using System.Runtime.InteropServices;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;
using ValraNia.MagicBox.Runner;
using ValraNia.BLL.Log;
using ValraNia.BLL.Python;
using ValraNia.BLL.DataRecord;
using ValraNia.BLL.MessageHandler;
using Timer = System.Timers.Timer;

namespace ValraNia.MagicBox.Runner
{
    /// <summary>
    /// Owns every trigger created for one login: schedule timers, file and email listeners,
    /// shortcut registrations and the queue-draining timer. Two events from the form drive it: one
    /// rebuilds the triggers and the other disposes them.
    /// </summary>
    public class ClassifyTasks : IDisposable
    {
        /// <summary>
        /// Server task list from the latest GetAllTasks call. It is null when that request failed,
        /// and in that case Classify registers nothing.
        /// </summary>
        private List<TaskTotalModel> taskList = null;
        private LoginResponseModel accountData = null;
        private string taskUrl = string.Empty;
        private TaskController taskController = null;
        private ApplicationController appController = null;

        /// <summary>
        /// Schedule state for each timed task, keyed by the timer that serves it. Each Elapsed
        /// handler finds its entry by casting sender back to Timer. CancelTasks disposes every key
        /// and empties the map.
        /// </summary>
        private Dictionary<Timer, TaskTimeEntity> dicTimeTimers = new Dictionary<Timer, TaskTimeEntity>();
        /// <summary>
        /// File and email listeners are kept so that CancelTasks can call CancelListen on each one
        /// during a reload or dispose.
        /// </summary>
        private List<FileListenHelper> fileListenList = new List<FileListenHelper>();
        private List<EmailListenHelper> emailListenList = new List<EmailListenHelper>();
        private List<ShortcutListener> shortcutListenList = new List<ShortcutListener>();

        private MagicBoxForm magicBoxForm = null;

        /// <summary>
        /// Fires every second to drain one queued run. CancelTasks nulls it and InitRunTaskTimer
        /// builds a fresh one.
        /// </summary>
        private Timer runTaskTimer = null;
        /// <summary>
        /// 任务执行锁
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Read outside the lock as a cheap early exit in Timer_Elapsed. Ticks that arrive while a
        /// run is in progress return at once instead of waiting on lockObj.
        /// </summary>
        private bool isRunning = false;

        /// <summary>
        /// One Python runner serves every queued run of this instance. Its balance and notice
        /// events are re-raised through this class's own events.
        /// </summary>
        private PythonRunnerProcess runnerProcess = null;
        /// <summary>
        /// The same path helper is handed to the runner and to each file generator, so generated
        /// files and the runner use one path layout.
        /// </summary>
        private PathHelper pathHelper = null;

        private LogBLL logBusiness = null;

        /// <summary>
        /// 窗口状态改变
        /// </summary>
        public event Delegate.WindowStateDelegate windowStateEvent;

        /// <summary>
        /// 更新余额
        /// </summary>
        public event Delegate.UpdateBalanceDelegate UpdateBalanceEvent;

        /// <summary>
        /// 消息提醒
        /// </summary>
        public event Delegate.SucceedNoticeDelegate NoticeEvent;

        /// <summary>
        /// The order matters. Form events are hooked first, then the log helper and runner are
        /// built, and only then are triggers registered and the drain timer started, because the
        /// drain timer hands dequeued runs to runnerProcess.
        /// </summary>
        public ClassifyTasks(LoginResponseModel _accountData, string _taskUrl, MagicBoxForm _magicBoxForm, PathHelper _pathHelper, ChromiumWebBrowser _webView)
        {
            accountData = _accountData;
            taskUrl = _taskUrl;
            magicBoxForm = _magicBoxForm;
            // The task-reload event rebuilds all triggers, while the reload event disposes this
            // instance.
            magicBoxForm.taskReLoadEvent += MagicBoxForm_taskReLoadEvent;//监听任务重载
            magicBoxForm.reloadEvent += MagicBoxForm_reloadEvent;//监听重启本身
            pathHelper = _pathHelper;

            // Log uploads for refused runs go through this helper, bound to the same base URL and
            // account as the rest of the class.
            logBusiness = new LogBLL(taskUrl, accountData);

            runnerProcess = new PythonRunnerProcess(_pathHelper, "magicbox", _webView);
            runnerProcess.UpdateBalanceEvent += RunnerProcess_UpdateBalanceEvent;
            runnerProcess.NoticeEvent += RunnerProcess_NoticeEvent;
            // The page's stop request (STOPEXECUTE) reaches the running robot.
            MessageBLL.StopExecuteEvent += runnerProcess.StopRunFromMainForm;

            // Triggers are registered before the drain timer exists. Anything they enqueue waits
            // in the shared queue until the first one-second tick.
            OperateTasks();

            //初始化运行任务定时器
            InitRunTaskTimer();
        }

        /// <summary>
        /// 停止监听本身
        /// </summary>
        private void MagicBoxForm_reloadEvent()
        {
            // Only tears down. Triggers and the drain timer are stopped here, and no new ones are
            // created.
            Dispose();
        }

        /// <summary>
        /// 任务监听
        /// </summary>
        private void MagicBoxForm_taskReLoadEvent()
        {
            //停止当前监听
            CancelTasks();

            //再次监听
            OperateTasks();

            //初始化运行任务定时器
            InitRunTaskTimer();
        }

        private void RunnerProcess_UpdateBalanceEvent(string balance)
        {
            // Re-raises the runner's balance text unchanged to this class's subscribers.
            UpdateBalanceEvent.Invoke(balance);
        }

        private void RunnerProcess_NoticeEvent()
        {
            // Forwards the runner's notice to the subscribers of NoticeEvent.
            NoticeEvent.Invoke();
        }

        /// <summary>
        /// 操作任务
        /// </summary>
        private void OperateTasks()
        {
            //1.获取任务
            GetAllTasks();
            //2.分类任务(监听所有任务)
            Classify();
        }

        /// <summary>
        /// 取消任务
        /// </summary>
        private void CancelTasks()
        {
            //1.定时任务
            if (dicTimeTimers != null)
            {
                // Each timer is disabled and disposed, then the map is emptied. The following
                // Classify therefore adds its schedules to an empty map rather than next to old
                // ones.
                foreach (KeyValuePair<Timer, TaskTimeEntity> pair in dicTimeTimers)
                {
                    pair.Key.Enabled = false;
                    pair.Key.Dispose();
                }
                dicTimeTimers.Clear();
            }

            //2.文件监听
            if (fileListenList != null)
            {
                // CancelListen stops each file helper before its slot is nulled and the list is
                // cleared, so a reload starts with no file watchers.
                for (int i = 0; i < fileListenList.Count; i++)
                {
                    fileListenList[i].CancelListen();
                    fileListenList[i] = null;
                }
                fileListenList.Clear();
            }

            //3.邮件监听
            if (emailListenList != null)
            {
                // Email listeners are stopped and dropped the same way as file listeners.
                for (int i = 0; i < emailListenList.Count; i++)
                {
                    emailListenList[i].CancelListen();
                    emailListenList[i] = null;
                }
                emailListenList.Clear();
            }

            //4.快捷键
            if (GlobalVariables.dicShortcut.Count > 0)
            {
                // Each key of the shared shortcut map is used twice. It is the hot-key id sent to
                // the form through a custom window message, and it is the global atom deleted
                // right afterwards. The map is cleared once every key is handled.
                foreach (uint key in GlobalVariables.dicShortcut.Keys)
                {
                    HotKeyParam structParam = new HotKeyParam();
                    structParam.hWnd = magicBoxForm.Handle;
                    structParam.id = key;
                    SendMessage(magicBoxForm.Handle, (int)MessageType.WM_MAGIC_UNREGIST_HRESKEY, 0, ref structParam);
                    GlobalDeleteAtom(key);
                }
                GlobalVariables.dicShortcut.Clear();
            }

            // The drain timer is stopped too. InitRunTaskTimer must follow whenever triggers are
            // rebuilt, or queued runs stay in the queue.
            if (runTaskTimer != null)
            {
                runTaskTimer.Enabled = false;
                runTaskTimer.Dispose();
            }
            runTaskTimer = null;
        }

        /// <summary>
        /// 初始化运行任务定时器
        /// </summary>
        private void InitRunTaskTimer()
        {
            // An interval of 1000 ms means at most one queued run is started per second. Enabled
            // and Start both switch the timer on.
            runTaskTimer = new Timer();
            runTaskTimer.Interval = 1000;
            runTaskTimer.Enabled = true;
            runTaskTimer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
            runTaskTimer.Start();
        }

        /// <summary>
        /// 运行任务定时器事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!isRunning)
            {
                // lockObj is static, so runs from every ClassifyTasks instance are serialized. The
                // Action below is invoked synchronously inside the lock, so the lock is held for
                // the whole run and not just for the dequeue.
                lock (lockObj)
                {
                    TaskRunInfo runInfo = new TaskRunInfo();
                    // At most one entry is taken per tick. When the queue is empty, the tick does
                    // nothing.
                    if (GlobalVariables.taskConQueue.TryDequeue(out runInfo))
                    {
                        new Action(() =>
                        {
                            // The entry has already been dequeued. An AppId that is missing from
                            // GlobalVariables.appModelList therefore drops the run without a log
                            // line.
                            var curApp = GlobalVariables.appModelList.FirstOrDefault(p => p.appId == runInfo.AppId);
                            if (curApp == null)
                            {
                                return;
                            }

                            //检测应用是否可以运行
                            string limitMsg = string.Empty;
                            // A refused run is logged and reported with the server's note, then
                            // dropped rather than put back on the queue. If the check request
                            // itself failed, limitMsg is still empty, and that empty text is what
                            // gets uploaded.
                            if (!CheckAppRun(runInfo.AppId, out limitMsg))
                            {
                                //记录运行日志
                                logBusiness.UploadRunnerLog(limitMsg, curApp.appName, runInfo.TaskName, runInfo.AppId, curApp.versionNum);
                                //上传数据
                                DataRecordBLL dataRecordBLL = new DataRecordBLL(taskUrl);
                                dataRecordBLL.UpLoadDataV2ByErrorMsg(limitMsg, accountData.data.token, curApp.appId, curApp.versionNum, "");
                                return;
                            }

                            //生成流程文件
                            string msg = string.Empty;
                            // The flow file and then the package file are generated before the
                            // runner starts. If either step reports text through msg, the run
                            // stops here and nothing is logged.
                            GeneratePythonFileBLL generatePythonFileBLL = new GeneratePythonFileBLL(taskUrl, accountData, pathHelper);

                            //生成文件
                            generatePythonFileBLL.GenerateFlowFile(curApp, ref msg);
                            //如果生成文件错误提示返回
                            if (msg != string.Empty)
                            {
                                return;
                            }

                            //生成项目工程文件
                            generatePythonFileBLL.GeneratePackageFile(curApp, ref msg);
                            // msg is shared by both generation calls. This check is reached only
                            // when the flow step left msg empty, so any text now comes from the
                            // package step.
                            if (msg != string.Empty)
                            {
                                return;
                            }

                            RPALog.TaskInfo(string.Format("任务名称【{0}】,应用名称【{1}】,AppId = {2},RunId = {3}开始执行", runInfo.TaskName, runInfo.AppName, runInfo.AppId, runInfo.RunId));

                            // isRunning is true only while the Python process call runs, and is
                            // reset even when that call throws, so later ticks drain the queue.
                            isRunning = true;
                            try
                            {
                                //执行Python主程序
                                runnerProcess.InitPythonProcess("1", runInfo.AppId, "main", taskUrl, accountData.data.token, accountData.data.userId, "", runInfo, magicBoxForm);
                            }
                            finally
                            {
                                isRunning = false;
                            }

                            RPALog.TaskInfo(string.Format("任务名称【{0}】,应用名称【{1}】,AppId = {2},RunId = {3}执行结束", runInfo.TaskName, runInfo.AppName, runInfo.AppId, runInfo.RunId));
                        }).Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// 检测应用是否可以运行
        /// </summary>
        /// <param name="appId">应用Id</param>
        /// <param name="message">检测信息</param>
        /// <returns></returns>
        private bool CheckAppRun(string appId, out string message)
        {
            message = string.Empty;
            // The application controller is created on first use and reused for later checks.
            if (appController == null)
            {
                appController = new ApplicationController(taskUrl);
            }

            var result = appController.CheckAppRun(appId, accountData.data.token);
            // A non-200 response counts as a refusal, and message stays empty.
            if (result.code != "200")
            {
                return false;
            }
            else
            {
                // result.data is turned back into a JSON string and read twice: "success" decides
                // the outcome and "note" supplies the refusal text. Json.NET reads a missing
                // "success" field as false, so a missing field is also treated as a refusal.
                if (GetFieldValue<bool>(result.data.ToStringEx(), "success") == false)
                {
                    //检测应用失败，则为检测失败返回文案
                    message = GetFieldValue<string>(result.data.ToStringEx(), "note");
                    return false;
                }
                else
                {
                    //检测成功
                    return true;
                }
            }
        }

        /// <summary>
        /// Parses the whole JSON text on every call and reads one top-level field converted to T. A
        /// missing field yields default(T), and text that is not a JSON object makes JObject.Parse
        /// throw.
        /// </summary>
        private T GetFieldValue<T>(string json, string fieldName)
        {
            JObject jobject = JObject.Parse(json);
            return jobject.Value<T>(fieldName);
        }

        /// <summary>
        /// 获取任务数据
        /// </summary>
        private void GetAllTasks()
        {
            // The old list is dropped first. A failed request therefore leaves taskList null
            // instead of keeping the previous reload's tasks.
            if (taskList != null)
            {
                taskList = null;
            }
            // A new TaskController is built on each reload. The request body carries from = BOX,
            // and the call uses the login token.
            taskController = new TaskController(taskUrl);
            JObject reqObj = new JObject();
            reqObj.Add("from", "BOX");
            var httpResult = taskController.GetAllTasks(reqObj.ToJson(), accountData.data.token);
            if (httpResult.code != "200")
            {
                return;
            }
            // data is read as text and deserialized into the task models.
            taskList = httpResult.data.ToString().FromJson<List<TaskTotalModel>>();
        }

        /// <summary>
        /// 任务分类
        /// </summary>
        private void Classify()
        {
            // Only enabled, undeleted tasks with taskStrategy "0" get a trigger. taskType chooses
            // the kind: "0" timed, "1" file, "2" email, "3" shortcut. Other strategies and types
            // are skipped without a log line.
            if (taskList != null && taskList.Count > 0)
            {
                for (int i = 0; i < taskList.Count; i++)
                {
                    if (taskList[i].taskStrategy == "0" && taskList[i].status == "1" && taskList[i].deleted == 0)
                    {
                        if (taskList[i].taskType == "0")
                        {
                            #region 定时
                            TaskTimeEntity entity = new TaskTimeEntity();
                            entity.inputs = taskList[i].inputs;
                            entity.TaskId = taskList[i].id;
                            entity.taskName = taskList[i].taskName;
                            // With isRange "1", the start and end strings are parsed into the
                            // window that the timer handlers compare NextTime against. Otherwise
                            // IsRange is false and the handlers skip the window check.
                            if (taskList[i].taskDetailTime.isRange == "1")
                            {
                                entity.StartTime = Convert.ToDateTime(taskList[i].taskDetailTime.startTime);
                                entity.EndTime = Convert.ToDateTime(taskList[i].taskDetailTime.endTime);
                                entity.IsRange = true;
                            }
                            else
                            {
                                entity.IsRange = false;
                            }

                            entity.AppId = taskList[i].appId;
                            entity.AppName = taskList[i].appName;
                            // LastTime starts at 1970-01-01. Each time a schedule fires, it is set
                            // to the NextTime that just ran.
                            entity.LastTime = new DateTime(1970, 1, 1, 0, 0, 0);
                            // taskDetailTime.type chooses the schedule: "0" every N minutes, "1"
                            // every N hours, "2" daily, "3" weekly, "4" monthly. Only the minute
                            // schedule uses its period as the timer interval; the others poll once
                            // a minute and compare the clock with NextTime.
                            if (taskList[i].taskDetailTime.type == "0")
                            {
                                //分钟
                                Timer minuteTimer = new Timer();
                                // The timer period is the schedule itself. For example, minute "5"
                                // gives 5 * 60 * 1000 = 300000 ms, and each tick may enqueue a
                                // run.
                                minuteTimer.Interval = Convert.ToInt32(taskList[i].taskDetailTime.minute) * 60 * 1000;
                                minuteTimer.Enabled = true;
                                minuteTimer.Start();
                                minuteTimer.Elapsed += MinuteTimer_Elapsed;
                                dicTimeTimers.Add(minuteTimer, entity);
                                // NextTime starts one period ahead, matching the time the first
                                // tick arrives. For this schedule it is used only in the range
                                // check.
                                entity.NextTime = DateTime.Now.AddMinutes(Convert.ToInt32(taskList[i].taskDetailTime.minute));
                                entity.Minute = Convert.ToInt32(taskList[i].taskDetailTime.minute);
                            }
                            else if (taskList[i].taskDetailTime.type == "1")
                            {
                                // 小时
                                Timer hourTimer = new Timer();
                                // The hourly schedule polls every 60 seconds instead of waiting
                                // for the target time.
                                hourTimer.Interval = 60 * 1000;
                                hourTimer.Enabled = true;
                                hourTimer.Start();
                                hourTimer.Elapsed += HourTimer_Elapsed;
                                dicTimeTimers.Add(hourTimer, entity);

                                int hourSpacing = Convert.ToInt32(taskList[i].taskDetailTime.hour);
                                int minute = Convert.ToInt32(taskList[i].taskDetailTime.minute);
                                // The first run falls at the configured minute of the hour that
                                // lies hourSpacing hours from now. For example, at 10:20 with hour
                                // 2 and minute 15, addHours is 12:20 and NextTime becomes 12:15
                                // the same day.
                                DateTime addHours = DateTime.Now.AddHours(hourSpacing);

                                entity.NextTime = new DateTime(addHours.Year, addHours.Month, addHours.Day, addHours.Hour, minute, 0);
                                entity.Hour = hourSpacing;
                                entity.Minute = minute;
                            }
                            else if (taskList[i].taskDetailTime.type == "2")
                            {
                                //天
                                Timer dayTimer = new Timer();
                                // The daily, weekly and monthly timers also poll every 60 seconds,
                                // like the hourly one.
                                dayTimer.Interval = 60 * 1000;
                                dayTimer.Enabled = true;
                                dayTimer.Start();
                                dayTimer.Elapsed += DayTimer_Elapsed;
                                dicTimeTimers.Add(dayTimer, entity);
                                // The first daily run is tomorrow at hour:minute. For example, a
                                // task created at 09:00 on the 3rd with hour 8 and minute 30 gets
                                // NextTime 08:30 on the 4th. An hour above 23 or a minute above 59
                                // makes the DateTime constructor throw.
                                DateTime tomorrow = DateTime.Now.AddDays(1);

                                int hour = Convert.ToInt32(taskList[i].taskDetailTime.hour);
                                int minute = Convert.ToInt32(taskList[i].taskDetailTime.minute);
                                entity.NextTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, hour, minute, 0);
                                entity.Hour = hour;
                                entity.Minute = minute;
                            }
                            else if (taskList[i].taskDetailTime.type == "3")
                            {
                                // 星期
                                Timer weekTimer = new Timer();
                                weekTimer.Interval = 60 * 1000;
                                weekTimer.Enabled = true;
                                weekTimer.Start();
                                weekTimer.Elapsed += WeekTimer_Elapsed;
                                dicTimeTimers.Add(weekTimer, entity);

                                // Without weekType, Week is left empty, so WeekTimer_Elapsed
                                // handles this weekly task as a daily one.
                                if (string.IsNullOrEmpty(taskList[i].taskDetailTime.weekType))
                                {
                                    entity.Week = string.Empty;
                                    DateTime tomorrow = DateTime.Now.AddDays(1);
                                    int hour = Convert.ToInt32(taskList[i].taskDetailTime.hour);
                                    int minute = Convert.ToInt32(taskList[i].taskDetailTime.minute);
                                    entity.NextTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, hour, minute, 0);
                                    entity.Hour = hour;
                                    entity.Minute = minute;
                                }
                                else
                                {
                                    // weekType "0" to "6" maps to Monday through Sunday. These
                                    // English names are later compared with DayOfWeek.ToString();
                                    // for example, "2" becomes "Wednesday". Any other value leaves
                                    // Week unset.
                                    switch (taskList[i].taskDetailTime.weekType)
                                    {
                                        case "0":
                                            entity.Week = "Monday";
                                            break;
                                        case "1":
                                            entity.Week = "Tuesday";
                                            break;
                                        case "2":
                                            entity.Week = "Wednesday";
                                            break;
                                        case "3":
                                            entity.Week = "Thursday";
                                            break;
                                        case "4":
                                            entity.Week = "Friday";
                                            break;
                                        case "5":
                                            entity.Week = "Saturday";
                                            break;
                                        case "6":
                                            entity.Week = "Sunday";
                                            break;
                                        default:
                                            break;
                                    }

                                    // For a weekday schedule the handler uses only NextTime's hour
                                    // and minute. The date part is simply tomorrow.
                                    DateTime tomorrow = DateTime.Now.AddDays(1);
                                    int hour = Convert.ToInt32(taskList[i].taskDetailTime.hour);
                                    int minute = Convert.ToInt32(taskList[i].taskDetailTime.minute);
                                    entity.NextTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, hour, minute, 0);
                                    entity.Hour = hour;
                                    entity.Minute = minute;
                                }
                            }
                            else if (taskList[i].taskDetailTime.type == "4")
                            {

                                //月
                                Timer monthTimer = new Timer();
                                monthTimer.Interval = 60 * 1000;
                                monthTimer.Enabled = true;
                                monthTimer.Start();
                                monthTimer.Elapsed += MonthTimer_Elapsed;
                                dicTimeTimers.Add(monthTimer, entity);

                                // Month is kept as text and later compared with
                                // DateTime.Now.Month.ToString(), which has no leading zero, so
                                // March matches only "3".
                                entity.Month = taskList[i].taskDetailTime.month;
                                // Without weekType, the monthly schedule fires on each day of that
                                // month at hour:minute. With weekType, it fires only on the
                                // matching weekday of that month.
                                if (string.IsNullOrEmpty(taskList[i].taskDetailTime.weekType))
                                {
                                    entity.Week = string.Empty;
                                    DateTime tomorrow = DateTime.Now.AddDays(1);
                                    int hour = Convert.ToInt32(taskList[i].taskDetailTime.hour);
                                    int minute = Convert.ToInt32(taskList[i].taskDetailTime.minute);
                                    entity.NextTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, hour, minute, 0);
                                    entity.Hour = hour;
                                    entity.Minute = minute;
                                }
                                else
                                {
                                    // Same weekday mapping as the weekly case above.
                                    switch (taskList[i].taskDetailTime.weekType)
                                    {
                                        case "0":
                                            entity.Week = "Monday";
                                            break;
                                        case "1":
                                            entity.Week = "Tuesday";
                                            break;
                                        case "2":
                                            entity.Week = "Wednesday";
                                            break;
                                        case "3":
                                            entity.Week = "Thursday";
                                            break;
                                        case "4":
                                            entity.Week = "Friday";
                                            break;
                                        case "5":
                                            entity.Week = "Saturday";
                                            break;
                                        case "6":
                                            entity.Week = "Sunday";
                                            break;
                                        default:
                                            break;
                                    }

                                    DateTime tomorrow = DateTime.Now.AddDays(1);
                                    int hour = Convert.ToInt32(taskList[i].taskDetailTime.hour);
                                    int minute = Convert.ToInt32(taskList[i].taskDetailTime.minute);
                                    entity.NextTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, hour, minute, 0);
                                    entity.Hour = hour;
                                    entity.Minute = minute;
                                }
                            }

                            RPALog.TaskInfo(string.Format("定时任务Id = {0},任务名称【{1}】,应用名称【{2}】,AppId = {3}开始监听", taskList[i].id, taskList[i].taskName, taskList[i].appName, taskList[i].appId));

                            #endregion
                        }
                        else if (taskList[i].taskType == "1")
                        {
                            //文件
                            FileListenHelper fileHelper = new FileListenHelper(taskList[i].taskDetailFile, taskList[i].appId, taskList[i].appName, taskList[i].taskName, taskList[i].id, taskList[i].inputs);
                            // The file helper's event is subscribed before FileListen starts it,
                            // so the first detected file already reaches the enqueue handler.
                            fileHelper.fileListenEvent += FileHelper_fileListenEvent;
                            fileHelper.FileListen();
                            fileListenList.Add(fileHelper);
                            RPALog.TaskInfo(string.Format("文件任务Id = {0},任务名称【{1}】,应用名称【{2}】,AppId = {3}开始监听", taskList[i].id, taskList[i].taskName, taskList[i].appName, taskList[i].appId));
                        }
                        else if (taskList[i].taskType == "2")
                        {
                            //邮箱
                            EmailListenHelper emailHelper = new EmailListenHelper(taskList[i].taskDetailEmail, taskList[i].appId, taskList[i].appName, taskList[i].taskName, taskList[i].id, taskList[i].inputs);
                            // Email events go through the same enqueue logic as file events, and
                            // the helper is stored so that CancelTasks can stop it.
                            emailHelper.emailListenEvent += EmailHelper_emailListenEvent;
                            emailListenList.Add(emailHelper);
                            RPALog.TaskInfo(string.Format("邮件任务Id = {0},任务名称【{1}】,应用名称【{2}】,AppId = {3}开始监听", taskList[i].id, taskList[i].taskName, taskList[i].appName, taskList[i].appId));
                        }
                        else if (taskList[i].taskType == "3")
                        {
                            //快捷键
                            ShortcutListener shortcutHelper = new ShortcutListener(taskList[i].taskDetailShortcuts, magicBoxForm.Handle, taskList[i].appId, taskList[i].appName, taskList[i].taskName, taskList[i].id, taskList[i].inputs);
                            // The shortcut listener receives the form's window handle. CancelTasks
                            // later uses that same handle to unregister the keys held in
                            // GlobalVariables.dicShortcut.
                            shortcutHelper.BeginListen();
                            RPALog.TaskInfo(string.Format("快捷键任务Id = {0},任务名称【{1}】,应用名称【{2}】,AppId = {3}开始监听", taskList[i].id, taskList[i].taskName, taskList[i].appName, taskList[i].appId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the custom unregister message synchronously to the form's window, passing the
        /// hot-key data by reference.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, ref HotKeyParam lParam);

        /// <summary>
        /// Deletes a global atom. CancelTasks calls it with each shortcut key.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        static extern uint GlobalDeleteAtom(uint nAtom);

        /// <summary>
        /// Enqueues a shortcut-triggered run under the same design-mode rule as the file and email
        /// handlers.
        /// </summary>
        private void ShortcutHelper_shortcutListenEvent(TaskRunInfo runInfo)
        {
            if (!GlobalVariables.DesignMode)
            {
                RPALog.TaskInfo(string.Format("文件任务【{0}】进队列,应用名称【{1}】,AppId = {2},RunId = {3}", runInfo.TaskName, runInfo.AppName, runInfo.AppId, runInfo.RunId));
                GlobalVariables.taskConQueue.Enqueue(runInfo);
            }
        }

        private void EmailHelper_emailListenEvent(TaskRunInfo runInfo)
        {
            if (!GlobalVariables.DesignMode)
            {
                RPALog.TaskInfo(string.Format("文件任务【{0}】进队列,应用名称【{1}】,AppId = {2},RunId = {3}", runInfo.TaskName, runInfo.AppName, runInfo.AppId, runInfo.RunId));
                GlobalVariables.taskConQueue.Enqueue(runInfo);
            }
        }

        /// <summary>
        /// Listener callbacks enqueue the run they built unless design mode is on. In design mode
        /// the event is dropped and nothing is logged.
        /// </summary>
        private void FileHelper_fileListenEvent(TaskRunInfo runInfo)
        {
            if (!GlobalVariables.DesignMode)
            {
                RPALog.TaskInfo(string.Format("文件任务【{0}】进队列,应用名称【{1}】,AppId = {2},RunId = {3}", runInfo.TaskName, runInfo.AppName, runInfo.AppId, runInfo.RunId));
                GlobalVariables.taskConQueue.Enqueue(runInfo);
            }
        }

        /// <summary>
        /// 月定时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonthTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread. Every schedule handler
            // finds its entry through the timer passed as sender.
            var timer = sender as Timer;
            if (timer != null)
            {
                var entity = dicTimeTimers[timer];
                if (string.IsNullOrEmpty(entity.Week))
                {
                    // Fires when the current month equals Month and the clock's hour and minute
                    // equal NextTime's. The day is not compared, so the run repeats every day
                    // through that month.
                    if (entity.Month == DateTime.Now.Month.ToString() && entity.NextTime.Hour == DateTime.Now.Hour && entity.NextTime.Minute == DateTime.Now.Minute)
                    {
                        if (entity.IsRange)
                        {
                            // A NextTime outside StartTime..EndTime skips this run. NextTime moves
                            // one day on and nothing is enqueued.
                            if (entity.NextTime > entity.EndTime || entity.NextTime < entity.StartTime)
                            {
                                //超出时间范围
                                entity.NextTime = entity.NextTime.AddDays(1);
                                return;
                            }
                        }
                        // The RunId is the task id, an underscore and the current time in
                        // yyyy-MM-dd HH:mm:ss format. The other timed handlers build it the same
                        // way.
                        string runId = entity.TaskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        //业务逻辑
                        if (!GlobalVariables.DesignMode)
                        {
                            GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo() { AppId = entity.AppId, AppName = entity.AppName, TaskName = entity.taskName, RunId = runId, inputs = entity.inputs });
                        }
                        RPALog.TaskInfo(string.Format("定时月任务【{0}】进队列,应用名称【{1}】,AppId = {2},RunId = {3}", entity.taskName, entity.AppName, entity.AppId, runId));
                        // LastTime takes the NextTime that just fired, and the next run is set to
                        // the following day at the configured Hour and Minute. The updated entry
                        // is then stored back under its timer.
                        entity.LastTime = entity.NextTime;
                        var nextDate = entity.LastTime.AddDays(1);

                        entity.NextTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, entity.Hour, entity.Minute, 0);
                        dicTimeTimers[timer] = entity;
                    }
                }
                else
                {
                    #region 星期
                    // Weekday branch: the day must match Week, and then the month, hour and minute
                    // must match as above. The next run is set 7 days later.
                    if (DateTime.Now.DayOfWeek.ToString() != entity.Week)
                    {
                        return;
                    }
                    if (entity.Month == DateTime.Now.Month.ToString() && entity.NextTime.Hour == DateTime.Now.Hour && entity.NextTime.Minute == DateTime.Now.Minute)
                    {
                        if (!GlobalVariables.DesignMode)
                        {
                            GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo() { AppId = entity.AppId, AppName = entity.AppName, TaskName = entity.taskName, inputs = entity.inputs });
                        }
                        RPALog.TaskInfo(string.Format("定时月任务【{0}】进队列,应用名称【{1}】,AppId = {2}", entity.taskName, entity.AppName, entity.AppId));
                        entity.LastTime = entity.NextTime;
                        var nextDate = entity.LastTime.AddDays(7);

                        entity.NextTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, entity.Hour, entity.Minute, 0);
                        dicTimeTimers[timer] = entity;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 星期定时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WeekTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var timer = sender as Timer;
            if (timer != null)
            {
                var entity = dicTimeTimers[timer];
                // An empty Week means a weekly task without weekType. It behaves as a daily
                // schedule, comparing day of month, hour and minute with NextTime.
                if (string.IsNullOrEmpty(entity.Week))
                {
                    if (entity.NextTime.Day == DateTime.Now.Day && entity.NextTime.Hour == DateTime.Now.Hour && entity.NextTime.Minute == DateTime.Now.Minute)
                    {
                        if (entity.IsRange)
                        {
                            if (entity.NextTime > entity.EndTime || entity.NextTime < entity.StartTime)
                            {
                                //超出时间范围
                                entity.NextTime = entity.NextTime.AddDays(1);
                                return;
                            }
                        }
                        string runId = entity.TaskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        //业务逻辑
                        if (!GlobalVariables.DesignMode)
                        {
                            GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo() { AppId = entity.AppId, AppName = entity.AppName, TaskName = entity.taskName, RunId = runId, inputs = entity.inputs });
                        }
                        RPALog.TaskInfo(string.Format("定时星期任务【{0}】进队列,应用名称【{1}】,AppId = {2},RunId = {3}", entity.taskName, entity.AppName, entity.AppId, runId));
                        entity.LastTime = entity.NextTime;
                        // The next run is set one day later at the configured time.
                        var nextDate = entity.LastTime.AddDays(1);

                        entity.NextTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, entity.Hour, entity.Minute, 0);
                        dicTimeTimers[timer] = entity;
                    }
                }
                else
                {
                    #region 星期
                    // The weekday branch fires on the matching day at NextTime's hour and minute.
                    if (DateTime.Now.DayOfWeek.ToString() != entity.Week || entity.NextTime.Hour != DateTime.Now.Hour || entity.NextTime.Minute != DateTime.Now.Minute)
                    {
                        return;
                    }
                    if (!GlobalVariables.DesignMode)
                    {
                        GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo() { AppId = entity.AppId, AppName = entity.AppName, TaskName = entity.taskName, inputs = entity.inputs });
                    }
                    RPALog.TaskInfo(string.Format("定时星期任务【{0}】进队列,应用名称【{1}】,AppId = {2}", entity.taskName, entity.AppName, entity.AppId));
                    entity.LastTime = entity.NextTime;
                    // The next NextTime is 7 days later. Only its hour and minute matter for the
                    // weekday check above.
                    var nextDate = entity.LastTime.AddDays(7);

                    entity.NextTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, entity.Hour, entity.Minute, 0);
                    dicTimeTimers[timer] = entity;
                    #endregion
                }
            }
        }

        /// <summary>
        /// 天定时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var timer = sender as Timer;
            if (timer != null)
            {
                var entity = dicTimeTimers[timer];
                // Polled once a minute, the daily run fires when the day of month, hour and minute
                // all equal NextTime's.
                if (entity.NextTime.Day == DateTime.Now.Day && entity.NextTime.Hour == DateTime.Now.Hour && entity.NextTime.Minute == DateTime.Now.Minute)
                {
                    if (entity.IsRange)
                    {
                        if (entity.NextTime > entity.EndTime || entity.NextTime < entity.StartTime)
                        {
                            //超出时间范围
                            entity.NextTime = entity.NextTime.AddDays(1);
                            return;
                        }
                    }
                    string runId = entity.TaskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    //业务逻辑
                    if (!GlobalVariables.DesignMode)
                    {
                        GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo() { AppId = entity.AppId, AppName = entity.AppName, TaskName = entity.taskName, RunId = runId, inputs = entity.inputs });
                    }
                    RPALog.TaskInfo(string.Format("定时天任务【{0}】进队列,应用名称【{1}】,AppId = {2},RunId = {3}", entity.taskName, entity.AppName, entity.AppId, runId));
                    entity.LastTime = entity.NextTime;
                    // For example, a run fired at 08:30 on the 4th gives NextTime 08:30 on the
                    // 5th. Month ends roll over through AddDays.
                    var nextDate = entity.LastTime.AddDays(1);
                    entity.NextTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, entity.Hour, entity.Minute, 0);
                    dicTimeTimers[timer] = entity;
                }
            }
        }

        /// <summary>
        /// 小时定时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HourTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var timer = sender as Timer;
            if (timer != null)
            {
                var entity = dicTimeTimers[timer];
                // Only the hour and minute are compared, not the date.
                if (entity.NextTime.Hour == DateTime.Now.Hour && entity.NextTime.Minute == DateTime.Now.Minute)
                {
                    if (entity.IsRange)
                    {
                        if (entity.NextTime > entity.EndTime || entity.NextTime < entity.StartTime)
                        {
                            //超出时间范围
                            entity.NextTime = entity.NextTime.AddHours(entity.Hour);
                            return;
                        }
                    }
                    string runId = entity.TaskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    //业务逻辑
                    if (!GlobalVariables.DesignMode)
                    {
                        GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo() { AppId = entity.AppId, AppName = entity.AppName, TaskName = entity.taskName, RunId = runId, inputs = entity.inputs });
                    }
                    RPALog.TaskInfo(string.Format("定时小时任务【{0}】进队列,应用名称【{1}】,AppId = {2} RunId = {3}", entity.taskName, entity.AppName, entity.AppId, runId));
                    entity.LastTime = entity.NextTime;
                    // For example, a run fired at 12:15 with Hour 2 gives 14:15. AddHours carries
                    // across midnight, and the configured Minute is applied again.
                    var nextDate = entity.LastTime.AddHours(entity.Hour);

                    entity.NextTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, nextDate.Hour, entity.Minute, 0);
                    dicTimeTimers[timer] = entity;
                }
            }
        }

        /// <summary>
        /// 分钟定时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MinuteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick of the minute timer is itself the trigger, so no clock comparison is made.
            var timer = sender as Timer;
            if (timer != null)
            {
                var entity = dicTimeTimers[timer];
                // Outside the range NextTime still moves on: before StartTime it walks up to the
                // range, and once it passes EndTime the job stops for good.
                if (entity.IsRange)
                {
                    if (entity.NextTime > entity.EndTime || entity.NextTime < entity.StartTime)
                    {
                        //超出时间范围
                        entity.NextTime = entity.NextTime.AddMinutes(entity.Minute);
                        return;
                    }
                }
                // Once the range check passes, NextTime moves one period ahead on each tick,
                // keeping it in step with the timer for the next range comparison.
                entity.LastTime = entity.NextTime;
                entity.NextTime = entity.NextTime.AddMinutes(entity.Minute);
                string runId = entity.TaskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                //业务逻辑
                if (!GlobalVariables.DesignMode)
                {
                    GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo() { AppId = entity.AppId, AppName = entity.AppName, TaskName = entity.taskName, RunId = runId, inputs = entity.inputs });
                }
                RPALog.TaskInfo(string.Format("定时分钟任务【{0}】进队列,应用名称【{1}】,AppId = {2},RunId = {3}", entity.taskName, entity.AppName, entity.AppId, runId));
            }
        }

        /// <summary>
        /// 将1970年起的13位毫秒时间戳转化为本地时间
        /// </summary>
        /// <param name="timeStamp">13位的时间戳</param>
        /// <returns></returns>
        private DateTime ConvertStringToDateTime(string timeStamp)
        {
            // The epoch is converted to local time first, so the returned value is in local time.
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
            // Appending "0000" multiplies the millisecond count by 10000, turning it into 100 ns
            // ticks. For example, "1000" becomes 10000000 ticks, which is one second after the
            // local epoch.
            long lTime = long.Parse(timeStamp + "0000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dateTimeStart.Add(toNow);
        }

        public void Dispose()
        {
            // Logout: every trigger and the drain timer stop, so none queues runs for a later login.
            CancelTasks();
            // StopExecuteEvent is static, so without this line it would keep a reference to
            // runnerProcess and keep routing stop requests to it after logout.
            MessageBLL.StopExecuteEvent -= runnerProcess.StopRunFromMainForm;
            GC.SuppressFinalize(this);
        }
    }
}
