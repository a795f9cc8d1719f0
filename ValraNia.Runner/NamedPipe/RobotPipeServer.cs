/*
 * Hosts a named pipe server that receives JSON robot commands from one client at a time, runs each
 * command and writes a JSON reply back on the same pipe. The constructor stores its settings and
 * starts an asynchronous wait. When a client connects, ConnectCallback publishes the stream as
 * PipeStream and loops, reading whole messages until the client disconnects. Each message is
 * parsed into a request and routed by its command string to a Windows UI automation handler, a
 * dialog helper, local storage, the fee or application service, or the embedded browser. The
 * resulting response is serialized and written under a shared lock, while PipeDisconnect,
 * PipeClose and Dispose act on whatever stream PipeStream holds at that moment.
 */
using CefSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO.Pipes;
using System.Text;
using ValraNia.BLL.Application;
using ValraNia.BLL.Fee;
using ValraNia.BLL.OperateHelper;
using ValraNia.Models;
using ValraNia.Models.WindowsFormModels.Alerts;
using ValraNia.Models.WindowsFormModels.GetSelectedFilesOrFolderList;
using ValraNia.Models.WindowsFormModels.GetSystemFolder;
using ValraNia.Models.WindowsFormModels.OpenChooseDialog;
using ValraNia.Models.WindowsFormModels.OpenDialogInfo;
using ValraNia.Models.WindowsFormModels.OpenInputDialog;
using ValraNia.Models.WindowsFormModels.OpenSelectFileDialog;
using ValraNia.Models.WindowsFormModels.OpenSelectFolderDialog;
using ValraNia.Runner.WinFormInstruction;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;

