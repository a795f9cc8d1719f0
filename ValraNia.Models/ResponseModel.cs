namespace ValraNia.Models
{
    #region 接口公用返回类
    /// <summary>
    /// 接口公用返回类
    /// </summary>
    public class ResponseModel
    {
        /// <summary>
        /// 返回码 0：请求成功
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public object data { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string message { get; set; }
    }
    #endregion
}
