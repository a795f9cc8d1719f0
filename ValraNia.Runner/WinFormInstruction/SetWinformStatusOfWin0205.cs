using Newtonsoft.Json.Linq;
using System;
using System.Windows.Automation;
using ValraNia.Models;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0205.设置窗体状态
    /// </summary>
    public class SetWinformStatusOfWin0205 : BaseInstruction
    {
        public SetWinformStatusOfWin0205(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Maximizes (winformStatus 0), minimizes (1) or restores (2) the window with the
        /// matching WM_SYSCOMMAND.
        /// </summary>
        public IBotResponseModel SetState()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            AutomationElement mainWindow = GetMainWindowByParameters();
            if (mainWindow == null)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "设置窗口状态失败:未能找到窗口";
                return responseData;
            }
            int winformStatus = parameters["winformStatus"].Value<int>();
            // Any winformStatus other than 0 or 1, for example 5, restores the window.
            int command = winformStatus == 0 ? SC_MAXIMIZE : winformStatus == 1 ? SC_MINIMIZE : SC_RESTORE;
            // The message's result is not read, so success is reported whenever the window is
            // found.
            SendMessage((IntPtr)mainWindow.Current.NativeWindowHandle, WM_SYSCOMMAND, command, 0);
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
