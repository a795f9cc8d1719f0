/*
 * Shows a modal selection dialog and returns the user's choice as a bot response. dialogType
 * selects either a combobox form or a data-grid form. Both forms receive the same title, options
 * and instruction. After the form closes, its selected value and pressed button name are copied
 * into a DialogReturnObject. That object is returned under chooseContext with status 0.
 */
using ValraNia.BLL.Global;
using ValraNia.Models;
using ValraNia.TWinControls.WinformOrder;
using System;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0204.选择对话框
    /// </summary>
    public class OpenChooseDialog
    {
        /// <summary>
        /// These settings are passed straight to the dialog form's constructor.
        /// </summary>
        private string title = string.Empty;
        private string instruction = string.Empty;
        private string chooseContext = string.Empty;
        private int dialogType;
        private int chooseType;
        private string chooseList;
        private int defaultChooseFirst;

        public OpenChooseDialog(int _dialogType, string _title, int _chooseType, string _chooseList, int _defaultChooseFirst, string _instruction)
        {
            this.dialogType = _dialogType;
            this.title = _title;
            this.chooseType = _chooseType;
            this.chooseList = _chooseList;
            this.defaultChooseFirst = _defaultChooseFirst;
            this.instruction = _instruction;
        }

        /// <summary>
        /// 调起选择对话框
        /// </summary>
        /// <returns></returns>
        private DialogReturnObject ShowChooseDialog()
        {
            // The title is added to the shared GlobalVariables.formTitleList before the form
            // opens.
            GlobalVariables.formTitleList.Add(title);
            DialogReturnObject chooseOption = new DialogReturnObject();
            if (dialogType == 0)
            {
                OpenChooseDialogFrmByCombobox openChooseDialog = new OpenChooseDialogFrmByCombobox(title, defaultChooseFirst, chooseType, chooseList, instruction);
                openChooseDialog.TopMost = true;
                // ShowDialog blocks until the form closes. Its selection is read only after that
                // and before Dispose, because Dispose releases the form.
                openChooseDialog.ShowDialog();
                chooseOption.value = openChooseDialog.selectedString;
                chooseOption.pressed_button = openChooseDialog.selectedButtonName;
                openChooseDialog.Dispose();
            }
            else if (dialogType == 1)
            {
                OpenChooseDialogFrmByDataGridView openChooseDialog = new OpenChooseDialogFrmByDataGridView(title, defaultChooseFirst, chooseType, chooseList, instruction);
                openChooseDialog.TopMost = true;
                openChooseDialog.ShowDialog();
                chooseOption.value = openChooseDialog.selectedString;
                chooseOption.pressed_button = openChooseDialog.selectedButtonName;
                openChooseDialog.Dispose();
            }
            // A dialogType other than 0 or 1 shows nothing and returns an empty
            // DialogReturnObject.
            return chooseOption;
        }

        public IBotResponseModel GetBotResponseModel(string command, string version, string request_serial_no)
        {
            var respparameters = new System.Collections.Generic.Dictionary<string, dynamic>();
            // The dialog is shown while the response is being built, so this method blocks until
            // the user closes it.
            respparameters.Add("chooseContext", ShowChooseDialog());

            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = command;
            responseData.version = version;
            responseData.type = 1;
            responseData.request_serial_no = request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();
            responseData.parameter_object = respparameters;
            responseData.result_status = 0;
            // Success is reported whichever button was pressed. The caller tells choices apart
            // through pressed_button.
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
