using System;

namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 选择文件夹委托
    /// </summary>
    public delegate void ChooseFolderDelegate(Action action);
}
