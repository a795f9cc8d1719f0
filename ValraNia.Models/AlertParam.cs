namespace ValraNia.Models
{
    #region 气泡窗口
    /// <summary>
    /// 气泡窗口参数
    /// </summary>
    public struct AlertParam
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int operation;
        /// <summary>
        /// 消息类型
        /// </summary>
        public int messageType;
        /// <summary>
        /// 消息位置
        /// </summary>
        public int messageLocation;
        /// <summary>
        /// 关闭超时时间
        /// </summary>
        public int shutdownTimeout;
        /// <summary>
        /// 消息
        /// </summary>
        public string message;
    }
    #endregion
}
