/*
 * BreakPointArray holds a list of BreakPointModel entries, each pairing a step number with a line
 * number.
 */
using System.Collections.Generic;

namespace ValraNia.Models
{
    /// <summary>
    /// 断点
    /// </summary>
    public class BreakPointArray {
        public List<BreakPointModel> breakpoints{ get; set; }
    }

    /// <summary>
    /// 断点
    /// </summary>
    public class BreakPointModel {
        /// <summary>
        /// stepNo is a string here, while FlowStep.stepNo is an int.
        /// </summary>
        public string stepNo{get;set;}
        public int lineNo { get; set; }
    }
}
