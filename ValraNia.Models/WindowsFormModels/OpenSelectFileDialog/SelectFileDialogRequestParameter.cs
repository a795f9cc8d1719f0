namespace ValraNia.Models.WindowsFormModels.OpenSelectFileDialog
{
    /// <summary>
    /// Parameters for a file-picking dialog; the int fields act as flags or codes, not booleans.
    /// </summary>
    public class SelectFileDialogRequestParameter
    {
        /// <summary>
        /// 对话框标题
        /// </summary>
        public string title { get; set; } = string.Empty;

        /// <summary>
        /// 打开指定位置
        /// </summary>
		public string defaultPath { get; set; } = string.Empty;

        /// <summary>
        /// 文件类型
        /// </summary>
        public int fileType { get; set; }

        /// <summary>
        /// 多选
        /// </summary>
        public int multiSelect { get; set; }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        public int checkFileExist { get; set; }

        /// <summary>
        /// Single object, not an array, so the payload shape differs from the folder dialog's.
        /// </summary>
        public object _block { get; set; }

    }

}
