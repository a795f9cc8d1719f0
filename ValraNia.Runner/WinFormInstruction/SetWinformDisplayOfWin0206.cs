using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using ValraNia.Models;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0206.设置窗体显示
    /// </summary>
    public class SetWinformDisplayOfWin0206 : BaseInstruction
    {
        /// <summary>
        /// These are the Win32 ShowWindow commands. SW_SHOW activates the window and shows it at
        /// its current size and position.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public SetWinformDisplayOfWin0206(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Shows (winformDisplay 1) or hides (0) the window.
        /// </summary>
        public IBotResponseModel SetVisible()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            // A hidden window is only found again by its handle (getWinformType 3).
            AutomationElement mainWindow = GetMainWindowByParameters();
            if (mainWindow == null)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "设置窗口显示失败:未能找到窗口";
                return responseData;
            }
            // Any winformDisplay other than 1, for example 2, hides the window.
            int winformDisplay = parameters["winformDisplay"].Value<int>();
            // ShowWindow's return value tells whether the window was visible before, not whether
            // the call worked, so it is not read and the status is 0 whenever the window is found.
            ShowWindow((IntPtr)mainWindow.Current.NativeWindowHandle, winformDisplay == 1 ? SW_SHOW : SW_HIDE);
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
