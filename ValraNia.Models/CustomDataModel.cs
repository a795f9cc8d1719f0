namespace ValraNia.Models
{
    /// <summary>
    /// 流程自定义数据
    /// </summary>
    public class CustomDataModel
    {
        /// <summary>
        /// key
        /// </summary>
        public string key { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string content { get; set; }

        /// <summary>
        /// 应用id
        /// </summary>
        public string appId { get; set; }
    }
}
