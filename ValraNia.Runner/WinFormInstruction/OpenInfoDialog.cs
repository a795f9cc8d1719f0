/*
 * Shows a message box with a chosen button set and default button, and reports which button label
 * was chosen. With autoClick 0, a standard MessageBox waits for the user. With autoClick 1,
 * MessageBoxTimeout closes the box after timeOut seconds. Both paths map the result to the Chinese
 * button labels the bot expects. GetBotResponseModel blocks until the box closes, then returns the
 * label in an OpenDialogResponseParameter.
 */
using ValraNia.BLL.Global;
using ValraNia.Models;
using ValraNia.Models.WindowsFormModels.OpenDialogInfo;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0200.打开提示框
    /// </summary>
    public class OpenInfoDialog
    {
        /// <summary>
        /// buttonType selects OK, Yes/No, OK/Cancel or Yes/No/Cancel. defaultButtonType must be one
        /// of the values that the chosen buttonType accepts below; otherwise no box is shown.
        /// </summary>
        private string title = string.Empty;
        private string context = string.Empty;
        private int buttonType;
        private int defaultButtonType;
        private int autoClick;
        private int timeOut;

        /// <summary>
        /// 调起带超时的MessageBox
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern int MessageBoxTimeout(IntPtr hWnd, string msg, string Caps, int type, int Id, int time);

        /// <summary>
        /// timeOut is in seconds and is used only on the auto-close path.
        /// </summary>
        public OpenInfoDialog(string _title, string _context, int _buttonType, int _defaultButtonType, int _autoClick, int _timeOut)
        {
            title = _title;
            context = _context;
            buttonType = _buttonType;
            defaultButtonType = _defaultButtonType;
            autoClick = _autoClick;
            timeOut = _timeOut;
        }

        /// <summary>
        /// 调起信息提示框
        /// </summary>
        /// <returns></returns>
        private string ShowInfoDialog()
        {
            string selectButton = string.Empty;
            // The title is added to the shared GlobalVariables.formTitleList before the box
            // appears.
            GlobalVariables.formTitleList.Add(title);
            // An autoClick other than 0 or 1 shows nothing and returns an empty label.
            if (autoClick == 0)
            {
                selectButton = CloseDialogByManual();
            }
            else if (autoClick == 1)
            {
                selectButton = CloseDialogByAutoClick();
            }
            return selectButton;
        }

        /// <summary>
        /// Each branch pairs a style flag with the button set and default button used in
        /// CloseDialogByManual. Every branch maps 32000 to the label of its default button. Result
        /// 6 maps to 是, 7 to 否, 1 to 确定 and 2 to 取消. The timeout is converted to milliseconds, so
        /// timeOut 5 gives 5000.
        /// </summary>
        private string CloseDialogByAutoClick()
        {
            int dialogResult = -1;
            string selectButton = string.Empty;
            if (buttonType == 0)
            {
                // The return value is not read, so this case always reports 确定, however the box
                // was closed.
                MessageBoxTimeout(IntPtr.Zero, context, title, 0x00000000, 0, timeOut * 1000);
                selectButton = "确定";
            }
            else if (buttonType == 1)
            {
                if (defaultButtonType == 1)
                {
                    // With Yes as the default, 32000 is grouped with 6 and so reports 是.
                    dialogResult = MessageBoxTimeout(IntPtr.Zero, context, title, 0x00000004 | 0x00000000, 0, timeOut * 1000);
                    if (dialogResult == 6 || dialogResult == 32000)
                    {
                        selectButton = "是";
                    }
                    else if (dialogResult == 7)
                    {
                        selectButton = "否";
                    }
                }
                else if (defaultButtonType == 2)
                {
                    // The added 0x00000100 flag goes with the second-button default, like Button2
                    // in the manual path. This is why 32000 here joins 7 and reports 否.
                    dialogResult = MessageBoxTimeout(IntPtr.Zero, context, title, 0x00000004 | 0x00000100, 0, timeOut * 1000);
                    if (dialogResult == 6)
                    {
                        selectButton = "是";
                    }
                    else if (dialogResult == 7 || dialogResult == 32000)
                    {
                        selectButton = "否";
                    }
                }
            }
            else if (buttonType == 2)
            {
                if (defaultButtonType == 0)
                {
                    // OK is the default here, so 32000 is grouped with 1 and reports 确定.
                    dialogResult = MessageBoxTimeout(IntPtr.Zero, context, title, 0x00000001, 0, timeOut * 1000);
                    if (dialogResult == 1 || dialogResult == 32000) 
                    { 
                        selectButton = "确定"; 
                    }
                    else if (dialogResult == 2) 
                    { 
                        selectButton = "取消";
                    }
                }
                else if (defaultButtonType == 3)
                {
                    // Like the manual path, defaultButtonType 3 for OK/Cancel makes the second
                    // button, Cancel, the default. So 32000 reports 取消.
                    dialogResult = MessageBoxTimeout(IntPtr.Zero, context, title, 0x00000001 | 0x00000100, 0, timeOut * 1000);
                    if (dialogResult == 1)
                    {
                        selectButton = "确定";
                    }
                    else if (dialogResult == 2 || dialogResult == 32000)
                    {
                        selectButton = "取消";
                    }
                }
            }
            else if (buttonType == 3)
            {
                if (defaultButtonType == 1)
                {
                    // For Yes/No/Cancel with Yes as the default, 32000 and 6 both report 是, 7
                    // reports 否, and 2 reports 取消.
                    dialogResult = MessageBoxTimeout(IntPtr.Zero, context, title, 0x00000003, 0, timeOut * 1000);
                    if (dialogResult == 32000 || dialogResult == 6)
                    {
                        selectButton = "是";
                    }
                    else if (dialogResult == 7)
                    {
                        selectButton = "否";
                    }
                    else if (dialogResult == 2)
                    {
                        selectButton = "取消";
                    }
                }
                else if (defaultButtonType == 2)
                {
                    // With No as the default through the 0x00000100 flag, 32000 is grouped with 7
                    // and reports 否.
                    dialogResult = MessageBoxTimeout(IntPtr.Zero, context, title, 0x00000003 | 0x00000100, 0, timeOut * 1000);
                    if (dialogResult == 6)
                    {
                        selectButton = "是";
                    }
                    else if (dialogResult == 32000 || dialogResult == 7)
                    {
                        selectButton = "否";
                    }
                    else if (dialogResult == 2)
                    {
                        selectButton = "取消";
                    }
                }
                else if (defaultButtonType == 3)
                {
                    // The 0x00000200 flag makes the third button, Cancel, the default. 32000
                    // therefore reports 取消.
                    dialogResult = MessageBoxTimeout(IntPtr.Zero, context, title, 0x00000003 | 0x00000200, 0, timeOut * 1000);
                    if (dialogResult == 6)
                    {
                        selectButton = "是";
                    }
                    else if (dialogResult == 7)
                    {
                        selectButton = "否";
                    }
                    else if (dialogResult == 32000 || dialogResult == 2)
                    {
                        selectButton = "取消";
                    }
                }
            }
            // A buttonType and defaultButtonType pair with no branch, or an unlisted result code,
            // returns an empty string.
            return selectButton;
        }

        private string CloseDialogByManual()
        {
            DialogResult dialogResult = DialogResult.None;
            if (buttonType == 0)
            {
                // ServiceNotification shows the box on the active desktop. It blocks this thread
                // until a button is pressed.
                dialogResult = MessageBox.Show(context, title, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }
            else if (buttonType == 1)
            {
                if (defaultButtonType == 1)
                {
                    dialogResult = MessageBox.Show(context, title, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                else if (defaultButtonType == 2)
                {
                    dialogResult = MessageBox.Show(context, title, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2, MessageBoxOptions.ServiceNotification);
                }
            }
            else if (buttonType == 2)
            {
                if (defaultButtonType == 0)
                {
                    dialogResult = MessageBox.Show(context, title, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                else if (defaultButtonType == 3)
                {
                    dialogResult = MessageBox.Show(context, title, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2, MessageBoxOptions.ServiceNotification);
                }
            }
            else if (buttonType == 3)
            {
                if (defaultButtonType == 1)
                {
                    dialogResult = MessageBox.Show(context, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                else if (defaultButtonType == 2)
                {
                    dialogResult = MessageBox.Show(context, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2, MessageBoxOptions.ServiceNotification);
                }
                else if (defaultButtonType == 3)
                {
                    dialogResult = MessageBox.Show(context, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button3, MessageBoxOptions.ServiceNotification);
                }
            }
            // DialogResult stays None when the pair of types matches no branch, so that case comes
            // back as an empty label. Closing a Yes/No/Cancel box with its close button returns
            // Cancel and so reports 取消.
            string selectButton = string.Empty;
            if (dialogResult == DialogResult.OK)
            {
                selectButton = "确定";
            }
            else if (dialogResult == DialogResult.Cancel)
            {
                selectButton = "取消";
            }
            else if (dialogResult == DialogResult.Yes)
            {
                selectButton = "是";
            }
            else if (dialogResult == DialogResult.No)
            {
                selectButton = "否";
            }
            else if (dialogResult == DialogResult.None)
            {
                selectButton = string.Empty;
            }
            return selectButton;
        }

        public IBotResponseModel GetBotResponseModel(string command, string version, string request_serial_no)
        {
            IBotResponseModel responseData = new IBotResponseModel();
            var parameter = new OpenDialogResponseParameter();
            // This call blocks until the box is closed by the user or by the timeout.
            parameter.selectButton = ShowInfoDialog();

            responseData.command = command;
            responseData.version = version;
            responseData.type = 1;
            responseData.request_serial_no = request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();
            // Unlike the other instructions, the parameter object here is an
            // OpenDialogResponseParameter rather than a dictionary. Status is always 0; an empty
            // selectButton is the only sign that no box was shown.
            responseData.parameter_object = parameter;
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
