using ValraNia.Models;
using System;

namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 打印委托
    /// </summary>
    public delegate void PrintLogDelegate(LogPrintModel printModel);
}
