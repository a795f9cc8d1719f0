/*
 * Finds a desktop window by one of five lookup modes and reports it as a compact JSON string
 * holding Name, ClassName and ControlType. WindowExist reads getWinformType from the request
 * parameters and tries one branch. Mode 0 matches a stored description, 1 uses the window that
 * owns a stored element, 2 the foreground window, 3 a numeric handle, and 4 the desktop root.
 * Every success sets found and stores the JSON under winObject. The shared tail then sets status
 * 0, or status 1 with a null winObject, so the result always carries that key.
 */
using Accessibility;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using ValraNia.BLL.Global;
using ValraNia.BLL.OperateHelper;
using ValraNia.Models;
using ValraNia.Selector;
using ValraNia.Utils;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0190.寻找窗体
    /// </summary>
    public class GetWindow0190 : BaseInstruction
    {
        /// <summary>
        /// 获取当前活动窗口（用于寻找非WinForm类型窗口）
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Keeps the request for echoing into the response, and its parameter object for the keyed
        /// lookups in WindowExist.
        /// </summary>
        public GetWindow0190(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// 寻找窗口是否存在
        /// </summary>
        /// <returns></returns>
        public IBotResponseModel WindowExist()
        {
            // The response copies command, version and request serial from the request and gets a
            // fresh GUID as its own result serial on each call.
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            // Only the values 0 to 4 select a branch. Any other value leaves found false and falls
            // through to the not-found response.
            int getWinformType = parameters["getWinformType"].Value<int>();
            var respparameters = new System.Collections.Generic.Dictionary<string, dynamic>();
            bool found = false;
            if (getWinformType == 0)
            {
                string winformTitle = parameters["winformTitle"].Value<string>();
                // winformTitle is itself a JSON string in the same Name/ClassName/ControlType
                // shape the other modes return. A winObject from modes 1 to 4 can therefore be
                // passed back here as mode 0 input.
                JObject obj = JObject.Parse(winformTitle);
                string Name = obj["Name"].Value<string>();
                string ClassName = obj["ClassName"].Value<string>();
                string ControlType = obj["ControlType"].Value<string>();
                UIAObject winformUia = new UIAObject();
                winformUia.Name = Name;
                winformUia.ClassName = ClassName;
                winformUia.ControlType = ControlType;

                AutomationElement winform = FindWindowByUIAObject(winformUia);
                if (winform != null)
                {
                    // When isAddWinform is 1, the matched window must also have a ClassName
                    // exactly equal to winformType. Equals is ordinal and case-sensitive. A
                    // mismatch leaves found false, and the request is reported as not found even
                    // though a window matched.
                    int isAddWinform = parameters["isAddWinform"].Value<int>();
                    if (isAddWinform == 1)
                    {
                        string winformType = parameters["winformType"].Value<string>();
                        if (winform.Current.ClassName.Equals(winformType))
                        {
                            // Mode 0 echoes the caller's input string unchanged rather than
                            // rebuilding it from the element that was found.
                            respparameters.Add("winObject", winformTitle);
                            found = true;
                        }
                    }
                    else
                    {
                        respparameters.Add("winObject", winformTitle);
                        found = true;
                    }
                }
            }
            else if (getWinformType == 1)
            {
                string elementObject = parameters["elementObject"].Value<string>();
                WinAutoObject targetTreeNodeWinObj = new WinAutoObject(elementObject);
                // The reply describes WinAutoObject.MainWindow, the stored description, rather
                // than reading properties from the live element returned here.
                AutomationElement winform = targetTreeNodeWinObj.findMainWindow();
                if (winform != null)
                {
                    // The JSON is built as a JObject, so a quote or backslash in a window name is
                    // escaped and the string parses again in getWinformType 0.
                    respparameters.Add("winObject", new JObject { { "Name", targetTreeNodeWinObj.MainWindow.Name }, { "ClassName", targetTreeNodeWinObj.MainWindow.ClassName }, { "ControlType", targetTreeNodeWinObj.MainWindow.ControlType } }.ToString(Newtonsoft.Json.Formatting.None));
                    found = true;
                }
            }
            else if (getWinformType == 2)
            {
                // Mode 2 takes whatever window is in the foreground, WinForms or not, so the
                // result depends on focus at the moment of the call.
                IntPtr handle = GetForegroundWindow();
                AutomationElement winform = AutomationElement.FromHandle(handle);
                if (winform != null)
                {
                    // ControlType is written as its ProgrammaticName, for example
                    // "ControlType.Window", so mode 0 can compare it as text.
                    respparameters.Add("winObject", new JObject { { "Name", winform.Current.Name }, { "ClassName", winform.Current.ClassName }, { "ControlType", winform.Current.ControlType.ProgrammaticName } }.ToString(Newtonsoft.Json.Formatting.None));
                    found = true;
                }
            }
            else if (getWinformType == 3)
            {
                string winformHandle = parameters["winformHandle"].Value<string>();
                IntPtr winformHWND = IntPtr.Zero;
                try
                {
                    // Handles can be hex or decimal. "0x1A2B" is parsed in base 16, which accepts
                    // the prefix, to 6699; "6699" gives the same handle in decimal. Text that does
                    // not parse, or overflows Int32, throws into the catch below.
                    if (winformHandle.StartsWith("0x") || winformHandle.StartsWith("0X"))
                        winformHWND = (IntPtr)Convert.ToInt32(winformHandle, 16);
                    else
                        winformHWND = (IntPtr)Convert.ToInt32(winformHandle);

                    AutomationElement winform = AutomationElement.FromHandle(winformHWND);
                    if (winform != null)
                    {
                        respparameters.Add("winObject", new JObject { { "Name", winform.Current.Name }, { "ClassName", winform.Current.ClassName }, { "ControlType", winform.Current.ControlType.ProgrammaticName } }.ToString(Newtonsoft.Json.Formatting.None));
                        found = true;
                    }
                }
                catch (Exception exp)
                {
                    // The catch covers both parse errors and FromHandle failures. It returns early
                    // with status 1 and puts the handle text and the exception message in the
                    // reason, skipping the shared tail.
                    respparameters.Add("winObject", null);
                    responseData.result_status = 1;
                    responseData.result_status_reason = "无法找到句柄为" + winformHandle + "的窗体,消息:" + exp.Message;
                    responseData.parameter_object = respparameters;
                    return responseData;
                }
            }
            else if (getWinformType == 4)
            {
                // Mode 4 returns the desktop root element, so it succeeds whenever RootElement is
                // available.
                AutomationElement winform = AutomationElement.RootElement;
                if (winform != null)
                {
                    respparameters.Add("winObject", new JObject { { "Name", winform.Current.Name }, { "ClassName", winform.Current.ClassName }, { "ControlType", winform.Current.ControlType.ProgrammaticName } }.ToString(Newtonsoft.Json.Formatting.None));
                    found = true;
                }
            }

            // Every failed branch ends here with winObject set to null. No branch adds the key
            // before setting found, so the key is never added twice.
            if (found)
            {
                responseData.result_status = 0;
                responseData.result_status_reason = "success";
            }
            else
            {
                respparameters.Add("winObject", null);
                responseData.result_status = 1;
                responseData.result_status_reason = "窗口未找到";
            }
            responseData.parameter_object = respparameters;
            return responseData;
        }
    }
}
