using System;
using System.Drawing;
using System.IO;

namespace ValraNia.Utils.Utils
{
    public class ImageUtil
    {
        /// <summary>
        /// The image of a Base64 text; a "data:image/...;base64," prefix is allowed.
        /// </summary>
        public static Image ConvertBase64ToImage(string base64)
        {
            int comma = base64.IndexOf(',');
            byte[] data = Convert.FromBase64String(comma >= 0 ? base64.Substring(comma + 1) : base64);
            using (MemoryStream stream = new MemoryStream(data))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }
    }
}
