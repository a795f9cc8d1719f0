namespace ValraNia.Models
{
    /// <summary>
    /// 任务时间model类
    /// </summary>
    public class TaskTimeModel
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
        /// 时间任务类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 周几
        /// </summary>
        public string weekType { get; set; }
        /// <summary>
        /// 是否是时段
        /// </summary>
        public string isRange { get; set; }
        /// <summary>
        /// 开始时间 格式为：hh:mm
        /// </summary>
        public string startTime { get; set; }
        /// <summary>
        /// 结束时间 格式为：hh:mm
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// 分
        /// </summary>
        public string minute { get; set; }
        /// <summary>
        /// 时
        /// </summary>
        public string hour { get; set; }
        /// <summary>
        /// 月
        /// </summary>
        public string month { get; set; }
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
