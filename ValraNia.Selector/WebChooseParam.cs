namespace ValraNia.Selector
{
    /// <summary>
    /// 网页元素选择消息参数(SendMessage 的 lParam)
    /// </summary>
    public struct WebChooseParam
    {
        /// <summary>
        /// 操作码(FormWeb.OP_*)
        /// </summary>
        public int operate;
        /// <summary>
        /// JSON 数据
        /// </summary>
        public string data;
    }
}
