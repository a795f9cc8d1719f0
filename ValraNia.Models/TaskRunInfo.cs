/*
 * Record of one task run: app id and name, task name, run id and an inputs string.
 */
namespace ValraNia.Models
{
    /// <summary>
    /// 任务实时日志保存对象
    /// </summary>
    public class TaskRunInfo
    {
        public string AppId { get; set; }
        public string AppName { get; set; }
        public string TaskName { get; set; }
        public string RunId { get; set; }
        public string inputs { get; set; }
    }
}
