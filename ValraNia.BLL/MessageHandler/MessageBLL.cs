using CefSharp;
using CefSharp.WinForms;
using System;
using System.Diagnostics;
using System.Linq;
using ValraNia.BLL.Application;
using ValraNia.BLL.Flow;
using ValraNia.BLL.Global;
using ValraNia.BLL.Log;
using ValraNia.BLL.OperateHelper;
using ValraNia.BLL.UserInfo;
using ValraNia.BLL.Variables;
using ValraNia.Models;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;
using ValraNia.Utils.Utils;

namespace ValraNia.BLL.MessageHandler
{
    /// <summary>
    /// 主窗体转来的页面请求的业务处理，结果以 JSBridge.finishEvent 回给页面
    /// </summary>
    public class MessageBLL
    {
        /// <summary>
        /// 页面请求停止运行（运行器在其上挂 StopRunFromMainForm）
        /// </summary>
        public static event Action StopExecuteEvent;

        /// <summary>
        /// Only the browser, services and the account response are kept. The flow, variables and
        /// order objects passed in are not stored.
        /// </summary>
        private ChromiumWebBrowser webView = null;
        private ApplicationBLL appBLL = null;
        private LogBLL logBLL = null;
        private PathHelper pathHelper = null;
        private LoginResponseModel accountData = null;
        private UserInfoBLL userInfoBLL = null;

        /// <summary>
        /// accountData.data must not be null, because the constructor reads its userId.
        /// </summary>
        public MessageBLL(ChromiumWebBrowser _webView, ApplicationBLL _appBLL, FlowBLL _flowBLL, VariablesBLL _variablesBLL,
            CustomOrderBLL _orderBLL, LogBLL _logBLL, PathHelper _pathHelper, LoginResponseModel _accountData, UserInfoBLL _userInfoBLL)
        {
            webView = _webView;
            appBLL = _appBLL;
            logBLL = _logBLL;
            pathHelper = _pathHelper;
            accountData = _accountData;
            userInfoBLL = _userInfoBLL;
            // 魔盒（"1"）的应用列表：运行队列按它找应用，主窗体随后的 GlobalVariables.InitOrder 也要用它
            GlobalVariables.InitGlobalVariables("1", accountData.data.userId);
        }

