using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValraNia.BLL.Global;
using ValraNia.Models;
using ValraNia.Runner.Delegate;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 打开 选择文件夹
    /// </summary>
    public class OpenSelectFolderDialog
    {   
        private string title = string.Empty;
        private string defalutPath = string.Empty;
        private ChooseFolderDelegate chooseFolderEvent;

        public OpenSelectFolderDialog(string _title, string _defaultPath, ChooseFolderDelegate _chooseFolderEvent)
        {
            this.title = _title;
            this.defalutPath = _defaultPath;
            this.chooseFolderEvent = _chooseFolderEvent;
        }

        /// <summary>
        /// Shows the folder picker through the supplied delegate and blocks until the user closes
        /// it, returning the chosen path or a cancel result.
        /// </summary>
        public DialogReturnObject ShowSelectFolderDialog()
        {
            DialogReturnObject select_folder_dialog= null;
            chooseFolderEvent(new Action(()=>
            {
                GlobalVariables.formTitleList.Add(title);
                // The Ookii Vista-style folder browser is used, and UseDescriptionForTitle puts
                // the title text in the window caption instead of above the folder tree.
                Ookii.Dialogs.VistaFolderBrowserDialog folderBrowserDialog = new Ookii.Dialogs.VistaFolderBrowserDialog();
                folderBrowserDialog.Description = title;
                folderBrowserDialog.UseDescriptionForTitle = true;
                // A blank default path keeps the dialog's own starting folder.
                if (!string.IsNullOrWhiteSpace(defalutPath))
                {
                    folderBrowserDialog.SelectedPath = defalutPath;
                }


                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    select_folder_dialog = new DialogReturnObject();
                    select_folder_dialog.pressed_button = "确定";
                    select_folder_dialog.value = folderBrowserDialog.SelectedPath;
                }
                else {
                    select_folder_dialog = new DialogReturnObject();
                    select_folder_dialog.pressed_button = "取消";
                    select_folder_dialog.value = string.Empty;
                }
            }));

            // Polls every 200 ms with no timeout until the action has stored a result, so the
            // caller stays blocked while the dialog is open.
            while (true)
            {
                if(select_folder_dialog!=null && select_folder_dialog.pressed_button != null && select_folder_dialog.value != null)
                {
                    break;
                }
                System.Threading.Thread.Sleep(200);
            }

            return select_folder_dialog;
        }
        /// <summary>
        /// 选择文件夹
        /// </summary>
        /// <param name="command"></param>
        /// <param name="version"></param>
        /// <param name="request_serial_no"></param>
        /// <returns></returns>
        public IBotResponseModel GetBotResponseModel(string command, string version, string request_serial_no)
        {
            // Always reports success; a cancelled pick shows up only in pressed_button and an
            // empty path.
            IBotResponseModel response = new IBotResponseModel();
            Dictionary<string, Object> parameter_object = new Dictionary<string, object> {
                { "selectPath", ShowSelectFolderDialog()}
            };
            response.command = command;
            response.version = version;
            response.type = 1;
            response.request_serial_no = request_serial_no;
            response.result_serial_no = Guid.NewGuid().ToString();

            response.parameter_object = parameter_object;
            response.result_status = 0;
            response.result_status_reason = "success";

            return response;
        }
    }
}
