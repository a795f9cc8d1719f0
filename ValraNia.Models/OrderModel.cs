using System.Collections.Generic;

namespace ValraNia.Models
{
    /// <summary>
    /// 订阅信息
    /// </summary>
    public class OrderModel
    {
        /// <summary>
        /// 流程id
        /// </summary>
        public string flowId { get; set; }
        /// <summary>
        /// 订阅名称
        /// </summary>
        public string orderName { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string icon { get; set; }
        /// <summary>
        /// 订阅开关
        /// </summary>
        public string orderSwitch { get; set; }
        /// <summary>
        /// 帮助文档地址
        /// </summary>
        public string helpUrl { get; set; }
        /// <summary>
        /// 订阅参数
        /// </summary>
        public List<FlowVariableModel> orderVariables { get; set; }
    }
}
