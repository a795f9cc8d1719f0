namespace ValraNia.Selector
{
    /// <summary>
    /// JAVA 元素描述
    /// </summary>
    public class JavaObject
    {
        /// <summary>
        /// 序号路径,如 "/1/3"
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
    }
}
