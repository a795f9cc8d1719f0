using System;
using System.Windows.Forms;
using ValraNia.BLL.Global;
using ValraNia.BLL.MessageHandler;
using ValraNia.Models;

namespace ValraNia.BLL.OperateHelper
{
    /// <summary>
    /// 快捷键监听：以全局原子为热键 id，登记到 GlobalVariables.dicShortcut，并请主窗体注册热键
    /// （主窗体收到 WM_HOTKEY 后按 id 把任务放入队列）
    /// </summary>
    public class ShortcutListener
    {
        private TaskShortcutModel shortcutModel = null;
        private IntPtr formHandle;
        private int taskId;
        private TaskRunInfo runInfo = null;

        public ShortcutListener(TaskShortcutModel _shortcutModel, IntPtr _formHandle, string _appId, string _appName, string _taskName, int _taskId, string _inputs)
        {
            shortcutModel = _shortcutModel;
            formHandle = _formHandle;
            taskId = _taskId;
            runInfo = new TaskRunInfo()
            {
                AppId = _appId,
                AppName = _appName,
                TaskName = _taskName,
                RunId = _taskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                inputs = _inputs
            };
        }

        /// <summary>
        /// 开始监听：注册热键
        /// </summary>
        public void BeginListen()
        {
            // Modifier flags: MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4. options is the key, as a Keys
            // name ("A", "F1") or a virtual-key code ("65").
            HotKeyParam param = new HotKeyParam();
            param.hWnd = formHandle;
            param.id = Win32Helper.GlobalAddAtom("ValraNia_Shortcut_" + taskId);
            param.keyFlags = (uint)((shortcutModel.isAlt == "1" ? 1 : 0) | (shortcutModel.isCtrl == "1" ? 2 : 0) | (shortcutModel.isShift == "1" ? 4 : 0));
            param.key = (uint)(Keys)Enum.Parse(typeof(Keys), shortcutModel.options, true);
            GlobalVariables.dicShortcut[param.id] = runInfo;
            // The form registers the hotkey on its own thread; ClassifyTasks undoes it with 2306
            // (WM_MAGIC_UNREGIST_HRESKEY) and GlobalDeleteAtom.
            Win32Helper.SendMessage(formHandle, (int)MessageType.WM_MAGIC_REGIST_HRESKEY, 0, ref param);
        }
    }
}
