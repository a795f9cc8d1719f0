using System.IO;

namespace ValraNia.Utils.Utils
{
    /// <summary>
    /// One part of a multipart form: a plain value, or a file when FileContent is set.
    /// </summary>
    public class FormItemModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string FileName { get; set; }
        public Stream FileContent { get; set; }
    }
}
