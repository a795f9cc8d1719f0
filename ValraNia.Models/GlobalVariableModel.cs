/*
 * One global variable, gathered in PackageModel.variables; all four fields are strings.
 */
namespace ValraNia.Models
{
    public class GlobalVariableModel
    {
        public string name { get; set; }
        public string type { get; set; }
        public string value { get; set; }
        public string kind { get; set; }
    }
}
