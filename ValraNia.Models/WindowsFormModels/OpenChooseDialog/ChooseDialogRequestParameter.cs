namespace ValraNia.Models.WindowsFormModels.OpenChooseDialog
{
    /// <summary>
    /// 请求参数
    /// </summary>
    public class ChooseDialogRequestParameter
    {
        /// <summary>
        /// 选择框类型
        /// </summary>
        public int dialogType { get; set; }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string instruction { get; set; }

        /// <summary>
        /// 对话框标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 优先选择已选中的第一个
        /// </summary>
        public int defaultChooseFirst { get; set; }

        /// <summary>
        /// 选中方式
        /// </summary>
        public int chooseType { get; set; }

        /// <summary>
        /// 选择列表，以;分隔项目
        /// </summary>
        public string chooseList { get; set; }

        /// <summary>
        /// Block context passed through as an array; chooseList items are split on ';'.
        /// </summary>
        public object[] _block { get; set; }
    }
}
