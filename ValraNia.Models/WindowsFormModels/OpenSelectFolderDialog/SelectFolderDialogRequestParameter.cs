namespace ValraNia.Models.WindowsFormModels.OpenSelectFolderDialog
{
    /// <summary>
    /// SelectFolderDialog请求参数
    /// </summary>
    public class SelectFolderDialogRequestParameter
    {

        /// <summary>
        /// 打开指定位置
        /// </summary>
        public string defaultPath { get; set; }

        /// <summary>
        /// 文件夹选择框的标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// Block context passed through with the request; an array here, unlike the single object
        /// in some sibling dialogs.
        /// </summary>
        public object[] _block { get; set; }

    }

}
