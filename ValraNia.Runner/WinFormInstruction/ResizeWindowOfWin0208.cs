using System;
using System.Windows.Automation;

using Newtonsoft.Json.Linq;
using ValraNia.Models;
using ValraNia.Selector;
using System.Windows;
using System.Runtime.InteropServices;


namespace ValraNia.Runner.WinFormInstruction
{
    public class ResizeWindowOfWin0208 : BaseInstruction
    {
        [DllImport("user32.dll")] private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndlnsertAfter, int X, int Y, int cx, int cy, uint Flags);
        private const int HWND_TOP = 0;
        private const int HWND_BOTTOM = 1;
        private const int HWND_TOPMOST = -1;
        private const int HWND_NOTOPMOST = -2;
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_NOREDRAW = 0x0008;
        private const int SWP_NOACTIVATE = 10;
        private const int SWP_FRAMECHANGED = 20;
        private const int SWP_SHOWWINDOW = 40;
        private const int SWP_HIDEWINDOW = 80;

        public ResizeWindowOfWin0208(IBotRequestModel request)
        {
            this.request = request;
            this.parameters = this.request.parameter_object;
        }
        public IBotResponseModel Resize() {
            IBotResponseModel response = new IBotResponseModel();
            response.command = request.command;
            response.version = request.version;
            response.type = 1;
            response.request_serial_no = request.request_serial_no;
            response.result_serial_no = Guid.NewGuid().ToString();
            AutomationElement win = GetMainWindowByParameters();
            // Both sizes are read before the window check, so a missing parameter throws even when
            // no window is found.
            int newWidth = parameters["newWidth"].Value<int>();
            int newHeight = parameters["newHeight"].Value<int>();
            if (win != null)
            {
                // The window is activated before resizing so it comes to the front.
                ActivateWindow(win);
                // SWP_NOMOVE keeps the current position; X and Y are ignored, and only the width
                // and height in pixels change. The result of SetWindowPos is not checked, so
                // success is reported whenever the window was found.
                SetWindowPos((IntPtr)win.Current.NativeWindowHandle, (IntPtr)HWND_TOP, 0, 0, newWidth, newHeight, SWP_NOMOVE);
                response.result_status = 0;
                response.result_status_reason = "success";

            }
            else {
                response.result_status = 1;
                response.result_status_reason = "设置窗口大小失败:未能找到窗口";

            }
            return response;
        }



    }
}
