using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using ValraNia.BLL.Global;
using ValraNia.Models;
using ValraNia.Utils;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0207.设置窗体位置
    /// </summary>
    public class MoveWinformPositionOfWin0207 : BaseInstruction
    {
        #region windows API
        ///<summary>
        /// Sets the size, position and Z order of a child, pop-up, or top
        /// -level window. These windows are ordered according to their appearance
        /// on the screen. The topmost window receives the highest rank and is
        /// the first window in the Z order.
        /// </summary>
        /// <param name="hWnd">Handle to the window</param>
        /// <param name="hWndlnsertAfter">Placement-order handle</param>
        /// <param name="X">Specifies the new position of the left side of the window</param>
        /// <param name="Y">Specifies the new position of the top of the window</param>
        /// <param name="cx">Specifies the new width of the window</param>
        /// <param name="cy">Specifies the new height of the window</param>
        /// <param name="Flags">Window sizing and positioning flags</param>
        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(
            IntPtr hWnd,
            IntPtr hWndlnsertAfter,
            int X,
            int Y,
            int cx,
            int cy,
            uint Flags);
        //定义API函数的相关参数
        private const int HWND_TOP = 0;        //将窗口置于Z序的顶部
        private const int HWND_BOTTOM = 1;        //将窗口置于Z序的底部。
        private const int HWND_TOPMOST = -1;   //将窗口置于所有非顶层窗口的上面
        private const int HWND_NOTOPMOST = -2;   //将窗口置于所有非置顶窗口的顶部
        private const int SWP_NOSIZE = 0x0001; //忽略cx、cy参数，保持大小不变
        private const int SWP_NOMOVE = 0x0002; //忽略X和Y参数，保持位置不变
        /// <summary>
        /// These SWP_ and HWND_ values are passed straight to SetWindowPos as its flags and
        /// insert-after handle.
        /// </summary>
        private const int SWP_NOZORDER = 0x0004;  //保留为WND
        private const int SWP_NOREDRAW = 0x0008;  //不重画改变的内容
        private const int SWP_NOACTIVATE = 10; //不激活窗口
        private const int SWP_FRAMECHANGED = 20; /* 给窗口architecture发送WM_NCCALCSIZE消息，即使窗口尺寸没有改变也发送 */
        private const int SWP_SHOWWINDOW = 40;  //显示窗口
        private const int SWP_HIDEWINDOW = 80; //隐藏窗口
        #endregion

        public MoveWinformPositionOfWin0207(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// 设置窗口位置
        /// </summary>
        /// <returns></returns>
        public IBotResponseModel Move()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            // The window lookup happens before the coordinates are read. A missing newPositionX or
            // newPositionY key throws either way.
            AutomationElement mainWindow = GetMainWindowByParameters();
            int newPositionX = parameters["newPositionX"].Value<int>();
            int newPositionY = parameters["newPositionY"].Value<int>();

            if (mainWindow != null)
            {
                // The window is activated first so that the move also leaves it in front.
                ActivateWindow(mainWindow);
                // SWP_NOSIZE makes the zero width and height ignored, so the size is kept. X and Y
                // are screen coordinates of the window's top-left corner. HWND_TOP raises the
                // window in Z order.
                SetWindowPos(new IntPtr(mainWindow.Current.NativeWindowHandle), (IntPtr)HWND_TOP, newPositionX, newPositionY, 0, 0, SWP_NOSIZE);
                // The return value of SetWindowPos is not checked, so a found window always
                // reports success.
                responseData.result_status = 0;
                responseData.result_status_reason = "success";
                return responseData;
            }
            else
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "设置窗口位置失败:未能找到窗口";
                return responseData;
            }
        }
    }
}
