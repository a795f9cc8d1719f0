using System.Collections.Generic;

namespace ValraNia.Models
{
    /// <summary>
    /// 流程步骤对象
    /// </summary>
    public class FlowModel
    {
        /// <summary>
        /// 流程id
        /// </summary>
        public string flowId { get; set; }
        /// <summary>
        /// 流程名称
        /// </summary>
        public string flowName { get; set; }
        /// <summary>
        /// 流程类型
        /// </summary>
        public string flowType { get; set; }
        /// <summary>
        /// 主流程订阅开关
        /// </summary>
        public string orderSwitch { get; set; } = "0";
        /// <summary>
        /// 主流程订阅名称
        /// </summary>
        public string orderName { get; set; } = string.Empty;
        /// <summary>
        /// 流程说明
        /// </summary>
        public string description { get; set; } = string.Empty;
        /// <summary>
        /// 图标
        /// </summary>
        public string icon { get; set; } = string.Empty;

        /// <summary>
        /// 帮助文档地址
        /// </summary>
        public string helpUrl { get; set; } = string.Empty;
        /// <summary>
        /// 流程步骤
        /// </summary>
        public List<FlowStep> flowSteps { get; set; }
        /// <summary>
        /// 参数配置
        /// </summary>
        public List<FlowVariableModel> flowVariables { get; set; }
    }

    /// <summary>
    /// 流程父级模型
    /// </summary>
    public class FlowParentModel
    {
        /// <summary>
        /// 主流程
        /// </summary>
        public FlowModel main { get; set; }
        /// <summary>
        /// 子流程
        /// </summary>
        public List<FlowModel> processes { get; set; }

        /// <summary>
        /// 全局变量
        /// </summary>
        public PackageModel package { get; set; }
    }

    /// <summary>
    /// 流程步骤
    /// </summary>
    public class FlowStep
    {
        /// <summary>
        /// 步骤序号
        /// </summary>
        public int stepNo { get; set; }
        /// <summary>
        /// 层级
        /// </summary>
        public int stepIndent { get; set; }
        /// <summary>
        /// 是否禁用
        /// </summary>
        public int disable { get; set; }
        /// <summary>
        /// 模板ID
        /// </summary>
        public string templateId { get; set; }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string templateName { get; set; }
        /// <summary>
        /// 模板版本
        /// </summary>
        public string templateVersion { get; set; }
        /// <summary>
        /// 基础参数
        /// </summary>
        public FlowStepFields common { get; set; }
        /// <summary>
        /// 高级参数
        /// </summary>
        public FlowStepFields advance { get; set; }
        /// <summary>
        /// 异常处理
        /// </summary>
        public FlowStepFields errorHandling { get; set; }
    }

    /// <summary>
    /// field
    /// </summary>
    public class FlowStepField
    {
        /// <summary>
        /// field类型
        /// </summary>
        public string fieldType { get; set; }
        /// <summary>
        /// field关键字
        /// </summary>
        public string fieldKey { get; set; }
        /// <summary>
        /// field名称
        /// </summary>
        public string fieldName { get; set; }
        /// <summary>
        /// field值
        /// </summary>
        public object fieldValue { get; set; }
        /// <summary>
        /// field数值类型
        /// </summary>
        public string fieldValueType { get; set; }
    }
    /// <summary>
    /// FlowStepFields
    /// </summary>
    public class FlowStepFields
    {
        /// <summary>
        /// Parameter list shared by the common, advance and errorHandling groups of a step. Each
        /// FlowStepField pairs a fieldKey with an untyped fieldValue, and fieldValueType tells how
        /// that value should be read. Nothing here sets a default, so a group with no fields
        /// deserializes as a null list rather than an empty one, and callers that iterate it must
        /// check for null first. The same class serves all three groups, so a field key is only
        /// unique within its own group, not across the whole step.
        /// </summary>
        public List<FlowStepField> fields { get; set; }
    }
}
