/*
 * Checks Chrome extension state on the local machine from three sources: subkeys under the current
 * user's Chrome Extensions registry key, running processes with a fixed bridge name, and the
 * external_uninstalls list in the Default profile's Preferences JSON. The checks are independent
 * and need no call order. The registry check may create the Extensions key as a side effect.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValraNia.Utils.Log;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace ValraNia.Utils.BrowserExtension
{
    public class ChromeEx
    {
        /// <summary>
        /// Returns true only when a subkey named exactly crxId exists, because the comparison is
        /// ordinal and case-sensitive.
        /// </summary>
        public bool CheckChromeExtensionInstalled(string crxId)
        {
            //从注册表中找是否添加了扩展信息（HKEY_CURRENT_USER\SOFTWARE\Google\Chrome\Extensions\扩展ID）
            using (var registryKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, RegistryView.Registry64))
            {
                // The key is opened with write access and created when absent, so the first check
                // on a machine without it leaves an empty Extensions key behind and returns false.
                using (var googleExtKey = OpenOrCreateSubRegistryKey(registryKey, @"SOFTWARE\Google\Chrome\Extensions"))
                {
                    foreach (var subKeyItem in googleExtKey.GetSubKeyNames())
                    {
                        if (subKeyItem.Equals(crxId))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 打开或创建注册表
        /// </summary>
        private RegistryKey OpenOrCreateSubRegistryKey(RegistryKey rootKey, string keyName)
        {
            // Returns the existing key opened read-write, or a newly created one, and the caller
            // disposes whichever is returned.
            var key = rootKey.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (key == null)
            {
                key = rootKey.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            return key;
        }

        /// <summary>
        /// True when at least one process named ValraNia.ChromeBridge (the name without its
        /// extension) runs on this machine.
        /// </summary>
        public bool IsChromeBridgeOn()
        {
            Process[] processes = Process.GetProcessesByName("ValraNia.ChromeBridge");
            if ((processes == null) || (processes.Length == 0))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Only the Default profile is read, so an extension removed in another Chrome profile is
        /// not seen.
        /// </summary>
        public bool IsCrxRemovedByManual(string crxId)
        {
            //Chrome配置文件位置（在配置文件中存储了未安装插件和外部卸载插件信息）
            var jsonFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Google\Chrome\User Data\Default\Preferences");
            RPALog.Info("Preferences路径:" + jsonFileName);
            //如果配置存在根据配置文件中的external_uninstalls检查插件是否被静默删除【被手动删除则会添加到此节点】
            if (File.Exists(jsonFileName))
            {
                var jsonFile = (JObject)JsonConvert.DeserializeObject(File.ReadAllText(jsonFileName, Encoding.UTF8));
                // A profile without an "extensions" property has no external uninstalls either.
                if (jsonFile["extensions"]?["external_uninstalls"] != null)
                {
                    var externalUninstallLst = jsonFile["extensions"]["external_uninstalls"].Children().ToList();
                    foreach (var extItem in externalUninstallLst)
                    {
                        // For a string element ToString yields the bare ID without quotes, so it
                        // can be compared exactly with crxId.
                        string extId = extItem.ToString();
                        if (extId.Equals(crxId))
                        {
                            return true;
                        }
                    }
                }

            }
            //其他情况返回false
            return false;
        }
    }
}
