namespace ValraNia.Models
{
    /// <summary>
    /// 应用参数类
    /// </summary>
    public class FlowVariableModel
    {
        /// <summary>
        /// 变量名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 变量类型
        /// </summary>
        public string type { get; set; } = string.Empty;
        /// <summary>
        /// 变量方向
        /// </summary>
        public string direction { get; set; }
        /// <summary>
        /// 默认值
        /// </summary>
        public string value { get; set; }
        /// <summary>
        /// 变量类型
        /// </summary>
        public string kind { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 字段名
        /// </summary>
        public string fieldTitle { get; set; }
        /// <summary>
        /// 字段tab
        /// </summary>
        public int fieldTab { get; set; }
        /// <summary>
        /// 字段描述
        /// </summary>
        public string fieldDescription { get; set; }
        /// <summary>
        /// 控件类型
        /// </summary>
        public object widget { get; set; }

    }
}
