using System;
using ValraNia.BLL.Python;
using ValraNia.Models;
using ValraNia.Utils.Utils;

namespace ValraNia.BLL.Python
{
    /// <summary>
    /// Writes the package script that sets every global variable.
    /// </summary>
    public class PythonPackageFile
    {
        private PackageModel PackageModel;

        public PythonPackageFile(PackageModel packageModel)
        {
            this.PackageModel = packageModel;
        }

        /// <summary>
        /// 获取包中的内容
        /// </summary>
        /// <returns></returns>
        private string CreatePackageContent()
        {
            string txt = OrderTemplate.ReadContent("globalPackage", "v001");
            foreach (GlobalVariableModel gv in this.PackageModel.variables)
            {
                string name = gv.name;
                string value = gv.value;
                string kind = gv.kind;
                // Text values become a double-quoted Python string with backslashes, quotes and line
                // breaks escaped; other kinds are written as raw Python, and an empty one as None.
                if (kind.Equals("text"))
                {
                    value = "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
                }
                else if (string.IsNullOrEmpty(value))
                {
                    value = "None";
                }
                txt = txt + OrderTemplate.NewLine + "variables[\"" + name + "\"] = " + value;
            }
            
            return txt;
        }

        /// <summary>
        /// 创建包py文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool CreatePythonFile(string filePath)
        {
            // 开始部分
            string strContent = this.CreatePackageContent();

            // The template's own content is always there, so this check only fails when the
            // globalPackage template is missing or empty.
            if (string.IsNullOrEmpty(strContent))
            {
                return false;
            }

            PythonUtil.CreatePyFile(filePath, strContent);
            return true;
        }
    }
}
