using ValraNia.Models;
using ValraNia.Controller;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;
using System.Windows.Forms;

namespace ValraNia.BLL.OperateHelper
{
    #region 委托

    /// <summary>
    /// 邮箱监听委托
    /// </summary>
    /// <param name="runInfo"></param>
    public delegate void EmailListenDelegate(TaskRunInfo runInfo);

    /// <summary>
    /// 文件监听委托
    /// </summary>
    /// <param name="runInfo"></param>
    public delegate void FileListenDelegate(TaskRunInfo runInfo);

    /// <summary>
    /// 快捷键监听委托
    /// </summary>
    /// <param name="runInfo"></param>
    public delegate void ShortcutListenDelegate(TaskRunInfo runInfo);
    #endregion
}
