using System.Collections.Generic;

namespace ValraNia.Models
{
    #region  分页结果类
    /// <summary>
    /// 分页结果类
    /// </summary>
    public class ApplicationResponseListModel
    {
        /// <summary>
        /// 总页数
        /// </summary>
        public int totalPage { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int currentPage { get; set; }
        /// <summary>
        /// 总条数
        /// </summary>
        public int totalCount { get; set; }
        /// <summary>
        /// 条数
        /// </summary>
        public int rows { get; set; }
        /// <summary>
        /// 分页结果
        /// </summary>
        public List<ApplicationModel> results { get; set; }
    }
    #endregion
}
