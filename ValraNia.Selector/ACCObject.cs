namespace ValraNia.Selector
{
    /// <summary>
    /// ACC(MSAA)元素描述
    /// </summary>
    public class ACCObject
    {
        /// <summary>
        /// 自 UIA 目标窗口起的路径,如 "/child[2]/child[0]"
        /// </summary>
        public string Path { get; set; }
    }
}
