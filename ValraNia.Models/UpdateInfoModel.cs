namespace ValraNia.Models
{
    /// <summary>
    /// 版本更新信息类
    /// </summary>
    public class UpdateInfoModel
    {
        /// <summary>
        /// 客户端版本号
        /// </summary>
        public string versionNum { get; set; }
        /// <summary>
        /// 客户端版本描述
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 客户端版本下载地址
        /// </summary>
        public string url { get; set; }
        /// <summary>
        /// 客户端版本更新方式
        /// </summary>
        public string updateType { get; set; }
        /// <summary>
        /// 更新规则 更新比当前版本大于这个版本的所有版本
        /// </summary>
        public string updateRule { get; set; }
        /// <summary>
        /// 包大小 单位为kb
        /// </summary>
        public string packageSize { get; set; }
    }
}
