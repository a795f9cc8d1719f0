namespace ValraNia.Models
{
    #region IBot响应类
    /// <summary>
    /// IBot响应类
    /// </summary>
    public class IBotResponseModel
    {
        /// <summary>
        /// 命令请求内容
        /// </summary>
        public string command { get; set; }
        /// <summary>
        /// 版本号，目前为0.02
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 请求类型，0=RPA请求Windows大管家，201= Windows大管家请求RPA
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 请求流水号，请求端和应答端可任意定义(key 唯一)
        /// </summary>
        public string request_serial_no { get; set; }
        /// <summary>
        /// 响应流水号，请求端和应答端可任意定义
        /// </summary>
        public string result_serial_no { get; set; }
        /// <summary>
        /// 需要带来的参数(null)
        /// </summary>
        public object parameter_object { get; set; }
        /// <summary>
        /// 执行情况1(1表示成功，-1表示失败)
        /// </summary>
        public int result_status { get; set; }
        /// <summary>
        /// 执行失败时的错误信息(默认为“”或null)
        /// </summary>
        public string result_status_reason { get; set; }
        /// <summary>
        /// 响应的内容
        /// </summary>
        public object response_content { get; set; }
    }
    #endregion
}
