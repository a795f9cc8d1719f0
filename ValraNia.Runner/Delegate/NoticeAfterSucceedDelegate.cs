using System;

namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 充值成功委托
    /// </summary>
    public delegate void  NoticeAfterSucceedDelegate();
}
