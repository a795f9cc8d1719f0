using System.Collections.Generic;

namespace ValraNia.Models
{
    /// <summary>
    /// 添加日志
    /// </summary>
    public class LogAddForm
    {
        /// <summary>
        /// 应用编号
        /// </summary>
        public string appId { get; set; }
        /// <summary>
        /// 版本编号
        /// </summary>
        public int versionNum { get; set; }
        /// <summary>
        /// 应用名称
        /// </summary>
        public string appName { get; set; }
        /// <summary>
        /// 失败信息
        /// </summary>
        public string failInfo { get; set; }
        /// <summary>
        /// 日志id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 日志信息集合
        /// </summary>
        public List<LogDetailAddForm> logDetailList { get; set; }
        /// <summary>
        /// 执行状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string taskName { get; set; }
        /// <summary>
        /// 任务类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 视频名称
        /// </summary>
        public string videoName { get; set; } = string.Empty;
    }

    /// <summary>
    /// 日志信息表
    /// </summary>
    public class LogDetailAddForm
    {
        /// <summary>
        /// 日志内容
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// 开始执行时间
        /// </summary>
        public string startDate { get; set; }
        /// <summary>
        /// 信息类型
        /// </summary>
        public string type { get; set; }
    }
}
