/*
 * Request parameters for picking files or folders: an integer find type plus an untyped object
 * array.
 */
namespace ValraNia.Models.WindowsFormModels.GetSelectedFilesOrFolderList
{
    /// <summary>
    /// SelectedFilesOrFolderList请求参数
    /// </summary>
    public class SelectedFilesOrFolderListRequestParameter
    {
        /// <summary>
        /// 查找类型
        /// </summary>
        public int findType { get; set; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public object[] _block { get; set; }
    }
}
