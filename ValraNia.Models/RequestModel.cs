namespace ValraNia.Models
{
    #region 图形验证码请求参数
    /// <summary>
    /// 图形验证码请求参数
    /// </summary>
    public class CaptchaRequestModel
    {
        /// <summary>
        /// 登录账号
        /// </summary>
        public string loginAccount { get; set; }
        /// <summary>
        /// 请求来源：Application、Mobile、CloudOSS
        /// </summary>
        public string from { get; set; }
    }
    #endregion

    #region 图形验证码返回参数
    /// <summary>
    /// 图形验证码返回参数
    /// </summary>
    public class CaptchaResponseModel
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 返回体
        /// </summary>
        public string data { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string message { get; set; }
    }
    #endregion
}
