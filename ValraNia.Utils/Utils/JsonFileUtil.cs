using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace ValraNia.Utils.Utils
{
    public class JsonFileUtil
    {
        public static string ReadJsonFile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// Serialises the model and writes it, creating the folder when needed.
        /// </summary>
        public static void WriteJsonToFile(string path, object model)
        {
            WriteJsonToFile(path, JsonConvert.SerializeObject(model));
        }

        /// <summary>
        /// Writes the text as it is.
        /// </summary>
        public static void WriteJsonToFile(string path, string text)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllText(path, text ?? string.Empty, new UTF8Encoding(false));
        }
    }
}
