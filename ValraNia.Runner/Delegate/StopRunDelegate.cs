namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 停止运行委托
    /// </summary>
    public delegate void StopRunDelegate(string content);

}
