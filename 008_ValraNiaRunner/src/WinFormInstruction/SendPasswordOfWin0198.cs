using Newtonsoft.Json.Linq;
using System;
using System.Text.RegularExpressions;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0198.向元素输入密码
    /// </summary>
    public class SendPasswordOfWin0198 : BaseInstruction
    {
        public SendPasswordOfWin0198(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Focuses the element and types "password" as it is: the SendKeys special characters are
        /// escaped, so every character is typed literally. The password is never logged.
        /// </summary>
        public IBotResponseModel SendPassword()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            WinAutoObject winObj = new WinAutoObject(parameters["elementObject"].Value<string>());
            if (winObj.Java != null)
            {
                responseData.result_status = -1;
                responseData.result_status_reason = "指令不支持Java";
                return responseData;
            }
            winObj.ActivateWindow();
            AutomationElement element = winObj.findUIATarget();
            if (element == null)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素未找到";
                return responseData;
            }
            try
            {
                element.SetFocus();
            }
            catch (Exception ex)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素无法获得焦点:" + ex.Message;
                return responseData;
            }
            string password = parameters["password"].Value<string>();
            System.Windows.Forms.SendKeys.SendWait(Regex.Replace(password, @"[+^%~(){}\[\]]", "{$0}"));
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
