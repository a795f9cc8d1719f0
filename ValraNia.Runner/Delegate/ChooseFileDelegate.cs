using System;

namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 选择文件委托
    /// </summary>
    public delegate void ChooseFileDelegate(Action action);
}
