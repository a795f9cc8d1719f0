namespace ValraNia.Runner.Delegate
{
    /// <summary>
    /// 流程停止委托
    /// </summary>
    public delegate void StopProcessDelegate(string type, string content);
}
