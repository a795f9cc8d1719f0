namespace ValraNia.Models.WindowsFormModels.Alerts
{
    /// <summary>
    /// Alerts请求参数
    /// </summary>
    public class AlertsParameter
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public int operation { get; set; }
        /// <summary>
        /// 消息类型
        /// </summary>
        public int messageType { get; set; }
        /// <summary>
        /// 消息位置
        /// </summary>
        public int messageLocation { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        public string message { get; set; }
        /// <summary>
        /// 关闭超时时间
        /// </summary>
        public int shutdownTimeout { get; set; }
        /// <summary>
        /// Single object, unlike the array form in most dialogs; the other fields mirror the
        /// AlertParam struct.
        /// </summary>
        public object _block { get; set; }
    }
}
