/*
 * Settings page for two preferences: whether the program starts when the user signs in to Windows,
 * kept as a named value under the current user's Run registry key, and what closing the main
 * window does, kept as a combo-box index in a per-user config.xml. On load, the switch shows
 * whether that Run value exists and the combo box shows the stored index. Toggling the switch only
 * relabels it; nothing is written until save. Saving writes the registry first and then the XML
 * file. The message box reports only the registry result.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using ValraNia.Utils.Utils;
using Newtonsoft.Json.Linq;
using System.IO;
using ValraNia.Utils.Log;
using System.Diagnostics;

namespace ValraNia.MagicBox.Setting
{
    public partial class ucNormal : UserControl
    {
        /// <summary>
        /// Full path of config.xml inside the folder passed to the second constructor; both loading
        /// and saving the close option use it.
        /// </summary>
        private string settingPath = string.Empty;
        public ucNormal()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the designer controls exist before the path is stored.
        /// </summary>
        public ucNormal(string userIdPath) : this()
        {
            this.settingPath = Path.Combine(userIdPath, "config.xml");
        }

        private void ucNormal_Load(object sender, EventArgs e)
        {
            // The switch is set from the registry here, which also fires its changed handler and
            // updates the status label.
            this.switchButtonCheck.SwitchChecked = this.IsExistKey();
            this.SetAboutClose();
        }

        /// <summary>
        /// Falls back to the first option (index 0) when the file is missing or the node text is
        /// not an integer. For example, "1" selects the second item and "abc" selects the first.
        /// </summary>
        private void SetAboutClose()
        {
            if (File.Exists(this.settingPath) == false)
            {
                this.cmbCloseMainFrm.SelectedIndex = 0;
            }
            else
            {
                string val = XmlUtil.ReadNodeText(this.settingPath, "Setting/AboutClose");
                int index = 0;
                if(Int32.TryParse(val,out index))
                {
                    this.cmbCloseMainFrm.SelectedIndex = index;
                }
                else
                {
                    this.cmbCloseMainFrm.SelectedIndex = 0;
                }
            }
        }

        private void switchButtonCheck_SwitchCheckedChanged(object sender, EventArgs e)
        {
            if (this.switchButtonCheck.SwitchChecked)
            {
                this.lblStatus.Text = "已开启";
            }
            else
            {
                this.lblStatus.Text = "已关闭";
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            bool isAutoRunSaved = this.AutoRunning();

            this.SaveAboutClose();

            MessageBox.Show(isAutoRunSaved ? "保存成功" : "开机启动设置失败", "提示");

        }

        /// <summary>
        /// 最小化/关闭主窗口
        /// </summary>
        private void SaveAboutClose()
        {
            // The index is stored as text, for example 1 becomes "1", which SetAboutClose parses
            // back on the next load.
            int closeValue = this.cmbCloseMainFrm.SelectedIndex;
            // A missing file gets a new "Setting" root plus an AboutClose child. An existing file
            // only has that node's text replaced.
            if (File.Exists(this.settingPath) == false)
            {
                XmlUtil.CreateXml(this.settingPath, "Setting");
                XmlUtil.AddXmlNode(this.settingPath, "Setting", "AboutClose", closeValue.ToString());
            }
            else
            {
                XmlUtil.UpdateXmlNodeText(this.settingPath, "Setting/AboutClose", closeValue.ToString());                
            }
        }

        /// <summary>
        /// Opens the Run key read-only and compares each value name to the app name without regard
        /// to case. It returns false when the key is absent, when no name matches, or when any
        /// exception occurs (after logging it).
        /// </summary>
        private bool IsExistKey()
        {

            RegistryKey currentUser = Registry.CurrentUser;
            try
            {
                RegistryKey rk = currentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", false);
                if (rk == null)
                    return false;
                string appName = "ValraNia.MagicBox";
                // 获取该子项下所有键值的名称。  
                string[] valuenames = rk.GetValueNames();
                // The names are already copied into the array, so the key can be closed before the
                // loop.
                rk.Close();

                foreach (string valuename in valuenames)
                {
                    if (valuename.ToUpper() == appName.ToUpper())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                RPALog.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Opens the Run key for writing, creating it if absent. It then adds or removes the app's
        /// value to match the switch. Returns true unless an exception is caught and logged.
        /// </summary>
        private bool AutoRunning()
        {
            try
            {
                RegistryKey currentUser = Registry.CurrentUser;
                RegistryKey rk = currentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                if (rk == null)
                {
                    rk = currentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                }
                string appName = "ValraNia.MagicBox";

                if (this.switchButtonCheck.SwitchChecked)
                {
                    // The value is the running executable's path plus an argument, for example
                    // C:\App\x.exe becomes "C:\App\x.exe --autorun".
                    string cmdLine = Process.GetCurrentProcess().MainModule.FileName + " --autorun";
                    rk.SetValue(appName, cmdLine);
                    rk.Close();
                }
                else
                {
                    string[] valuenames = rk.GetValueNames();

                    foreach (string valuename in valuenames)
                    {
                        // Deletes only after a case-insensitive match, because
                        // RegistryKey.DeleteValue(string) throws when the name does not exist.
                        if (valuename.ToUpper() == appName.ToUpper())
                        {
                            rk.DeleteValue(appName);
                            rk.Close();
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                RPALog.Error(ex.ToString());
                return false;
            }

        }

    }
}
