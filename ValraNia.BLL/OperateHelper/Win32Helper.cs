using System;
using System.Runtime.InteropServices;
using ValraNia.Models;

namespace ValraNia.BLL.OperateHelper
{
    /// <summary>
    /// SetWindowPos 标志
    /// </summary>
    [Flags]
    public enum SWP_FLAG
    {
        /// <summary>
        /// Combining SWP_NOSIZE and SWP_NOMOVE makes SetWindowPos change only the z-order.
        /// </summary>
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
    }

    /// <summary>
    /// Windows API 声明
    /// </summary>
    public static class Win32Helper
    {
        /// <summary>
        /// With ref, lParam carries a pointer to the struct. Windows copies no data for private
        /// message numbers, so only a window in the same process can read it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref MsgParams lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref HotKeyParam lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
        public static extern int SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// hWndInsertAfter is taken as int, so the special handles can be passed directly, e.g. -1
        /// for HWND_TOPMOST.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(int hWnd);

        [DllImport("user32.dll")]
        public static extern int SetWindowRgn(IntPtr hWnd, int hRgn, bool bRedraw);

        /// <summary>
        /// Once SetWindowRgn succeeds, the system owns the region. DeleteObject is only for regions
        /// that were never handed over.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int CreateRoundRectRgn(int x1, int y1, int x2, int y2, int cx, int cy);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(int hObject);

        /// <summary>
        /// Returns 0 on failure. Adding the same string again returns the same atom and raises its
        /// reference count.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern ushort GlobalAddAtom(string lpString);
    }
}
