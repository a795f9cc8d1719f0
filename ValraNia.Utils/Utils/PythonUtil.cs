using System.IO;
using System.Text;

namespace ValraNia.Utils.Utils
{
    public class PythonUtil
    {
        /// <summary>
        /// Creates (or replaces) the Python file with the content, in UTF-8.
        /// </summary>
        public static void CreatePyFile(string path, string content)
        {
            JsonFileUtil.WriteJsonToFile(path, content);
        }

        public static int CountLine(string path)
        {
            return File.ReadAllLines(path, Encoding.UTF8).Length;
        }
    }
}
