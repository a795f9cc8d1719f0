namespace ValraNia.Models.WindowsFormModels.GetSystemFolder
{
    /// <summary>
    /// GetSystemFolder请求参数
    /// </summary>
    public class GetFolderPathRequestParameter
    {
        /// <summary>
        /// 系统文件夹路径
        /// </summary>
        public string systemFolderPath { get; set; }
        /// <summary>
        /// 系统文件夹名称常量
        /// </summary>
        public string systemFolderName { get; set; }
        /// <summary>
        /// Block context for the system folder lookup, passed through as an array.
        /// </summary>
        public object[] _block { get; set; }
    }
}
