using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValraNia.BLL.Global;
using ValraNia.Models;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// WIN-0308~0313 打开 输入框/提示框/多行文本框  
    /// </summary>
    public class OpenInputDialog
    {
        private int dialogType;
        private string title = string.Empty;
        private string instruction = string.Empty;
        private string defaultValue = string.Empty;

        public OpenInputDialog(int _dialogType, string _title, string _instruction, string _defaultValue)
        {
            this.dialogType = _dialogType;
            this.title = _title;
            this.instruction = _instruction;
            this.defaultValue = _defaultValue;
        }

        private DialogReturnObject ShowInputDialog()
        {
            // The title is recorded in the shared form title list before the form opens, so other
            // code reading that list can recognise this window.
            GlobalVariables.formTitleList.Add(title);
            ValraNia.TWinControls.WinformOrder.OpenInfoDialogFrm inputFrm = new ValraNia.TWinControls.WinformOrder.OpenInfoDialogFrm(dialogType, this.title, this.defaultValue, instruction);
            // TopMost keeps the prompt above the automated application windows so the user sees
            // it.
            inputFrm.TopMost = true;
            // ShowDialog blocks this thread until the user closes the form; the button name and
            // text are read only after that.
            inputFrm.ShowDialog();

            DialogReturnObject result = new DialogReturnObject();
            result.pressed_button = inputFrm.buttonName;
            result.value = inputFrm.retString;
            inputFrm.Dispose();
            return result;


        }

        /// <summary>
        /// 输入框获取返回值
        /// </summary>
        /// <param name="command"></param>
        /// <param name="version"></param>
        /// <param name="request_serial_no"></param>
        /// <returns></returns>
        public IBotResponseModel GetBotResponseModel(string command, string version, string request_serial_no)
        {
            // The dialog is shown while the parameter dictionary is built, so this call blocks
            // until the user answers; the status is always reported as success, and the pressed
            // button tells whether the user cancelled.
            IBotResponseModel response = new IBotResponseModel();
            Dictionary<string, Object> parameter_object = new Dictionary<string, object> {
                { "inputContext", ShowInputDialog()}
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
