/*
 * Loads command templates stored as byte resources and fills their placeholders to produce Python
 * code. ReadContent resolves a template id plus version to text, and GenerateOrderCode substitutes
 * {tab}, {kwargs} and per-field placeholders into it. RepeatTap and NewLine supply the four-space
 * indentation and CRLF line endings that the other generators join into files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValraNia.Utils.Utils;

namespace ValraNia.BLL.Python
{
    public class OrderTemplate
    {
        /// <summary>
        /// 制表符 4个空格
        /// </summary>
        private static string Tap { get; set; } = "    ";


        /// <summary>
        /// 换行符
        /// </summary>
        public static string NewLine { get; set; } = "\r\n";

        /// <summary>
        /// 重复打印制表符
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string RepeatTap(int n = 1)
        {
            // For example n = 3 gives twelve spaces, and n = 0 gives an empty string.
            return string.Concat(Enumerable.Repeat(Tap, n));
        }

        /// <summary>
        /// 读取命令模板中的内容
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string ReadContent(string templateId, string version)
        {
            if (version == null || version.Equals(string.Empty))
            {
                // A null or empty version falls back to v001, so resource names always take the
                // form id_version, e.g. import_v001.
                version = "v001";
            }
            string sourceName = templateId + "_" + version;
            // An unknown resource name yields null, which is returned as is so callers can treat
            // it as a missing template.
            var content = template.ResourceManager.GetObject(sourceName, template.Culture);
            if (content == null)
            {
                return null;
            }

            // The resource is a byte array, decoded with the platform default encoding.
            string result = Encoding.Default.GetString((byte[])content);
            Console.WriteLine(result);

            return result;
        }

        /// <summary>
        /// 根据模板生成一个最终用来执行的命令 如：util_tap_0
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="version"></param>
        /// <param name="disable"></param>
        /// <param name="tab"></param>
        /// <param name="kwargs"></param>
        /// <returns></returns>
        public static string GenerateOrderCode(string templateId, string version, int disable, string tab, string kwargs, Dictionary<string, string> fields)
        {
            string content = ReadContent(templateId, version);
            if (string.IsNullOrEmpty(content))
            {
                // A missing or empty template returns null, which callers use to drop the step or
                // its error wrapper.
                return null;
            }

            // 设计该命令为不可执行状态
            if (disable == 1)
            {
                // Replace changes every {tab}, so each template line that starts with {tab} begins
                // with "# " and becomes a Python comment.
                tab = "# " + tab;
            }

            // 替换参数
            string result = content.Replace("{tab}", tab).Replace("{kwargs}", kwargs);

            // 替换fields
            if (fields != null)
            {
                // Field placeholders are matched as {key} after {tab} and {kwargs} are already
                // filled, so they are also searched for in the inserted kwargs text.
                foreach (KeyValuePair<string, string> kv in fields)
                {
                    result = result.Replace("{" + kv.Key + "}", kv.Value);
                }
            }

            return result;
        }
    }
}
