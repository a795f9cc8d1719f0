/*
 * Run parameters bundling app, user, server and package settings, nested environment variables and
 * untyped inputs.
 */
using System.Collections.Generic;

namespace ValraNia.Models
{
    /// <summary>
    /// 参数model
    /// </summary>
    public class ParamModel
    {
        public string app_id { get; set; }
        public string user_id { get; set; }
        public int run_type { get; set; }
        public int client_type { get; set; }
        public string server_url { get; set; }
        public string user_token { get; set; }
        public string robot_pip { get; set; }
        public string uia_pip { get; set; }
        /// <summary>
        /// Null until assigned, since it has no initializer.
        /// </summary>
        public List<string> sys_path_list { get; set; }
        public EnvironmentVariables environment_variables { get; set; }
        public string mod { get; set; }
        /// <summary>
        /// A plain bool, so it is false unless set.
        /// </summary>
        public bool debug { get; set; } 
        /// <summary>
        /// Typed as object, so any value can be assigned.
        /// </summary>
        public object inputs { get; set; }
    }

    /// <summary>
    /// 环境变量类
    /// </summary>
    public class EnvironmentVariables
    {
        /// <summary>
        /// Each environment setting is stored as a string; consumers convert as needed.
        /// </summary>
        public string enableLogBas64Encode { get; set; }
        public string screenScaleRate { get; set; }

        public string dataRootPath { get; set; }
    }
}
