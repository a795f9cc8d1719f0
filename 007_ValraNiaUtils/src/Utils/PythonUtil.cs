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
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllText(path, content, new UTF8Encoding(false));
        }

        public static int CountLine(string path)
        {
            return File.ReadAllLines(path, Encoding.UTF8).Length;
        }
    }
}
