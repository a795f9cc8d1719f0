namespace ValraNia.bean
{
    /// <summary>
    /// 桌面元素选择消息参数(SendMessage 的 lParam)
    /// </summary>
    public struct WinChooseParam
    {
        /// <summary>
        /// 操作码
        /// </summary>
        public int operate;
        /// <summary>
        /// 数据
        /// </summary>
        public string data;
    }
}
