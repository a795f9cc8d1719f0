namespace ValraNia.Models.WindowsFormModels.OpenInputDialog
{
    /// <summary>
    /// 请求参数
    /// </summary>
    public class InputDialogRequestParameter
    {
        /// <summary>
        /// 输入类型
        /// </summary>
        public int dialogType { get; set; }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string instruction { get; set; }

        /// <summary>
        /// 默认值
        /// </summary>
        public string defaultValue { get; set; }

        /// <summary>
        /// 对话框标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// Block context carried with the input dialog request; a single object, not an array.
        /// </summary>
        public object _block { get; set; }
    }
}
