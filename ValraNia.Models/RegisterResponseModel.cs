namespace ValraNia.Models
{
    #region 执行接口响应报文
    /// <summary>
    /// 执行报文返回类
    /// </summary>
    public class RegisterResponseModel
    {

        /// <summary>
        /// 返回码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 返回体
        /// </summary>
        public CompanyOperaterModel data { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string message { get; set; }
    }

    /// <summary>
    /// 企业运营者类
    /// </summary>
    public class CompanyOperaterModel
    {
        /// <summary>
        /// 企业运营者ide
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 企业id
        /// </summary>
        public string companyId { get; set; }
        /// <summary>
        /// 企业名称
        /// </summary>
        public string companyName { get; set; }
        /// <summary>
        /// 角色类型
        /// </summary>
        public int bizRole { get; set; }
        /// <summary>
        /// 登录账号
        /// </summary>
        public string loginAccount { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string mobile { get; set; }
        /// <summary>
        /// 状态 0:使用中 1:以冻结
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 删除标识
        /// </summary>
        public int deleted { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public string gmtModify { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string gmtCreate { get; set; }
    }


    #endregion
}
