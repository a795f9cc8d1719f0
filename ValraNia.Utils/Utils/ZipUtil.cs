/*
 * Extracts a ZIP archive into the folder that holds the archive, reading entries one by one with
 * SharpZipLib. Each entry name is resolved to a full path first, and entries that would land
 * outside that folder are skipped.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;

namespace ValraNia.Utils.Utils
{
    public class ZipUtil
    {
        /// <summary>
        /// 解压文件到当前路径
        /// </summary>
        /// <param name="zipFile">ZIP包路径</param>
        public static void UnZip(string zipFile)
        {
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFile)))
            {
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // For example, for C:\pkg\a.zip the entry "docs/x.txt" maps to
                    // C:\pkg\docs\x.txt, while "../x.txt" resolves to C:\x.txt and returns null.
                    string entryPath = GetEntryPath(Path.GetDirectoryName(zipFile), theEntry.Name);
                    if (entryPath == null)
                    {
                        continue;
                    }
                    if (theEntry.IsFile)
                    {
                        FileInfo finfo = new FileInfo(entryPath);
                        if (!finfo.Directory.Exists)
                            finfo.Directory.Create();
                        // Create overwrites an existing file of the same name.
                        FileStream streamWriter = finfo.Create();
                        // The entry is copied until its end, so an entry whose sizes follow its
                        // data in a descriptor is written whole as well.
                        s.CopyTo(streamWriter);
                        streamWriter.Close();
                    }
                    else if (theEntry.IsDirectory)
                    {
                        if (!Directory.Exists(entryPath))
                        {
                            Directory.CreateDirectory(entryPath);
                        }
                    }

                }
                s.Close();
            }
        }

        /// <summary>
        /// 获取条目在解压目录下的完整路径，不在解压目录内时返回null
        /// </summary>
        private static string GetEntryPath(string baseDir, string entryName)
        {
            // A bare archive name has an empty directory part, so the current directory is used as
            // the base.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // The trailing separator keeps a sibling such as C:\pkgs\f from passing the prefix
            // test for C:\pkg.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(root, entryName));
            // Case is ignored because Windows paths are case-insensitive.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }
    }
}
