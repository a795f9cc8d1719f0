/*
 * Reads a drop-down box through UI Automation: optionType 0 returns its current value, and any
 * other optionType returns the list of option texts. When the box has no ValuePattern or its
 * options are not in its own subtree, the code clicks at screen coordinates to open the box. It
 * then waits, uses FromPoint to pick the list element just below the box's bottom edge, and clicks
 * again to close it. The window is activated first, and nothing is wrapped in a try block, so
 * exceptions reach the caller. Java descriptions get status -1, and Acc descriptions asking for
 * options get status 1.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 获取下拉选择框的值
    /// </summary>
    public class GetDropDownBoxOptionsOfWin0213 : BaseInstruction
    {
        /// <summary>
        /// Left-button down and up flags for mouse_event. They are ORed so one call makes a full
        /// click, and with no move flag set the click lands where SetCursorPos put the cursor.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;

        [DllImport("user32.dll")]
        static extern bool SetCursorPos(int x, int y);

        [DllImport("user32.dll")]
        static extern void mouse_event(int mouseEventFlag, int incrementX,
           int incrementY, uint data, UIntPtr extraInfo);

        /// <summary>
        /// Keeps the request and its parameter_object for GetDropItems to read.
        /// </summary>
        public GetDropDownBoxOptionsOfWin0213(IBotRequestModel request)
        {
            this.request = request;
            this.parameters = this.request.parameter_object;
        }

        public IBotResponseModel GetDropItems()
        {
            IBotResponseModel resultM = new IBotResponseModel();
            resultM.command = request.command;
            resultM.version = request.version;
            resultM.type = 1;

            resultM.request_serial_no = request.request_serial_no;
            resultM.result_serial_no = Guid.NewGuid().ToString();

            Dictionary<String, Object> resultPoj = new Dictionary<String, Object>();
            WinAutoObject winObj = new WinAutoObject((String)parameters["elementObject"]);
            // Activation comes before the lookup and before any clicks, which act on whatever is
            // on screen at the computed points.
            winObj.ActivateWindow();
            AutomationElement element = winObj.findUIATarget();
            // A missing element returns status 1 before the Java and optionType checks are
            // reached.
            if (element == null)
            {
                resultM.result_status = 1;
                resultM.result_status_reason = "未能找到目标元素";
                return resultM;
            }
            int optionType = (int)parameters["optionType"];
            if (winObj.Java != null)
            {
                resultM.result_status = -1;
                resultM.result_status_reason = "指令不支持Java";
                return resultM;
            }
            else if (optionType == 0)
            {
                // optionType 0 reads the selected value straight from ValuePattern when the
                // element offers it, with no clicking.
                if (element.TryGetCurrentPattern(ValuePattern.Pattern, out object patternObject))
                {
                    ValuePattern valuePattern = patternObject as ValuePattern;
                    resultPoj.Add("selectItems", valuePattern.Current.Value);
                    resultM.parameter_object = resultPoj;
                    resultM.result_status = 0;
                    resultM.result_status_reason = "success";
                    return resultM;
                }
                else
                {
                    // Without ValuePattern the box is clicked open and then closed again, and
                    // every path through this branch returns status 1.
                    System.Windows.Rect bounds = element.Current.BoundingRectangle;
                    // Centre of the box in whole pixels using integer division: X 100 and Width 81
                    // give x = 100 + 40 = 140.
                    int x = (int)bounds.X + (int)bounds.Width / 2;
                    int y = (int)bounds.Y + (int)bounds.Height / 2;
                    SetCursorPos(x, y);
                    mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, UIntPtr.Zero);
                    // Half a second for the list to appear before it is probed.
                    System.Threading.Thread.Sleep(500);
                    // Probes one pixel below the box's bottom edge, where the open list is
                    // expected. With Y 200 and Height 24 that is 225, and the retry below uses
                    // 224.
                    int y1 = (int)(bounds.Y + bounds.Height) + 1;
                    SetCursorPos(x, y1);
                    AutomationElement listEle = AutomationElement.FromPoint(new System.Windows.Point(x, y1));
                    if (!"ControlType.List".Equals(listEle.Current.ControlType.ProgrammaticName))
                    {
                        y1 = y1 - 1;
                        listEle = AutomationElement.FromPoint(new System.Windows.Point(x, y1));
                    }
                    if (!"ControlType.List".Equals(listEle.Current.ControlType.ProgrammaticName))
                    {
                        // Clicking the centre again closes the box before the failure is reported.
                        SetCursorPos(x, y);
                        mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, UIntPtr.Zero);
                        resultM.result_status = 1;
                        resultM.result_status_reason = "指令操作对象不能识别为下拉选择框.";
                        return resultM;
                    }
                    AutomationElementCollection elements = listEle.FindAll(TreeScope.Children, Condition.TrueCondition);
                    foreach (AutomationElement item in elements)
                    {
                        if (item.TryGetCurrentPattern(ValuePattern.Pattern, out object valuePatternObj))
                        {
                            ValuePattern valuePattern = valuePatternObj as ValuePattern;
                        }
                    }
                    SetCursorPos(x, y);
                    mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, UIntPtr.Zero);
                    resultM.result_status = 1;
                    resultM.result_status_reason = "元素不支持获取当前选中项";
                    return resultM;
                }

            }
            else
            {
                // Declared outside the branches so each closing click can reuse the point that
                // opened the box.
                int x = 0;
                int y = 0;
                // The option list is read only for UI Automation descriptions; an Acc description
                // gets status 1 without any click.
                if (winObj.Acc == null)
                {
                    AutomationElementCollection elements = element.FindAll(TreeScope.Children, Condition.TrueCondition);
                    // A box with no children is opened by clicking its own centre; otherwise its
                    // Button children are clicked instead.
                    if (elements.Count == 0)
                    {
                        System.Windows.Rect bounds = element.Current.BoundingRectangle;
                        x = (int)bounds.X + (int)bounds.Width / 2;
                        y = (int)bounds.Y + (int)bounds.Height / 2;
                        SetCursorPos(x, y);
                        mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, UIntPtr.Zero);
                        System.Threading.Thread.Sleep(500);
                        int y1 = (int)(bounds.Y + bounds.Height) + 1;
                        SetCursorPos(x, y1);
                        AutomationElement listEle = AutomationElement.FromPoint(new System.Windows.Point(x, y1));
                        if (!"ControlType.List".Equals(listEle.Current.ControlType.ProgrammaticName))
                        {
                            y1 = y1 - 1;
                            listEle = AutomationElement.FromPoint(new System.Windows.Point(x, y1));
                        }
                        if (!"ControlType.List".Equals(listEle.Current.ControlType.ProgrammaticName))
                        {
                            SetCursorPos(x, y);
                            mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, UIntPtr.Zero);
                            resultM.result_status = 1;
                            resultM.result_status_reason = "指令操作对象不能识别为下拉选择框.";
                            return resultM;
                        }
                        AutomationElementCollection subEles = listEle.FindAll(TreeScope.Children, Condition.TrueCondition);
                        List<String> selectList = new List<string>();
                        foreach (AutomationElement item in subEles)
                        {
                            // An item's Name is used, falling back to its ValuePattern value.
                            // Items with neither are left out, so the list can be shorter than the
                            // child count or even empty.
                            String name = item.Current.Name;
                            if (string.IsNullOrEmpty(name))
                            {
                                if (item.TryGetCurrentPattern(ValuePattern.Pattern, out object patternObj))
                                {
                                    ValuePattern patternValue = patternObj as ValuePattern;
                                    name = patternValue.Current.Value;
                                }
                            }
                            if (!string.IsNullOrEmpty(name))
                            {
                                selectList.Add(name);
                            }
                        }
                        // An empty list here still ends in success.
                        resultPoj.Add("selectItems", selectList);
                        SetCursorPos(x, y);
                        mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, UIntPtr.Zero);
                    }
                    else
                    {
                        foreach (AutomationElement child in elements)
                        {
                            // Each Button child is clicked open, probed and clicked closed in
                            // turn. The probe mirrors the childless case, but a miss here does not
                            // fail at once.
                            if ("ControlType.Button".Equals(child.Current.ControlType.ProgrammaticName))
                            {
                                System.Windows.Rect bounds = child.Current.BoundingRectangle;
                                x = (int)bounds.X + (int)bounds.Width / 2;
                                y = (int)bounds.Y + (int)bounds.Height / 2;
                                SetCursorPos(x, y);
                                mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, UIntPtr.Zero);
                                System.Threading.Thread.Sleep(500);
                                int y1 = (int)(bounds.Y + bounds.Height) + 1;
                                SetCursorPos(x, y1);
                                AutomationElement listEle = AutomationElement.FromPoint(new System.Windows.Point(x, y1));
                                if (!"ControlType.List".Equals(listEle.Current.ControlType.ProgrammaticName))
                                {
                                    y1 = y1 - 1;
                                    listEle = AutomationElement.FromPoint(new System.Windows.Point(x, y1));
                                }
                                if ("ControlType.List".Equals(listEle.Current.ControlType.ProgrammaticName))
                                {
                                    AutomationElementCollection subEles = listEle.FindAll(TreeScope.Children, Condition.TrueCondition);
                                    List<String> selectList = new List<string>();
                                    foreach (AutomationElement item in subEles)
                                    {
                                        String name = item.Current.Name;
                                        if (string.IsNullOrEmpty(name))
                                        {
                                            if (item.TryGetCurrentPattern(ValuePattern.Pattern, out object patternObj))
                                            {
                                                ValuePattern patternValue = patternObj as ValuePattern;
                                                name = patternValue.Current.Value;
                                            }
                                        }
                                        if (!string.IsNullOrEmpty(name))
                                        {
                                            selectList.Add(name);
                                        }
                                    }
                                    // If the box has more than one Button child, a later
                                    // successful listing replaces the earlier one.
                                    resultPoj["selectItems"] = selectList;
                                }
                                // This closing click runs whether or not a list was found under
                                // this button.
                                SetCursorPos(x, y);
                                mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, UIntPtr.Zero);
                            }
                        }
                        // Fails only when no Button produced a list, which includes a box whose
                        // children contain no Button at all.
                        if (!resultPoj.ContainsKey("selectItems"))
                        {
                            resultM.result_status = 1;
                            resultM.result_status_reason = "指令操作对象不能识别为下拉选择框.";
                            return resultM;
                        }
                    }
                }
                else
                {
                    resultM.result_status = 1;
                    resultM.result_status_reason = "元素不支持获取下拉选项";
                    return resultM;
                }
                // Reached from both the childless and the Button paths; the collected texts go out
                // under selectItems.
                resultM.parameter_object = resultPoj;
                resultM.result_status = 0;
                resultM.result_status_reason = "success";
                return resultM;
            }
        }
    }
}
