namespace ValraNia.Models
{
    #region 登陆参数类
    /// <summary>
    /// 登陆参数类
    /// </summary>
    public class LoginModel
    {
        /// <summary>
        /// 登录账号
        /// </summary>
        public string loginAccount { get; set; }
        /// <summary>
        /// 登陆密码
        /// </summary>
        public string password { get; set; }
        /// <summary>
        /// 验证码
        /// </summary>
        public string verificationCode { get; set; }
        /// <summary>
        /// 请求来源：Application、Mobile、CloudOSS
        /// </summary>
        public string from { get; set; }
    }
    /// <summary>
    /// 移动端登陆参数类
    /// </summary>
    public class MobileLoginModel
    {
        /// <summary>
        /// 登录账号
        /// </summary>
        public string loginAccount { get; set; }
        /// <summary>
        /// 图形验证码
        /// </summary>
        public string imgVerificationCode { get; set; }
        /// <summary>
        /// 验证码
        /// </summary>
        public string verificationCode { get; set; }
        /// <summary>
        /// 请求来源：Application、Mobile、CloudOSS
        /// </summary>
        public string from { get; set; }
        /// <summary>
        /// 移动客户端id
        /// </summary>
        public string clientId { get; set; }
    }
    #endregion

    #region 执行接口响应报文
    /// <summary>
    /// 执行报文返回类
    /// </summary>
    public class LoginResponseModel
    {

        /// <summary>
        /// 返回码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 返回体
        /// </summary>
        public ResponseData data { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string message { get; set; }
    }
    /// <summary>
    /// 返回体
    /// </summary>
    public class ResponseData
    {
        /// <summary>
        /// 公司id
        /// </summary>
        public int companyId { get; set; }
        /// <summary>
        /// 角色类型
        /// </summary>
        public int role { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string mobile { get; set; }
        /// <summary>
        /// 账号
        /// </summary>
        public string account { get; set; }
        /// <summary>
        /// 令牌
        /// </summary>
        public string token { get; set; }
        /// <summary>
        /// 用户id
        /// </summary>
        public string userId { get; set; }

        /// <summary>
        /// 截至时间
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public decimal balance { get; set; }


    }
    #endregion
}
