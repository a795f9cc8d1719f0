using System;

namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 查询变量值
    /// </summary>
    public delegate void QueryVariableValueDelegate(string status,string json);
}
