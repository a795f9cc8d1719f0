namespace ValraNia.Models
{
    /// <summary>
    /// 任务激活组合键对应的关系
    /// </summary>
    public class TaskShortcutModel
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
        /// alt键
        /// </summary>
        public string isAlt { get; set; }
        /// <summary>
        /// ctrl键
        /// </summary>
        public string isCtrl { get; set; }
        /// <summary>
        /// shift键
        /// </summary>
        public string isShift { get; set; }
        /// <summary>
        /// 组合键
        /// </summary>
        public string options { get; set; }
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
