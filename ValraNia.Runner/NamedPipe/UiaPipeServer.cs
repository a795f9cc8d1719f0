/*
 * Serves one client on a message-mode named pipe and relays each JSON request it receives to a
 * browser bridge pipe, then writes the bridge's reply back. The constructor starts an asynchronous
 * wait, and ConnectCallback then runs the read loop for as long as the client stays connected.
 * Before it relays the first openBrowser or getOpenedBrowser command, it checks that a chrome
 * process is running, that the extension is installed and that the bridge answers. If any of these
 * checks fails, StopEvent is raised and the loop ends. Bridge connection errors and handler
 * exceptions are sent back to the client as the reply text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Xml;
using ValraNia.Runner.Delegate;
using ValraNia.Utils.Log;

namespace ValraNia.Runner.NamedPipe
{
    /// <summary>
    /// Uia 管道服务端类
    /// 打开、详细属性取值
    /// </summary>
    class UiaPipeServer:IDisposable
    {
        public String PipeName { get; private set; }
        public NamedPipeServerStream PipeStream { get; private set; }
        /// <summary>
        /// Raised with a reason text when the browser, extension or bridge check fails, and the
        /// read loop returns right after.
        /// </summary>
        public event StopRunDelegate StopEvent;
        /// <summary>
        /// Cleared only after all three checks pass; a failing check returns first and leaves it
        /// set.
        /// </summary>
        private bool isFirstMsg = true; //是否第一次消息
        public UiaPipeServer(string name)
        {
            PipeName = name;
            // The constructor returns at once, and the connection is handled on the callback's
            // thread.
            BeginWaitForConnection();
        }


        private void BeginWaitForConnection()
        {
            NamedPipeServerStream pipeStream = null;
            IAsyncResult result = null;

            try
            {
                // Allows up to 10 server instances of this name and uses message transmission with
                // 1 KiB in and out buffers. Asynchronous mode is what lets BeginWaitForConnection
                // be used.
                pipeStream = new NamedPipeServerStream(PipeName, PipeDirection.InOut, 10,
                                               PipeTransmissionMode.Message,
                                               PipeOptions.Asynchronous,
                                               0x400, 0x400);

                result = pipeStream.BeginWaitForConnection(ConnectCallback, pipeStream);
            }
            catch (Exception ex)
            {
                // The failure is logged and the stream is released; no further connection is
                // awaited after this.
                RPALog.Error("BeginWaitForConnection：" + ex, null);
                if (result != null)
                {
                    pipeStream.EndWaitForConnection(result);
                }
                if (pipeStream != null)
                {
                    pipeStream.Dispose();
                }

            }
        }

        /// <summary>
        /// Runs once the client connects and keeps reading on this thread until it disconnects.
        /// BeginWaitForConnection is called only from the constructor, so later clients are not
        /// served.
        /// </summary>
        private void ConnectCallback(IAsyncResult asyncResult)
        {
            if (PipeStream != null)
            {
                PipeStream = null;
            }
             
            // The server stream passed as the async state becomes PipeStream, which the read loop
            // and the disconnect and close methods all use.
            PipeStream = asyncResult.AsyncState as NamedPipeServerStream;
            PipeStream.EndWaitForConnection(asyncResult);

            // One Decoder is kept for the whole connection, so a multi-byte UTF-8 character split
            // across two reads still decodes correctly.
            Decoder decoder = UTF8Encoding.UTF8.GetDecoder();
            UTF8Encoding encoder = new UTF8Encoding();
            // Each read takes up to 0xF000 (61440) bytes, so a longer message arrives over several
            // reads and is joined in dataString.
            byte[] buffer = new byte[0xF000];
            char[] charBuffer = new char[0xF000];
            int bufferLength;
            string dataString = string.Empty;

            // A read that returns 0 bytes still ends with IsMessageComplete, so the empty string is
            // skipped and IsConnected is checked again. Each message is handled in its own try, so
            // one failing message is answered with the error and the next one is read.
            while (PipeStream.IsConnected)
            {
                try
                {
                    do
                    {
                        bufferLength = this.PipeStream.Read(buffer, 0, buffer.Length);
                        int length = decoder.GetChars(buffer, 0, bufferLength, charBuffer, 0);
                        dataString += new string(charBuffer, 0, length);
                    } while (PipeStream.IsConnected && !PipeStream.IsMessageComplete);

                    if (string.IsNullOrWhiteSpace(dataString))
                    {
                        continue;
                    }

                    RPALog.Info("接收uia管道客户端消息: " + dataString);
                    // Input that is not a JSON object leaves jObj null, and the
                    // NullReferenceException on the next line is answered through the catch
                    // below.
                    JObject jObj = JsonConvert.DeserializeObject(dataString) as JObject;
                    string cmd = jObj["command"].ToString();
                    if (cmd.Equals("openBrowser") || cmd.Equals("getOpenedBrowser"))
                    {
                        
                        if(isFirstMsg) //第一次点击时进行Chrome扩展校验
                        {
                            // As long as no "chrome" process exists, Chrome is launched again every
                            // second; if it cannot be launched the run stops and this client gets no
                            // reply.
                            while (!IsChromeOn()) {
                                if (!OpenBrowser()) {
                                    StopEvent("Chrome浏览器未找到");
                                    return;
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                            // The extension id comes from the CrxId app setting. If the extension
                            // is missing or was removed by hand, the user is told, StopEvent fires
                            // and the bundled installer under support\ChromeInstall is started.
                            string crxId = System.Configuration.ConfigurationManager.AppSettings["CrxId"].ToString();
                            Utils.BrowserExtension.ChromeEx chromeEx = new Utils.BrowserExtension.ChromeEx();
                            if (!chromeEx.CheckChromeExtensionInstalled(crxId) || chromeEx.IsCrxRemovedByManual(crxId)) {
                                System.Windows.Forms.MessageBox.Show("你还未安装Chrome浏览器自动化插件,请先安装插件再运行应用!","插件提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.ServiceNotification);
                                StopEvent("Chrome插件未安装");
                                string installPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "support\\ChromeInstall\\ValraNia.ChromeBridge.Installer.exe");
                                Process.Start(installPath);
                                return;
                            }

                          

                            bool isBridgeOn = false;
                            // Polls the bridge up to 10 times, one second apart, so the user can
                            // wait about ten seconds before the prompt appears.
                            for (int i = 0; i < 10; i++)
                            {
                                if (!chromeEx.IsChromeBridgeOn()) 
                                    System.Threading.Thread.Sleep(1000);
                                else
                                {
                                    isBridgeOn = true;
                                    break;
                                }
                            }
                            if (!isBridgeOn)
                            {
                                // After this prompt, a modal dialog with the steps is shown, and
                                // the run is stopped once it closes.
                                System.Windows.Forms.MessageBox.Show("Chrome插件还未启动,请先开启Chrome插件再运行应用!", "插件提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.ServiceNotification);
                                using (var openChromeBridgeSteps = new OpenChromeBridgeSteps())
                                {
                                    openChromeBridgeSteps.ShowDialog();
                                }
                                StopEvent("Chrome插件未启动");
                                return;
                            }

                            isFirstMsg = false;

                        }

                        // The message is rewritten only when the request carries toolbarHeight;
                        // other commands are relayed as received. If parameter_object is missing,
                        // this line throws and the catch answers the client.
                        if (jObj["parameter_object"]["toolbarHeight"] != null)//重新计算浏览器顶部栏高度
                        {
                            int topBarHeight = ValraNia.Selector.Utils.Chrome.GetTopBarHeight();
                            Console.WriteLine(topBarHeight);
                            jObj["parameter_object"]["toolbarHeight"] = topBarHeight;
                            dataString = JsonConvert.SerializeObject(jObj, Newtonsoft.Json.Formatting.Indented,
                                                                        new JsonSerializerSettings
                                                                        {
                                                                            StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
                                                                        });
                        }

                    }

                    // Every message is relayed, whatever its command, and an empty or blank reply
                    // sends nothing back.
                    string reply = SendMessageToApp(dataString);
                    if (!string.IsNullOrWhiteSpace(reply))
                    {
                        byte[] msgByte = encoder.GetBytes(reply);

                        if (PipeStream.IsConnected)
                        {
                            PipeStream.Write(msgByte, 0, msgByte.Length);
                            RPALog.Info("uia_pip管道服务端返回给python数据：" + reply);
                        }

                    }
                    // Cleared after each message so the next read starts a new one.
                    dataString = string.Empty;
                }
                catch (Exception ex)
                {
                    RPALog.Error("uia管道读取消息报错:" + ex.Message + "\r\n" + ex.StackTrace,ex);
                    // The error text goes back as the reply, as a failed bridge connection does.
                    byte[] errByte = encoder.GetBytes("uia管道读取消息报错:" + ex.Message);
                    if (PipeStream.IsConnected)
                    {
                        PipeStream.Write(errByte, 0, errByte.Length);
                    }
                    dataString = string.Empty;
                }
            }

        }

        /// <summary>
        /// 向ChromeBridge管道发送消息
        /// </summary>
        private string SendMessageToApp(string msg)
        {
            string reply = string.Empty;
            string chromePipeName = "ChromeBridge6a1d7898c48a05e807413cf6ce517aac";
            // A new client connection is opened for every relayed message and closed once its
            // reply has been read.
            NamedPipeClientStream bridgePipe = new NamedPipeClientStream(".", chromePipeName, PipeDirection.InOut, PipeOptions.None, System.Security.Principal.TokenImpersonationLevel.None);
            
            if (!bridgePipe.IsConnected)
            {
                try
                {
                    // Waits up to one second; a timeout or IO error is returned as error text,
                    // which the caller then sends to the client as the reply.
                    bridgePipe.Connect(1000);
                }
                catch (IOException ioe)
                {
                    RPALog.Error("连接ChromeBridge管道服务端报错:" + ioe.Message + "\r\n" + ioe.StackTrace, ioe);
                    return "管道连接异常:" + ioe.Message;
                }
                catch (TimeoutException te)
                {
                    RPALog.Error("连接ChromeBridge管道服务端报错:" + te.Message + "\r\n" + te.StackTrace, te);
                    bridgePipe.Dispose();
                    return "管道连接异常:" + te.Message;
                }
            }
            UTF8Encoding encoder = new UTF8Encoding();
            byte[] msgByte = encoder.GetBytes(msg);
            bridgePipe.Write(msgByte, 0, msgByte.Length);
            // Reply buffers hold 0x100000 (1 MiB) bytes, larger than the 0xF000 buffers used for
            // requests.
            byte[] buffer = new byte[0x100000];

            char[] charBuffer = new char[0x100000];
            Decoder decoder = UTF8Encoding.UTF8.GetDecoder();
            // The reply is read in message mode until the whole message has arrived, as the read
            // loop above does.
            bridgePipe.ReadMode = PipeTransmissionMode.Message;
            do
            {
                int bufferLength = bridgePipe.Read(buffer, 0, buffer.Length);
                int length = decoder.GetChars(buffer, 0, bufferLength, charBuffer, 0);
                reply += new string(charBuffer, 0, length);
            } while (bridgePipe.IsConnected && !bridgePipe.IsMessageComplete);
            bridgePipe.Close();
            bridgePipe.Dispose();
            return reply;
        }

        /// <summary>
        /// Ends the client's connection only while it is connected; the read loop's IsConnected
        /// check then stops the loop.
        /// </summary>
        public void PipeDisconnect()
        {
            if(PipeStream != null)
            {
                if (PipeStream.IsConnected)
                {
                    PipeStream.Disconnect();
                }
            }
        }

        public void PipeClose()
        {
            if(PipeStream != null)
            {
                PipeStream.Close();
            }
        }


        public void Dispose()
        {
            if(PipeStream != null)
            {
                PipeStream.Dispose();
            }
        }

        /// <summary>
        /// 打开浏览器
        /// </summary>
        private bool OpenBrowser()
        {
            try
            {
                // A missing or empty path shows a message box naming it and returns false, and the
                // caller then stops the run.
                string chromeExePath = GetChromeExePath();
                if (!File.Exists(chromeExePath)) 
                {
                    System.Windows.Forms.MessageBox.Show(chromeExePath + "不存在", "打开Chrome异常", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }

                // This only starts the process; the caller checks IsChromeOn once a second until a
                // chrome process appears.
                Process.Start(chromeExePath);
            }
            catch (Exception ex)
            {
                RPALog.Error("启动Chorme浏览器异常:" + ex.ToString(), null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取Chrome exe path
        /// </summary>
        private string GetChromeExePath()
        {
            string value = string.Empty;

            // Looks under HKEY_CLASSES_ROOT for key names that contain CHROMEHTML in any letter
            // case.
            List<string> subItems = Microsoft.Win32.Registry.ClassesRoot.GetSubKeyNames().ToList<string>().Where<string>(p => p.ToUpper().Contains("CHROMEHTML")).ToList<string>();
            if (subItems != null && subItems.Count > 0)
            {
                for (int i = 0; i < subItems.Count; i++)
                {
                    value = Microsoft.Win32.Registry.GetValue("HKEY_CLASSES_ROOT\\" + subItems[i] + "\\DefaultIcon", null, null) as string;
                    if (value != null)
                    {
                        // DefaultIcon holds "path,index": for "C:\x\app.exe,0" the part before the
                        // comma is taken, and a value with no comma gives null.
                        string[] strArray = value.Split(new char[] { ',' });
                        value = (strArray.Length >= 2) ? strArray[0] : null;
                        if (File.Exists(value))
                        {
                            // Stops at the first path that exists. If none exists, the last value
                            // tried is returned, or an empty string when no key matched.
                            break;
                        }
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Set through CommitProcessId and read by KillProcess.
        /// </summary>
        private int processId = 0;

        private void KillProcess()
        {
            var process = Process.GetProcessById(processId);
            if (process != null)
            {
                try
                {
                    process.Kill();
                }
                catch (Exception ex)
                {

                    RPALog.Error("杀进程异常:" + ex.ToString(), null);
                }
            }
        }

        public void CommitProcessId(int _processId)
        {
            processId = _processId;
        }


        /// <summary>
        /// 判断谷歌浏览器是否打开
        /// </summary>
        private bool IsChromeOn()
        {
            // True as soon as any process named chrome exists, whoever started it.
            System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName("chrome");
            if (ps != null && ps.Length > 0)
            {
                return true;
            }
            return false;
        }
    }
}
