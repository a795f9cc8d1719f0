// Stand-in for Ookii.Dialogs.VistaFolderBrowserDialog, which can't be had here. Only the members the
// code uses; it hands on to the WinForms FolderBrowserDialog.
using System.Windows.Forms;

namespace Ookii.Dialogs
{
    /// <summary>
    /// Folder picker. With UseDescriptionForTitle the description is meant for the caption; the
    /// WinForms dialog shows it above the folder tree.
    /// </summary>
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; }
        public bool UseDescriptionForTitle { get; set; }
        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = Description, SelectedPath = SelectedPath ?? string.Empty })
            {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
