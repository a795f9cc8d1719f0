namespace ValraNia.Models.Processor
{
    /// <summary>
    /// 关闭窗口响应（imported by the Runner's BaseInstruction; no member is used）
    /// </summary>
    public class CloseWindowResponse
    {
    }
}
