using Newtonsoft.Json.Linq;
using SHDocVw;
using Shell32;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    public class GetSelectedContentOfWin0214 : BaseInstruction
    {

        /// <summary>
        /// 执行粘贴操作
        /// </summary>
        private const int WM_PASTE = 0x0302;

        /// <summary>
        /// 执行复制操作
        /// </summary>
        private const int WM_COPY = 0x0301;

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        public GetSelectedContentOfWin0214(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        public IBotResponseModel GetSelectedText()
        {
            IBotResponseModel response = new IBotResponseModel();
            response.command = request.command;
            response.version = request.version;
            response.type = 1;
            response.request_serial_no = request.request_serial_no;
            response.result_serial_no = Guid.NewGuid().ToString();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // The optional delay gives the user or the target application time to settle before
            // copying.
            int waitingTime = parameters["waitingTime"].Value<int>();
            if (waitingTime > 0)
            {
                System.Threading.Thread.Sleep(waitingTime);
            }

            // Ctrl+C goes to whichever window has focus, so the selection must be in the
            // foreground window.
            System.Windows.Forms.SendKeys.SendWait("^c"); //发送CTRL+C	

            // Gives the target application time to put the copied text on the clipboard.
            System.Threading.Thread.Sleep(100); //增加100ms延时 
            string content = string.Empty;
            // The Clipboard API requires an STA thread, so the read runs on a dedicated STA
            // thread. A clipboard that another application holds open makes the read throw;
            // content is then null.
            Thread readThread = new Thread(() => {
                try
                {
                    content = Clipboard.GetText(TextDataFormat.Text);
                }
                catch (ExternalException)
                {
                    content = null;
                }
            });
            readThread.SetApartmentState(ApartmentState.STA);
            readThread.Start();
            int i = 0;
            // Waits up to about 1 second for the read. An empty clipboard gives an empty string
            // with status 0; a read that failed or has not finished gives status 1.
            while (i < 10 && readThread.IsAlive)
            {
                i++;
                Thread.Sleep(100);
            }
            if (!readThread.Join(0) || content == null)
            {
                response.result_status = 1;
                response.result_status_reason = "读取剪贴板失败";
                return response;
            }
            dic.Add("selectContent", content);
            response.parameter_object = dic;
            response.result_status = 0;
            response.result_status_reason = "success";
            return response;
        }
    }
}
