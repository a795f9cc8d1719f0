/*
 * Reads one piece of information from a window found through the request parameters: its title,
 * the text it shows, or the name of the process that owns it. GetWinformInfo picks the piece from
 * the operation parameter. The result goes back as the string winProperty. If no window is found,
 * the response carries status 1 and no parameter object.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Automation;
using ValraNia.BLL.Global;
using ValraNia.Models;
using ValraNia.Utils;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0203.获取Winform窗体信息
    /// </summary>
    public class GetWinformInfoOfWin0203 : BaseInstruction
    {
        public GetWinformInfoOfWin0203(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// 获取Winform窗体信息
        /// </summary>
        /// <returns></returns>
        public IBotResponseModel GetWinformInfo()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            // The window comes from the base class helper, which reads its own keys from the same
            // request parameters.
            AutomationElement mainWindow = GetMainWindowByParameters();
            string resString = string.Empty;
            var respparameters = new System.Collections.Generic.Dictionary<string, dynamic>();
            // operation is read before the null check, so it must be present even when the window
            // turns out to be missing.
            int operation = parameters["operation"].Value<int>();
            if (mainWindow != null)
            {
                if (operation == 0)
                {
                    resString = mainWindow.Current.Name;
                }
                else if (operation == 1)
                {
                    // Descendants already includes children, so the search covers the whole
                    // subtree. Text names, document text and edit names are appended in that order
                    // with no separator, so the output runs together as one string.
                    AutomationElementCollection textElementList = mainWindow.FindAll(TreeScope.Children | TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Text));
                    foreach (AutomationElement textElement in textElementList)
                        resString += textElement.Current.Name;

                    AutomationElementCollection documentList = mainWindow.FindAll(TreeScope.Children | TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Document));
                    foreach (AutomationElement document in documentList)
                    {
                        object patternObj;
                        bool supportsTextPattern = document.TryGetCurrentPattern(TextPattern.Pattern, out patternObj);
                        if (supportsTextPattern)
                        {
                            // Documents without a TextPattern are skipped. Passing int.MaxValue as
                            // the length limit returns the whole document range.
                            resString += ((TextPattern)patternObj).DocumentRange.GetText(int.MaxValue);
                        }
                    }

                    AutomationElementCollection editElementList = mainWindow.FindAll(TreeScope.Children | TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Edit));
                    foreach (AutomationElement editElement in editElementList)
                        resString += editElement.Current.Name;
                }
                else if (operation == 2)
                {
                    // ProcessName is the executable name without its extension. The process is
                    // found through the ProcessId that UI Automation reports for the window.
                    Process p = Process.GetProcessById(mainWindow.Current.ProcessId);
                    if (p != null)
                        resString = p.ProcessName;
                }

                // An operation other than 0, 1 or 2 still reports success, with an empty
                // winProperty.
                respparameters.Add("winProperty", resString);
                responseData.parameter_object = respparameters;
                responseData.result_status = 0;
                responseData.result_status_reason = "success";
            }
            else
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "窗体未找到";
            }
            return responseData;
        }
    }
}
