using System;
namespace ValraNia.Models
{

    /// <summary>
    /// 任务信息查询返回
    /// </summary>
    public class TaskTotalModel
    {
        /// <summary>
        /// 定时详情
        /// </summary>
        public TaskTimeModel taskDetailTime { get; set; }
        /// <summary>
        /// 文件详情
        /// </summary>
        public TaskFileModel taskDetailFile { get; set; }
        /// <summary>
        /// 邮箱详情
        /// </summary>
        public TaskEmailModel taskDetailEmail { get; set; }
        /// <summary>
        /// 快捷方式详情
        /// </summary>
        public TaskShortcutModel taskDetailShortcuts { get; set; }
        /// <summary>
        /// 主键
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 企业运营者Id
        /// </summary>
        public int operatorId { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string taskName { get; set; }
        /// <summary>
        /// 任务类型
        /// </summary>
        public string taskType { get; set; }
        /// <summary>
        /// 应用Id
        /// </summary>
        public string appId { get; set; }
        /// <summary>
        /// 1:定时  2.监控文件 3.监控邮箱 4.快捷方式
        /// </summary>
        public int taskDetailId { get; set; }
        /// <summary>
        /// 启动策略
        /// </summary>
        public string taskStrategy { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 删除
        /// </summary>
        public int deleted { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public System.Object gmtCreate { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public System.Object gmtModify { get; set; }
        /// <summary>
        /// 应用名称
        /// </summary>
        public string appName { get; set; }
        /// <summary>
        /// 输入参数
        /// </summary>
        public string inputs { get; set; }
    }
}
