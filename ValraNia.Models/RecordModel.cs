namespace ValraNia.Models
{
    /// <summary>
    /// 记录set
    /// </summary>
    public class RecordModel
    {

        /// <summary>
        /// 操作员id
        /// </summary>
        public string operatorId { get; set; }
        /// <summary>
        /// 物理地址
        /// </summary>
        public string macAddress { get; set; }
        /// <summary>
        /// 系统信息
        /// </summary>
        public string systemInfo { get; set; }
        /// <summary>
        /// 跟踪id
        /// </summary>
        public string trackId { get; set; }
        /// <summary>
        /// 跟踪id
        /// </summary>
        public string trackDictId { get; set; }
        /// <summary>
        /// ip地址
        /// </summary>
        public string ipAddress { get; set; }
        /// <summary>
        /// 客户端版本
        /// </summary>
        public string clientVersion { get; set; }
        /// <summary>
        /// 应用id
        /// </summary>
        public string appId { get; set; }
        /// <summary>
        /// 版本编号
        /// </summary>
        public int versionNum { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string description { get; set; }
    }
}