namespace ValraNia.Runner.NamedPipe
{
    public class RobotPipeServer : IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every server instance in the process; both write paths in
        /// this class take it, so a normal reply and an error reply are never written to the pipe
        /// at the same time.
        /// </summary>
        private static readonly object writeLock = new object();
        /// <summary>
        /// Handed to the folder and file selection dialog helpers; the server itself never invokes
        /// it.
        /// </summary>
        private Delegate.ChooseFolderDelegate chooseFolderEvent;
        /// <summary>
        /// Fixed in the constructor; when the caller passes null or an empty name it is a random
        /// GUID, and the client must read it from here to know where to connect.
        /// </summary>
        public string PipeName { get; private set; }
        /// <summary>
        /// Passed only to the element screenshot handler.
        /// </summary>
        public string ScreenshotPath { get; set; }
        /// <summary>
        /// Storage file used by the saveStorage and queryStorage commands.
        /// </summary>
        public string DbFilePath { get; set; }
        /// <summary>
        /// The constructor does not set this or Token; whatever they hold when a fee or order
        /// command arrives is passed to the service classes as is.
        /// </summary>
        public string ServiceUrl { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Stays null until the first client connects, because only ConnectCallback assigns it; the
        /// stream that is merely listening lives in a local variable and in the async state.
        /// </summary>
        public NamedPipeServerStream PipeStream { get; private set; }
        /// <summary>
        /// Passed through to the alerts form.
        /// </summary>
        private string clientType = string.Empty;
        /// <summary>
        /// Used only by the jumpToRecharge command, to run script in the embedded browser.
        /// </summary>
        private CefSharp.WinForms.ChromiumWebBrowser webView = null;

        /// <summary>
        /// Stores the arguments and starts listening at once, so the pipe exists as soon as the
        /// object is built; the call returns without waiting for a client.
        /// </summary>
        public RobotPipeServer(string name, string path, string _dbFilePath, string _clientType,CefSharp.WinForms.ChromiumWebBrowser _webView, Delegate.ChooseFolderDelegate _chooseFolderEvent)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = Guid.NewGuid().ToString();
            }
            clientType = _clientType;
            PipeName = name;
            ScreenshotPath = path;
            DbFilePath = _dbFilePath;
            webView = _webView;
            chooseFolderEvent = _chooseFolderEvent;
            this.BeginWaitForConnection();
        }

        // 监听pipe的连接
        private void BeginWaitForConnection()
        {
            // Declared outside the try so the catch block can end the wait and dispose whatever
            // was already created.
            NamedPipeServerStream pipeStream = null;
            IAsyncResult iAsyncResult = null;
            try
            {
                // Bidirectional, up to 10 server instances under this name, message mode,
                // asynchronous, 1024-byte in and out buffers. Message mode is what gives
                // IsMessageComplete its meaning in the read loop, so changing it would break
                // message framing.
                pipeStream = new NamedPipeServerStream(this.PipeName,PipeDirection.InOut,10,PipeTransmissionMode.Message,PipeOptions.Asynchronous,1024,1024);
                // Returns immediately; ConnectCallback runs later on a thread-pool thread and
                // receives this same stream through AsyncState.
                iAsyncResult = pipeStream.BeginWaitForConnection(new AsyncCallback(this.ConnectCallback),pipeStream);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the constructor does not throw from here
                // and PipeStream stays null.
                RPALog.Error("BeginWaitForConnection："+ex.ToString());
                // The wait is ended only if it had actually started, and the stream is then
                // disposed.
                if (iAsyncResult != null)
                {
                    pipeStream.EndWaitForConnection(iAsyncResult);
                }
                if(pipeStream != null)
                {
                    pipeStream.Dispose();
                }
            }         
        }

        // 连接回调
        private void ConnectCallback(IAsyncResult asyncResult)
        {
            if(PipeStream != null)
            {
                PipeStream = null;
            }
            // The connected stream comes from the async state; EndWaitForConnection completes the
            // connection and would surface any error raised while waiting.
            PipeStream = asyncResult.AsyncState as NamedPipeServerStream;
            PipeStream.EndWaitForConnection(asyncResult);
           
            // The decoder keeps state between calls, so a multi-byte UTF-8 character split across
            // two reads is held back and completed on the next read instead of being mangled.
            var decoder = Encoding.UTF8.GetDecoder();
            var encoder = new UTF8Encoding();
            // Each read takes at most 60 KB; a longer message is assembled over several reads.
            var bytes = new byte[60 * 1024];
            var chars = new Char[60 * 1024];
            int numBytes;
            // Holds the text of the message being received; it is reset after each message is
            // handled or fails, so that messages do not run together.
            var builder = string.Empty;

            // Each message is handled in its own try, so one failing request is answered with status 1
            // and the pipe goes on serving the next.
            while (PipeStream.IsConnected)
            {
                // Declared outside the try so the catch can echo the command, version and serial
                // number; if parsing fails it stays null and the error reply carries nulls for
                // those fields.
                IBotRequestModel request = null;
                try
                {             
                    do
                    {
                        // Read blocks until data arrives. For example, a 70 KB message gives a 60
                        // KB read with IsMessageComplete false, then a 10 KB read that completes
                        // it.
                        numBytes = PipeStream.Read(bytes, 0, bytes.Length);
                        var numChars = decoder.GetChars(bytes,0,numBytes, chars, 0);
                        builder += new string(chars,0,numChars);
                    }
                    while (PipeStream.IsConnected && !PipeStream.IsMessageComplete); // 没有收到完整消息
                    // A read that yields no text, for example zero bytes when the client goes
                    // away, skips dispatch and no reply is sent; the outer loop then rechecks
                    // IsConnected.
                    if(string.IsNullOrWhiteSpace(builder))
                    {
                        // 客户端与服务端断开连接，收到的消息为空：此时客户端和服务端还是处于已连接状态
                    }
                    else
                    {
                        // For the password command only the command name is logged, so the message
                        // payload is kept out of the log.
                        RPALog.Info("接收robot管道客户端消息: " + (builder.Contains("\"sendPasswordOfWin\"") ? "sendPasswordOfWin" : builder));
                        request = builder.FromJson<IBotRequestModel>();
                        // The parameter object is turned back into a JSON string so the dialog
                        // branches below can deserialize it into their own typed parameter
                        // classes.
                        string parameter = JsonConvert.SerializeObject(request.parameter_object);
                        IBotResponseModel response = null;
                        // Matching is exact and case sensitive. A command that matches no branch
                        // leaves response null, so no reply is written, although builder is still
                        // cleared.
                        if("getObjectOfWin".Equals(request.command))
                        {
                            // Each UI automation handler is built from the whole request and
                            // produces the complete response itself, including serial numbers and
                            // status.
                            response = new GetWindow0190(request).WindowExist();
                        }
                        else if ("clickElementOfWin".Equals(request.command))
                        {
                            response = new ClickElement0191(request).DoClick();
                        }
                        else if ("mouseHoverOverElementOfWin".Equals(request.command))
                        {
                            response = new MouseHoverOverElementOfWin0192(request).MoveToHover();
                        }
                        else if ("sendKeysOfWin".Equals(request.command))
                        {
                            response = new SendKeysOfWin0193(request).SendText();
                        }
                        else if ("setDropDownListBoxOfWin".Equals(request.command))
                        {
                            response = new SetDropDownListBoxOfWin0194(request).DropItemSelect();
                        }
                        else if ("setCheckBoxOfWin".Equals(request.command))
                        {
                            response = new SetCheckBoxOfWin0195(request).DoCheck();
                        }
                        else if ("elementDragAndDropOfWin".Equals(request.command))
                        {
                            response = new ElementDragAndDropOfWin0196(request).StartDragDrop();       
                        }
                        else if ("waitElementOfWin".Equals(request.command))
                        {
                            response = new WaitElementOfWin0197(request).Wait();
                        }
                        else if ("sendPasswordOfWin".Equals(request.command))
                        {
                            response = new SendPasswordOfWin0198(request).SendPassword();
                        }
                        else if ("setElementValueOfWin".Equals(request.command))
                        {
                            response = new SetElementValueOfWin0199(request).SetValue();
                        }
                        else if ("getElementObjectOfWin".Equals(request.command))
                        {
                            response = new GetElementObjectOfWin0200(request).GetElementObject();
                        }
                        else if ("getListOfSimilarElementOfWin".Equals(request.command))
                        {
                            response = new GetListOfSimilarElementOfWin0201(request).GetListOfSimilarElement();
                        }
                        else if ("getAssociatedElementOfWin".Equals(request.command))
                        {
                            response = new GetAssociatedElementOfWin0202(request).GetAssociatedElement();
                        }
                        else if ("getWinformInfoOfWin".Equals(request.command))
                        {
                            response = new GetWinformInfoOfWin0203(request).GetWinformInfo();
                        }
                        else if ("activateWinformOfWin".Equals(request.command))
                        {
                            response = new ActivateWinformOfWin0204(request).Activate();
                        }
                        else if ("setWinformStatusOfWin".Equals(request.command))
                        {
                            response = new SetWinformStatusOfWin0205(request).SetState();
                        }
                        else if ("setWinformDisplayOfWin".Equals(request.command))
                        {
                            response = new SetWinformDisplayOfWin0206(request).SetVisible();
                        }
                        else if ("moveWinformPositionOfWin".Equals(request.command))
                        {
                            response = new MoveWinformPositionOfWin0207(request).Move();
                        }
                        else if ("resizeWindowOfWin".Equals(request.command))
                        {
                            response = new ResizeWindowOfWin0208(request).Resize();
                        }
                        else if ("closeWindowOfWin".Equals(request.command))
                        {
                            response = new CloseWindowOfWin0209(request).CloseWindow();
                        }
                        else if ("elementScreenshotOfWin".Equals(request.command))
                        {
                            // Only this handler also receives the screenshot folder.
                            response = new ElementScreenshotOfWin0210(request,this.ScreenshotPath).GetScreenShot();
                        }
                        else if ("getElementInfoOfWin".Equals(request.command))
                        {
                            response = new GetElementInfoOfWin0211(request).GetElementInfo();
                        }
                        else if ("getElementPositionOfWin".Equals(request.command))
                        {
                            response = new GetElementPositionOfWin0212(request).GetElementPosition();
                        }
                        else if ("getDropDownBoxOptionsOfWin".Equals(request.command))
                        {
                            response = new GetDropDownBoxOptionsOfWin0213(request).GetDropItems();
                        }
                        else if ("getSelectedContentOfWin".Equals(request.command))
                        {
                            response = new GetSelectedContentOfWin0214(request).GetSelectedText();
                        }
                        else if ("runDosCommand".Equals(request.command))
                        {
                            // Like the automation handlers, the command and open handlers take the
                            // whole request and return the full response.
                            response = new RunDosCommand0226(request).Execute();
                        }
                        else if ("runOrOpen".Equals(request.command))
                        {
                            response = new RunOrOpen0227(request).Execute();
                        }
                        else if (request.command.Equals("getSystemFolder"))
                        {
                            GetFolderPathRequestParameter getFolderPath = parameter.FromJson<GetFolderPathRequestParameter>();
                            GetSystemFolder folder = new GetSystemFolder(getFolderPath.systemFolderName);
                            response = folder.GetBotResponseModel(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("openInfoDialog"))
                        {
                            OpenDialogRequestParameter openDialog = parameter.FromJson<OpenDialogRequestParameter>();
                            OpenInfoDialog openInfoDialog = null;
                            // A timeout string that does not parse as an integer becomes 0; for
                            // example "30" gives 30, while "abc" or a missing value gives 0.
                            if (int.TryParse(openDialog.timeout, out int timeout))
                            {
                                openInfoDialog = new OpenInfoDialog(openDialog.title, openDialog.context, openDialog.button, openDialog.defaultButton, openDialog.autoClick, timeout);
                            }
                            else
                            {
                                openInfoDialog = new OpenInfoDialog(openDialog.title, openDialog.context, openDialog.button, openDialog.defaultButton, openDialog.autoClick, 0);
                            }
                            response = openInfoDialog.GetBotResponseModel(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("openInputDialog"))
                        {
                            InputDialogRequestParameter openInputDialogParam = parameter.FromJson<InputDialogRequestParameter>();
                            OpenInputDialog openInputDialog = new OpenInputDialog(openInputDialogParam.dialogType, openInputDialogParam.title, openInputDialogParam.instruction, openInputDialogParam.defaultValue);
                            response = openInputDialog.GetBotResponseModel(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("openChooseDialog"))
                        {
                            ChooseDialogRequestParameter openChooseDialogParam = parameter.FromJson<ChooseDialogRequestParameter>();
                            OpenChooseDialog openChooseDialog = new OpenChooseDialog(openChooseDialogParam.dialogType, openChooseDialogParam.title, openChooseDialogParam.chooseType, openChooseDialogParam.chooseList, openChooseDialogParam.defaultChooseFirst, openChooseDialogParam.instruction);
                            response = openChooseDialog.GetBotResponseModel(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("openSelectFolderDialog"))
                        {
                            SelectFolderDialogRequestParameter openSelectFolderParam = parameter.FromJson<SelectFolderDialogRequestParameter>();
                            // The folder and file dialogs both receive the same delegate given to
                            // the constructor.
                            OpenSelectFolderDialog openSelectFolder = new OpenSelectFolderDialog(openSelectFolderParam.title, openSelectFolderParam.defaultPath, chooseFolderEvent);
                            response = openSelectFolder.GetBotResponseModel(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("openSelectFileDialog"))
                        {
                            SelectFileDialogRequestParameter openSelectFileParam = parameter.FromJson<SelectFileDialogRequestParameter>();
                            OpenSelectFileDialog openSelectFile = new OpenSelectFileDialog(openSelectFileParam.title, openSelectFileParam.fileType, openSelectFileParam.multiSelect, openSelectFileParam.checkFileExist, openSelectFileParam.defaultPath, chooseFolderEvent);
                            response = openSelectFile.GetBotResponseModel(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("getSelectedFilesOrFoldersList"))
                        {
                            SelectedFilesOrFolderListRequestParameter getSelectedFilesOrFolderListParam = parameter.FromJson<SelectedFilesOrFolderListRequestParameter>();
                            GetSelectedFilesOrFoldersList getSelectedFilesOrFolderList = new GetSelectedFilesOrFoldersList(getSelectedFilesOrFolderListParam.findType);
                            response = getSelectedFilesOrFolderList.GetBotResponseModel(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("alerts"))
                        {
                            // The operation field decides how the alert is built: 0 reads the full
                            // alert parameters, 1 builds one with -1 placeholders and an empty
                            // message.
                            var operation = parameter.GetFieldValue<int>("operation");
                            MessageNotify messageNotify = null;
                            if (operation == 0)
                            {
                                AlertsParameter alertsParameter = parameter.FromJson<AlertsParameter>();
                                messageNotify = new MessageNotify(alertsParameter.operation, alertsParameter.messageType, alertsParameter.messageLocation, alertsParameter.message, alertsParameter.shutdownTimeout);
                            }
                            else if (operation == 1)
                            {
                                messageNotify = new MessageNotify(operation, -1, -1, "", -1);
                            }
                            
                            // clientType is passed along so the alert form can depend on which
                            // client is running.
                            response = messageNotify.ShowAlertsForm(request.command, request.version, request.request_serial_no, clientType);
                        }
                        else if (request.command.Equals("saveStorage"))
                        {
                            string param = request.parameter_object.ToString();
                            //接收到的字符串在序列化会自动转义，导致反序列化解析报错，所以不直接使用CustomDataModel接收参数
                            var data = param.FromJson<CustomDataModel>();
                            // The storage file path comes from the constructor; saving and
                            // querying both go through the same business class with the parsed
                            // model.
                            response = new CustomDataBLL(data, DbFilePath).SaveCustomData(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("queryStorage"))
                        {
                            string param = request.parameter_object.ToString();
                            //接收到的字符串在序列化会自动转义，导致反序列化解析报错，所以不直接使用CustomDataModel接收参数
                            var data = param.FromJson<CustomDataModel>();
                            response = new CustomDataBLL(data, DbFilePath).QueryCustomData(request.command, request.version, request.request_serial_no);
                        }
                        else if (request.command.Equals("deductionFeeOfPerUse"))
                        {
                            string param = request.parameter_object.ToString();
                            // appId is read from the raw parameter JSON; if the field is absent,
                            // null is passed on to the fee service.
                            var info = JObject.Parse(param);
                            var appId = info.Value<string>("appId");
                            response = new FeeBLL(ServiceUrl).DeductionFee(request.command, request.version, request.request_serial_no,appId,Token);
                        }
                        else if(request.command.Equals("getAppOrderInfo"))
                        {
                            string param = request.parameter_object.ToString();
                            var info = JObject.Parse(param);
                            var appId = info.Value<string>("appId");
                            // Uses the same ServiceUrl and Token properties as the fee command.
                            response = new ApplicationBLL(ServiceUrl).GetApplicationOrderReleaseInfo(request.command, request.version,request.request_serial_no, appId, Token);
                        }
                        else if (request.command.Equals("jumpToRecharge"))
                        {
                            // The script is queued without waiting for it, and the reply below is
                            // built no matter what the script does.
                            webView.ExecuteScriptAsync("JSBridge.callJsApi('JumpToRecharge','去充值');");
                            string param = request.parameter_object.ToString();

                            // The reply always reports status 1 with a fixed reason text, so the
                            // client treats this command as a failure after the recharge page has
                            // been opened.
                            response = new IBotResponseModel()
                            {
                                command = request.command,
                                version = request.version,
                                type = 1,
                                request_serial_no = request.request_serial_no,
                                result_serial_no = Guid.NewGuid().ToString(),
                                result_status=1,
                                result_status_reason= "余额不足,请充值"
                            };
                        }
                        else if (request.command.Equals("activateWindowByHwnd"))
                        {
                            string param = request.parameter_object.ToString();
                            // The window handle is read as an int from the parameter field hwnd.
                            var hwnd = JObject.Parse(param).Value<int>("hwnd");
                            var result = Win32Helper.SetForegroundWindow(hwnd);
                           
                            // Status follows the Win32 call: true gives 0 with a success reason,
                            // false gives 1.
                            response = new IBotResponseModel()
                            {
                                command = request.command,
                                version = request.version,
                                type = 1,
                                request_serial_no = request.request_serial_no,
                                result_serial_no = Guid.NewGuid().ToString(),
                                result_status = result?0:1,
                                result_status_reason = result?"成功":"失败"
                            };
                        }

                        if (response != null)
                        {
                            // The reply is encoded as UTF-8 and also logged in full.
                            Byte[] responseBytes = encoder.GetBytes(response.ToJson());
                            RPALog.Info("robot管道回写客户端:" + response.ToJson());
                            // The lock keeps this write from overlapping with other replies; if
                            // the client has already gone, the reply is silently dropped.
                            lock (writeLock)
                            {
                                if(PipeStream.IsConnected)
                                {
                                    // In message mode one Write reaches the client as one message,
                                    // so the client can read whole replies the same way the server
                                    // reads requests.
                                    PipeStream.Write(responseBytes, 0, responseBytes.Length);
                                }                               
                            }
                        }
                        
                        builder = string.Empty;
                    }
                   
                }
                catch (Exception ex)
                {
                    // Any exception from reading, parsing or a handler ends up here; the
                    // connection is kept and the loop continues.
                    RPALog.Error("robot管道读取消息报错:" + ex.Message +"\r\n"+ex.StackTrace, ex);
                    // The error reply has the same shape as a normal reply, with status 1 and the
                    // exception message as its reason.
                    Byte[] bError = encoder.GetBytes(new IBotResponseModel() { command = request?.command, version = request?.version, type = 1, request_serial_no = request?.request_serial_no, result_serial_no = Guid.NewGuid().ToString(), result_status = 1, result_status_reason = ex.Message }.ToJson());
                    lock (writeLock)
                    {
                        // When the failure came from a broken pipe, IsConnected is false, nothing
                        // is written, and the outer loop ends.
                        if (PipeStream.IsConnected)
                        {
                            PipeStream.Write(bError, 0, bError.Length);
                        }
                    }
                    // Clearing the text means a bad message is not carried over into the next one.
                    builder = string.Empty;
                }
            }
        }

        /// <summary>
        /// 断开客户端
        /// </summary>
        public void PipeDisconnect()
        {
            // Does nothing before the first client connects, because PipeStream is still null
            // then; after a disconnect the read loop's IsConnected check fails.
            if (PipeStream != null)
            {
                if (PipeStream.IsConnected)
                {
                    PipeStream.Disconnect();
                }
            }
        }

        /// <summary>
        /// 关闭管道及管道内数据源
        /// </summary>
        public void PipeClose()
        {
            // Like the other cleanup methods, it reaches only the connected stream and not one
            // that is still waiting for a client.
            if (PipeStream != null)
            {
                PipeStream.Close();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Disposes only the stream published by ConnectCallback; a stream still waiting for a
            // connection is not referenced here.
            if (PipeStream != null)
            {
                PipeStream.Dispose();
            }
        }
    }
    
}
