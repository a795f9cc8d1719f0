/*
 * Reads one piece of information from a described Windows element and returns it as a string under
 * winElementAttribute. operation 0 gives the element's text, 1 its value and 2 a geometry
 * attribute. UI Automation is used when the description has no Acc part, and the IAccessible
 * target otherwise. Any exception is caught and reported with the same status 1 as an element that
 * was not found.
 */
using Accessibility;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;
using ValraNia.Utils;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 获取元素信息
    /// </summary>
    public class GetElementInfoOfWin0211 : BaseInstruction
    {
        public GetElementInfoOfWin0211(IBotRequestModel request)
        {
            this.request = request;
            this.parameters = this.request.parameter_object;
        }

        public IBotResponseModel GetElementInfo()
        {
            IBotResponseModel resultM = new IBotResponseModel();
            resultM.command = request.command;
            resultM.version = request.version;
            resultM.type = 1;

            resultM.request_serial_no = request.request_serial_no;
            resultM.result_serial_no = Guid.NewGuid().ToString();

            String resultText = String.Empty;
            Dictionary<String, Object> resultPoj = new Dictionary<String, Object>();
            try
            {
                WinAutoObject winObj = new WinAutoObject((String)parameters["elementObject"]);
                AutomationElement element = winObj.findUIATarget();
                if (element == null)
                {
                    resultM.result_status = 1;
                    resultM.result_status_reason = "元素未找到";
                    return resultM;
                }
                if (winObj.Java != null)
                {
                    resultM.result_status = -1;
                    resultM.result_status_reason = "指令不支持Java";
                    return resultM;
                }
                // An operation outside 0 to 2 leaves resultText empty and still returns success.
                int operation = (int)parameters["operation"];
                if (operation == 0)
                {
                    if (winObj.Acc == null)
                    {
                        resultText = getInnerText(element);
                    }
                    else
                    {
                        IAccessible target = winObj.findACCTarget();
                        // A missing IAccessible target yields an empty string rather than an
                        // error.
                        resultText = target == null ? String.Empty : target.get_accName(Type.Missing);
                    }
                }
                else if (operation == 1)
                {
                    if (winObj.Acc == null)
                    {
                        // Without ValuePattern the UIA element gets status 1; an Acc description
                        // skips this check and reads accValue instead.
                        if (!element.TryGetCurrentPattern(ValuePattern.Pattern, out object patternObject))
                        {
                            resultM.result_status = 1;
                            resultM.result_status_reason = "元素不支持获取值";
                            return resultM;
                        }
                        ValuePattern valuePattern = patternObject as ValuePattern;
                        resultText = valuePattern.Current.Value;
                    }
                    else
                    {
                        IAccessible target = winObj.findACCTarget();
                        resultText = target == null ? String.Empty : target.get_accValue(Type.Missing);
                    }
                }
                else if (operation == 2)
                {
                    // Width and Height come from winObj.Rect as stored, whatever the Acc part.
                    // Left and Top add Rect's offset to the main window's live bounds, so Rect.X
                    // 20 with the window at X 100 reports 120. An unknown attributeName returns an
                    // empty string with success.
                    AutomationElement mainWindow = winObj.findMainWindow();
                    System.Windows.Rect bounds = mainWindow.Current.BoundingRectangle;
                    String attributeName = (String)parameters["attributeName"];
                    if ("Width".Equals(attributeName))
                        resultText = winObj.Rect.Width.ToString();
                    else if ("Height".Equals(attributeName))
                        resultText = winObj.Rect.Height.ToString();
                    else if ("Left".Equals(attributeName))
                    {
                        resultText = (bounds.X + winObj.Rect.X).ToString() ?? "";
                    }
                    else if ("Top".Equals(attributeName))
                    {
                        resultText = (bounds.Y + winObj.Rect.Y).ToString() ?? "";
                    }
                }
                resultPoj.Add("winElementAttribute", resultText);
                resultM.parameter_object = resultPoj;
                resultM.result_status = 0;
                resultM.result_status_reason = "success";
                return resultM;
            }
            catch (Exception e)
            {
                // ignored
            }
            // Reached only from the catch; its reason text matches the missing-element case, so
            // the response does not tell the two apart.
            resultM.result_status = 1;
            resultM.result_status_reason = "元素未找到";
            return resultM;
        }
    }
}
