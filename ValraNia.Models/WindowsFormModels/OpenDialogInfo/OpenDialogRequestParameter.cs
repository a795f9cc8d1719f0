namespace ValraNia.Models.WindowsFormModels.OpenDialogInfo
{
    /// <summary>
    /// Parameters for a message dialog with buttons, optional auto-click and timeout.
    /// </summary>
    public class OpenDialogRequestParameter
    {
        /// <summary>
        /// 对话框标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 对话框提示内容
        /// </summary>
        public string context { get; set; }
        /// <summary>
        /// 按钮
        /// </summary>
        public int button { get; set; }
        /// <summary>
        /// 默认选中的按钮
        /// </summary>
        public int defaultButton { get; set; }
        /// <summary>
        /// 自动点击
        /// </summary>
        public int autoClick { get; set; }
        /// <summary>
        /// 超时时间 单位ms
        /// </summary>
        public string timeout { get; set; }
        /// <summary>
        /// Block context passed through as an array.
        /// </summary>
        public object[] _block { get; set; }
    }

    /// <summary>
    /// 打开对话框应答
    /// </summary>
    public class OpenDialogResponseParameter
    {
        /// <summary>
        /// 点击的按钮ret
        /// </summary>
        public string selectButton { get; set; }
    }
}
