using Newtonsoft.Json.Linq;
using System;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0193.向元素发送按键
    /// </summary>
    public class SendKeysOfWin0193 : BaseInstruction
    {
        public SendKeysOfWin0193(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Focuses the element and types "text" in SendKeys notation, so "{ENTER}", "^a" and the
        /// like are keys, not characters.
        /// </summary>
        public IBotResponseModel SendText()
        {
            return SendToElement(parameters["text"].Value<string>());
        }

        /// <summary>
        /// Focuses the element and sends the keys to it.
        /// </summary>
        protected IBotResponseModel SendToElement(string keys)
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
            // The keys go to the focused control, which is the element just focused.
            System.Windows.Forms.SendKeys.SendWait(keys);
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
