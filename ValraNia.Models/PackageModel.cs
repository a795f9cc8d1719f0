using System.Collections.Generic;

namespace ValraNia.Models
{
    /// <summary>
    /// 全局变量包
    /// </summary>
    public class PackageModel
    {
        /// <summary>
        /// 全局变量集合
        /// </summary>
        public List<GlobalVariableModel> variables { get; set; }
    }
}
