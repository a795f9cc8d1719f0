using Newtonsoft.Json.Linq;

namespace ValraNia.Models
{
    #region IBot请求类
    /// <summary>
    /// IBot请求类
    /// </summary>
    public class IBotRequestModel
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
        /// 需要带来的参数
        /// </summary>
        public JObject parameter_object { get; set; }
    }
    #endregion
}
