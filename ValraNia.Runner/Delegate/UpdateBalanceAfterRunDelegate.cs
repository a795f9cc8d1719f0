using System;

namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 运行后更新余额
    /// </summary>
    public delegate void UpdateBalanceAfterRunDelegate(string balance);
}