        /// <summary>
        /// 处理一条页面请求；余额请求把余额写入 jsParam
        /// </summary>
        public void MessageProcessing(int msg, MsgParams p, ref string jsParam, ref string nJs, ref string eJs)
        {
            try
            {
                // Message numbers with no case below get no finishEvent reply, so the page's
                // request for them stays unanswered.
                switch ((MessageType)msg)
                {
                    case MessageType.WM_CODE_EXECUTECHAIN:
                    case MessageType.WM_CODE_STARTEXECUTE:
                    case MessageType.WM_CODE_ManualData:
                        // 本地没有该应用，或页面给的版本号（content）与本地不同时，先下载应用
                        var app = GlobalVariables.appModelList.FirstOrDefault(a => a.appId == p.project);
                        // An empty content accepts whatever version is local. If the download
                        // fails, app keeps its earlier value, so an existing local copy still
                        // runs.
                        if ((app == null || (!string.IsNullOrEmpty(p.content) && p.content != app.versionNum.ToString()))
                            && appBLL.DownloadAppToLocalByAppId(p.project, "update"))
                        {
                            // Looked up again because only the list tells whether the download
                            // produced the app.
                            app = GlobalVariables.appModelList.FirstOrDefault(a => a.appId == p.project);
                        }
                        // "0" only means the run was queued, not that it ran. RunId joins the
                        // appId, "_" and the local time to the second.
                        if (app == null)
                        {
                            Finish(p.id, "1", "应用不存在");
                            break;
                        }
                        // 与定时任务同一队列，由 ClassifyTasks 检测后运行
                        GlobalVariables.taskConQueue.Enqueue(new TaskRunInfo() { AppId = app.appId, AppName = app.appName, TaskName = "手动运行应用",
                            RunId = app.appId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
                        Finish(p.id, "0", "");
                        break;
                    case MessageType.WM_CODE_SWITCH:
                        // content is passed on as the download's second argument. The reply has no
                        // content, only the status.
                        Finish(p.id, appBLL.DownloadAppToLocalByAppId(p.project, p.content) ? "0" : "1", "");
                        break;
                    case MessageType.WM_CODE_STOPEXECUTE:
                        StopExecuteEvent?.Invoke();
                        Finish(p.id, "0", "");
                        break;
                    case MessageType.WM_CODE_GetRPAAccountBalance:
                        ResponseModel retModel = null;
                        // A result of "-1" means the query failed. That text still goes back as
                        // content, and the caller also receives it through jsParam.
                        jsParam = userInfoBLL.QueryAccountBalance(ref retModel);
                        Finish(p.id, jsParam == "-1" ? "1" : "0", jsParam);
                        break;
                    case MessageType.WM_CODE_RPAVideo:
                        // content is the file name under the video log folder. The file is fetched
                        // first, then opened with the program registered for its type.
                        string videoFile = pathHelper.GetVideoLogsPath() + "\\" + p.content;
                        logBLL.DownloadVideoLog(p.content, videoFile, accountData.data.userId);
                        Process.Start(videoFile);
                        Finish(p.id, "0", "");
                        break;
                    case MessageType.WM_CODE_RUNNINGSTATUS:
                        var logs = logBLL.ExportLog(p.project);
                        Finish(p.id, logs == null ? "1" : "0", logs.ToJson());
                        break;
                    case MessageType.WM_CODE_PAGEURL:
                        Process.Start(p.url);
                        Finish(p.id, "0", "");
                        break;
                    case MessageType.WM_CODE_SYSTEMINFO:
                        // content names an Environment.SpecialFolder, matched case-insensitively,
                        // so "desktop" gives the desktop path. An unknown name throws, and the
                        // catch replies "1".
                        Finish(p.id, "0", Environment.GetFolderPath((Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), p.content, true)));
                        break;
                    case MessageType.WM_CODE_GetMachineCode:
                        Finish(p.id, "0", AddressHelp.GetMacAddress());
                        break;
                    case MessageType.WM_CODE_GETWINDOWINFO:
                        // Only processes that have a non-empty main window title are listed.
                        Finish(p.id, "0", Process.GetProcesses().Select(n => n.MainWindowTitle).Where(n => !string.IsNullOrEmpty(n)).ToList().ToJson());
                        break;
                    case MessageType.WM_CODE_SENDMOBILECODE:
                        // The code goes to the signed-in account's mobile number, not to a number
                        // given by the page.
                        var captcha = new RegisterCaptchaRequestModel() { captchaTypeEnum = "LOGIN", loginAccount = accountData.data.mobile, from = "BOX" };
                        var result = HttpRequest.PostRequest(GlobalVariables.url + "/account/sendCaptcha", captcha.ToJson()).FromJson<ResponseModel>();
                        Finish(p.id, result.code == "200" ? "0" : "1", result.message);
                        break;
                    case MessageType.WM_CODE_HASLOGIN:
                    case MessageType.WM_CODE_INTELLIGENTRECORD:
                        Finish(p.id, "0", "");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception in a listed case still answers the page, with "1" and the
                // exception message.
                RPALog.Error(ex.ToString(), null);
                Finish(p.id, "1", ex.Message);
            }
        }

        /// <summary>
        /// 回复页面：finishEvent(请求id, 状态 0 成功/1 失败, 内容)，内容放在单引号字符串中
        /// </summary>
        private void Finish(string id, string status, string content)
        {
            // Backslashes are doubled before quotes are escaped, so the backslash added for a
            // quote is not doubled again. For example, a'b becomes a\'b. Null content gives ''.
            webView.ExecuteScriptAsync($"JSBridge.finishEvent('{id}','{status}','{content?.Replace("\\", "\\\\").Replace("'", "\\'")}');");
        }
    }
}
