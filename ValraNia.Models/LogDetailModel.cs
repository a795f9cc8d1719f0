namespace ValraNia.Models
{
    /// <summary>
    /// 执行日志
    /// </summary>
    public class LogDetailModel
    {
        /// <summary>
        /// id
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startDate { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// 日志id
        /// </summary>
        public int logId { get; set; }
        /// <summary>
        /// Creation time, kept as the raw string received.
        /// </summary>
        public string gmtCreate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public string gmtModify { get; set; }

    }

}
