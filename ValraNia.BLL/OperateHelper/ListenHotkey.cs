/*
 * Declares a hotkey record of window handle, id, modifier flags and key, plus a delegate receiving
 * a hotkey id.
 */
using ValraNia.Models;
using System;
using System.Windows.Forms;

namespace ValraNia.BLL.OperateHelper
{
    #region 结构体
    public struct HotKeyParam
    {
        public IntPtr hWnd;
        public uint id;
        public uint keyFlags;
        public uint key;
    }
    #endregion


    #region 委托
    public delegate void HotkeyEventHandler(int hotKeyID);
    #endregion
}
