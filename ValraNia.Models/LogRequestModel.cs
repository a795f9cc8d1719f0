namespace ValraNia.Models
{
    #region 日志对象参数
    /// <summary>
    /// 日志对象参数
    /// </summary>
    public class LogMessage
    {
        /// <summary>
        /// 日志类型 1：日志消息，2：运行失败图片，3：流程开始，4，流程结束，5 执行异常
        /// </summary>
        public int logType { get; set; }
        /// <summary>
        /// 日志内容
        /// </summary>
        public string logContent { get; set; }
    }

    /// <summary>
    /// 订阅开始返回体
    /// </summary>
    public class OrderStartMessage
    {
        /// <summary>
        /// 订阅id
        /// </summary>
        public string orderId { get; set; }
        /// <summary>
        /// 流程id
        /// </summary>
        public string flowId { get; set; }
        /// <summary>
        /// 行号
        /// </summary>
        public string lineNo { get; set; }
        /// <summary>
        /// 订阅名称
        /// </summary>
        public string orderName { get; set; }
    }
    /// <summary>
    /// 订阅错误返回体
    /// </summary>
    public class OrderErrorMessage
    {
        /// <summary>
        /// 订阅id
        /// </summary>
        public string orderId { get; set; }
        /// <summary>
        /// 流程id
        /// </summary>
        public string flowId { get; set; }
        /// <summary>
        /// 行号
        /// </summary>
        public string lineNo { get; set; }
        /// <summary>
        /// 订阅名称
        /// </summary>
        public string orderName { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string error { get; set; }
        /// <summary>
        /// 层级信息
        /// </summary>
        public string tracback { get; set; }
    }
    /// <summary>
    /// 订阅完成返回体
    /// </summary>
    public class OrderEndMessage
    {

        /// <summary>
        /// 流程名称
        /// </summary>
        public string flowName { get; set; }
        /// <summary>
        /// 行号
        /// </summary>
        public string lineNo { get; set; }

        /// <summary>
        /// 订阅id
        /// </summary>
        public string orderId { get; set; }
        /// <summary>
        /// 订阅名称
        /// </summary>
        public string orderName { get; set; }
    }


    /// <summary>
    /// 调式模板返回
    /// </summary>
    public class LogPrintModel
    {
        /// <summary>
        /// 类型  log:日志  error:错误 input_break 断点输入  input:文本输入 check：结果 output：输出
        /// block_log：区块日志 block_error：区块错误 block_input_break 区块断点输入  block_input 区块文本输入
        /// block_check 区块结果 block_output 区块输出
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 执行时间
        /// </summary>
        public string time { get; set; }
        /// <summary>
        /// 日志内容
        /// </summary>
        public object content { get; set; }
    }

    /// <summary>
    /// 日志返回
    /// </summary>
    public class LogPrintMessage
    {
        /// <summary>
        /// 日志类型
        /// </summary>
        public string type { get; set; } = "log";
        /// <summary>
        /// 日志内容
        /// </summary>
        public string msg { get; set; }
    }

    /// <summary>
    /// 错误日志返回
    /// </summary>
    public class ErrorPrintMessage
    {
        /// <summary>
        /// 日志类型
        /// </summary>
        public string type { get; set; } = "error";
        /// <summary>
        /// 日志内容
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 步骤行号
        /// </summary>
        public string index { get; set; }
        /// <summary>
        /// 步骤flowId
        /// </summary>
        public string flowId { get; set; }
    }
    #endregion
}
