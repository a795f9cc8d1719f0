using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValraNia.BLL.Global;
using ValraNia.Models;
using ValraNia.Runner.Delegate;

namespace ValraNia.Runner.WinFormInstruction
{
    public class OpenSelectFileDialog
    {
        private string title = string.Empty;
        private int fileType;
        private int isMultiSelect;
        private int isCheckFileExist;
        private string initDirectory = string.Empty;
        private ChooseFolderDelegate chooseFolderEvent;


        public OpenSelectFileDialog(string _title, int _fileType, int _isMultiSelect, int  _isCheckFileExist, string _initDirectory, ChooseFolderDelegate _chooseFolderEvent)
        {
            title = _title;
            fileType = _fileType;
            isMultiSelect = _isMultiSelect;
            isCheckFileExist = _isCheckFileExist;
            initDirectory = _initDirectory;
            chooseFolderEvent = _chooseFolderEvent;
        }
        /// <summary>
        /// Shows the file picker through the supplied delegate and blocks the calling thread until
        /// the dialog's action has stored a result.
        /// </summary>
        private DialogReturnObject ShowSelectFileDialog()
        {
            DialogReturnObject select_file_dialog= null;

            // The dialog is built and shown inside the delegate's action, so the thread it runs on
            // is chosen by whoever supplies the delegate.
            chooseFolderEvent(new Action(()=> {

                GlobalVariables.formTitleList.Add(title);
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = title;
                // A fileType outside 0 to 6 leaves Filter unset, so the dialog shows no filter.
                switch (fileType)
                {
                    case 0:
                        openFileDialog.Filter = "所有文件(.*)|*.*";
                        break;
                    case 1:
                        openFileDialog.Filter = "Excel文件|*.xls;*.xlsx";
                        break;
                    case 2:
                        openFileDialog.Filter = "Word文件|*.doc;*.docx";
                        break;
                    case 3:
                        openFileDialog.Filter = "文本文件|*.txt";
                        break;
                    case 4:
                        openFileDialog.Filter = "图像文件|*.png;*.jpg;*.bmp";
                        break;
                    case 5:
                        openFileDialog.Filter = "PPT文件|*.ppt;*.pptx";
                        break;
                    case 6:
                        openFileDialog.Filter = "压缩文件|*.zip;*.rar";
                        break;
                }
                // Only the value 1 turns on multi-select or the existence check; any other value
                // keeps the dialog defaults.
                if (isMultiSelect == 1)
                {
                    openFileDialog.Multiselect = true;
                }
                if (isCheckFileExist == 1)
                {
                    openFileDialog.CheckFileExists = true;
                }
                if (!string.IsNullOrWhiteSpace(initDirectory)) {
                    openFileDialog.InitialDirectory = initDirectory;
                }
                // Every selected file is returned, joined by ";" as the choose dialog joins its
                // items; a single pick is its file name alone.
                DialogResult result = openFileDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    select_file_dialog = new DialogReturnObject();
                    select_file_dialog.pressed_button = "确定";
                    select_file_dialog.value = string.Join(";", openFileDialog.FileNames);
                }
                else {
                    select_file_dialog = new DialogReturnObject();
                    select_file_dialog.pressed_button = "取消";
                    select_file_dialog.value = string.Empty;
                }
            }));
            // Polls every 200 ms until the action has filled in both the button and the value;
            // there is no timeout, so this waits as long as the dialog stays open, and forever if
            // the action never runs.
            while (true)
            {
                if(select_file_dialog!=null && select_file_dialog.pressed_button != null && select_file_dialog.value != null)
                {
                    break;
                }
                
                System.Threading.Thread.Sleep(200);
            }

            return select_file_dialog;

        }
        /// <summary>
        /// 选择文件
        /// </summary>
        /// <param name="command"></param>
        /// <param name="version"></param>
        /// <param name="request_serial_no"></param>
        /// <returns></returns>
        public IBotResponseModel GetBotResponseModel(string command, string version, string request_serial_no)
        {
            // Always reports success; a cancelled pick shows up only in pressed_button and an
            // empty value.
            IBotResponseModel response = new IBotResponseModel();
            Dictionary<string, Object> parameter_object = new Dictionary<string, object> {
                { "selectFiles", ShowSelectFileDialog()}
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
