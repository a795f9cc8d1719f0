namespace ValraNia.Models
{
    #region 获取验证码入参实体
    /// <summary>
    /// 获取验证码入参实体
    /// </summary>
    public class RegisterCaptchaRequestModel
    {
        /// <summary>
        /// 验证码类型  registerCompany：企业运营者注册
        /// </summary>
        public string captchaTypeEnum { get; set; }
        /// <summary>
        /// 登录账号
        /// </summary>
        public string loginAccount { get; set; }
        /// <summary>
        /// 验证码
        /// </summary>
        public string verificationCode { get; set; }
        /// <summary>
        /// 应用来源默认为application
        /// </summary>
        public string from { get; set; }
    }

    /// <summary>
    /// 限制密码修改入参实体
    /// </summary>
    public class RegisterPasswordRequestModel
    {
        /// <summary>
        /// 登录账号
        /// </summary>
        public string loginAccount { get; set; }
        /// <summary>
        /// 验证码
        /// </summary>
        public string verificationCode { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string password { get; set; }
    }
    #endregion
}
