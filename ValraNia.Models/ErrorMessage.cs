/*
 * Error record with a flow name (empty by default), error text and traceback text.
 */
namespace ValraNia.Models
{
    public class ErrorMessage
    {

        /// <summary>
        /// 流程名称
        /// </summary>
        public string flowName { get; set; } = string.Empty;
        public string error { get; set; }
        public string tracback { get; set; }
    }
}
