/*
 * Asks the running client application to show an alert notification. The constructor stores the
 * alert settings. ShowAlertsForm copies them into GlobalVariables.alertParam, finds the client's
 * main window by its title for the given clientType, and posts it a custom message. The method
 * does not wait for the alert and always answers success.
 */
using ValraNia.BLL.Global;
using ValraNia.BLL.MessageHandler;
using ValraNia.BLL.OperateHelper;
using ValraNia.Models;
using System;
using System.Runtime.InteropServices;
using ValraNia.Utils;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0201.消息提醒
    /// </summary>
    public class MessageNotify
    {
        /// <summary>
        /// These values are only copied into GlobalVariables.alertParam; they are not sent with the
        /// window message.
        /// </summary>
        private string message = string.Empty;
        private int operation;
        private int messageType;
        private int messageLocation;
        private int shutdownTimeout;

        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        private extern static int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        public MessageNotify(int _operation, int _messageType, int _messageLocation, string _message, int _shutdownTimeout)
        {
            this.operation = _operation;
            this.messageType = _messageType;
            this.messageLocation = _messageLocation;
            this.message = _message;
            this.shutdownTimeout = _shutdownTimeout;
        }

        /// <summary>
        /// 调起消息提醒
        /// </summary>
        /// <returns></returns>
        public IBotResponseModel ShowAlertsForm(string command, string version, string request_serial_no, string clientType)
        {
            // This must happen before PostMessage. The message has wParam and lParam set to 0, so
            // the settings reach the receiver only through this shared global.
            GlobalVariables.alertParam = new AlertParam
            {
                operation = this.operation,
                messageType = this.messageType,
                messageLocation = this.messageLocation,
                shutdownTimeout = this.shutdownTimeout,
                message = this.message
            };
            IntPtr mainHWnd = IntPtr.Zero;
            // Only "rpa" and "magicbox" map to a window title. For any other clientType the handle
            // stays IntPtr.Zero.
            if(clientType == "rpa")
            {
                mainHWnd = Win32Helper.FindWindow(null, "闪电RPA");
            }
            else if(clientType == "magicbox")
            {
                mainHWnd = Win32Helper.FindWindow(null, "闪电魔盒");
            }
            
            // PostMessage queues the message and returns at once. Its return value is not checked.
            PostMessage(mainHWnd, (int)MessageType.WM_CODE_MESSAGE, 0, 0);

            // The response reports success whether or not the window was found or the post was
            // accepted.
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = command;
            responseData.version = version;
            responseData.type = 1;
            responseData.request_serial_no = request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
