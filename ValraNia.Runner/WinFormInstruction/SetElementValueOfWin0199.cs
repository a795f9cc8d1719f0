using Accessibility;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0199.设置元素值
    /// </summary>
    public class SetElementValueOfWin0199 : BaseInstruction
    {
        public SetElementValueOfWin0199(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Sets "value" through ValuePattern, or through MSAA accValue when the selector has an Acc
        /// path. Status 1 when the element doesn't support setting a value.
        /// </summary>
        public IBotResponseModel SetValue()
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
            AutomationElement element = winObj.findUIATarget();
            // The MSAA lookup runs only when the selector has an Acc path and UIA found the
            // element; otherwise acc stays null.
            IAccessible acc = winObj.Acc == null || element == null ? null : winObj.findACCTarget();
            // With an Acc path both lookups must succeed. An MSAA miss reports not found and does
            // not fall back to ValuePattern.
            if (element == null || (winObj.Acc != null && acc == null))
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素未找到";
                return responseData;
            }
            string value = parameters["value"].Value<string>();
            try
            {
                // MSAA takes precedence, so ValuePattern is never tried for a selector with an Acc
                // path.
                if (acc != null)
                {
                    // Child id 0 is CHILDID_SELF, so the value goes to the accessible object
                    // itself and not to one of its children.
                    acc.set_accValue(0, value);
                }
                else if (element.TryGetCurrentPattern(ValuePattern.Pattern, out object patternObj))
                {
                    ((ValuePattern)patternObj).SetValue(value);
                }
                else
                {
                    responseData.result_status = 1;
                    responseData.result_status_reason = "元素不支持设置值";
                    return responseData;
                }
            }
            catch (Exception ex)
            {
                // A read-only or disabled element refuses the value.
                responseData.result_status = 1;
                // The exception message is appended so the caller can see why the element refused
                // the value.
                responseData.result_status_reason = "元素不支持设置值:" + ex.Message;
                return responseData;
            }
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
