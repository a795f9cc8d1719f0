using Newtonsoft.Json.Linq;
using System;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0195.设置复选框
    /// </summary>
    public class SetCheckBoxOfWin0195 : BaseInstruction
    {
        public SetCheckBoxOfWin0195(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Toggles the check box until it is checked (isChecked 1) or unchecked (isChecked 0).
        /// Status 1 when the element has no TogglePattern.
        /// </summary>
        public IBotResponseModel DoCheck()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            // The Java check comes before the element lookup, so a Java selector gets -1 even when
            // the element is missing.
            WinAutoObject winObj = new WinAutoObject(parameters["elementObject"].Value<string>());
            if (winObj.Java != null)
            {
                responseData.result_status = -1;
                responseData.result_status_reason = "指令不支持Java";
                return responseData;
            }
            AutomationElement element = winObj.findUIATarget();
            if (element == null)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素未找到";
                return responseData;
            }
            if (!element.TryGetCurrentPattern(TogglePattern.Pattern, out object patternObj))
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素不支持勾选操作";
                return responseData;
            }
            TogglePattern toggle = (TogglePattern)patternObj;
            // Any isChecked other than 1, for example 2, asks for unchecked.
            ToggleState wanted = parameters["isChecked"].Value<int>() == 1 ? ToggleState.On : ToggleState.Off;
            // A three-state box passes through Indeterminate, so up to three toggles are needed.
            for (int i = 0; i < 3 && toggle.Current.ToggleState != wanted; i++)
            {
                // The loop condition reads Current.ToggleState again after each toggle, so the
                // loop stops as soon as the wanted state appears.
                toggle.Toggle();
            }
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
