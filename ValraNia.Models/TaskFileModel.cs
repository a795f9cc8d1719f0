namespace ValraNia.Models
{
    /// <summary>
    /// 任务文件model类
    /// </summary>
    public class TaskFileModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 任务ID
        /// </summary>
        public int taskId { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string filePath { get; set; }
        /// <summary>
        /// 是否包含子文件 0不包含 1包含
        /// </summary>
        public string isContainChildPath { get; set; }
        /// <summary>
        /// 类型 目录or文件
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 文件类型
        /// </summary>
        public string rule { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public System.Object gmtCreate { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public System.Object gmtModify { get; set; }
    }
}
