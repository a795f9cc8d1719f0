namespace ValraNia.Selector
{
    /// <summary>
    /// UIA 元素描述
    /// </summary>
    public class UIAObject
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 类名
        /// </summary>
        public string ClassName { get; set; }
        /// <summary>
        /// 控件类型("ControlType.Button" 或 "Button")
        /// </summary>
        public string ControlType { get; set; }
        /// <summary>
        /// AutomationId
        /// </summary>
        public string AutomationId { get; set; }
        /// <summary>
        /// 在父元素子节点中的序号
        /// </summary>
        public string Index { get; set; }
        /// <summary>
        /// 自主窗口起的路径,如 "/child[2]/child[0]"
        /// </summary>
        public string Path { get; set; }
    }
}
