namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 流程中断委托
    /// </summary>
    public delegate void ProgramInterruptDelegate(string status, int stepNo, string flowId);
}
