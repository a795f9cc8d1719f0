using System;
using System.Windows.Automation;
using ValraNia.Models;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0209.关闭窗口
    /// </summary>
    public class CloseWindowOfWin0209 : BaseInstruction
    {
        public CloseWindowOfWin0209(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Sends the window SC_CLOSE, as its close button does. SendMessage waits until the window
        /// has handled it, so a "save changes?" prompt of the window holds the step.
        /// </summary>
        public IBotResponseModel CloseWindow()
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
                responseData.result_status_reason = "关闭窗口失败:未能找到窗口";
                return responseData;
            }
            SendMessage((IntPtr)mainWindow.Current.NativeWindowHandle, WM_SYSCOMMAND, SC_CLOSE, 0);
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
