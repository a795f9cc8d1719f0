namespace ValraNia.Models
{
    /// <summary>
    /// 任务邮箱model类
    /// </summary>
    public class TaskEmailModel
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
        /// 策略 跟gies_ta_task一致
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 邮件服务器
        /// </summary>
        public string imap { get; set; }
        /// <summary>
        /// 邮件服务器端口
        /// </summary>
        public string port { get; set; }
        /// <summary>
        /// 是否SSL加密
        /// </summary>
        public string isSsl { get; set; }
        /// <summary>
        /// 邮箱账号
        /// </summary>
        public string emailAccount { get; set; }
        /// <summary>
        /// 授权码
        /// </summary>
        public string authorizationCode { get; set; }
        /// <summary>
        /// 查看时间
        /// </summary>
        public string minute { get; set; }
        /// <summary>
        /// 是否需要截图
        /// </summary>
        public string isScreen { get; set; }
        /// <summary>
        /// 截图类型
        /// </summary>
        public string screenType { get; set; }
        /// <summary>
        /// 发送者
        /// </summary>
        public string sendPeople { get; set; }
        /// <summary>
        /// 接收者
        /// </summary>
        public string receiptPeople { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string content { get; set; }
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
