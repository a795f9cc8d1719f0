/*
 * Finds an element related to a described Windows control (its parent, its children or its next
 * sibling) and returns it as a new description in the response. The request's elementObject string
 * becomes a WinAutoObject. When that object has no Acc part, the live UI Automation tree is
 * walked: FindParent searches from the main window and leaves its match in the parent field for
 * the caller to read. When an Acc part is present, no tree walk is done, and the related element
 * is expressed by rewriting the slash-separated Acc.Path string. Exceptions in either branch are
 * caught and reported as status 1.
 */
using Accessibility;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;
using ValraNia.Utils;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 获取元素的关联元素
    /// </summary>
    public class GetAssociatedElementOfWin0202 : BaseInstruction
    {
        /// <summary>
        /// Set as a side effect by FindParent. It holds the last root visited, so it is only
        /// meaningful right after FindParent returns true; the callers report status 1 otherwise.
        /// </summary>
        private AutomationElement parent = null;

        /// <summary>
        /// Win32 accessibility entry point that returns the IAccessible object of a window for the
        /// given object ID and interface GUID, handing it back through ppvObject.
        /// </summary>
        [DllImport("Oleacc.dll")]
        public static extern int AccessibleObjectFromWindow(IntPtr hwnd, int dwObjectID, ref Guid refID, ref IAccessible ppvObject);
        /// <summary>
        /// Keeps the request and its parameter_object in the base fields that GetAssociatedElement
        /// reads; nothing is resolved until that method runs.
        /// </summary>
        public GetAssociatedElementOfWin0202(IBotRequestModel request)
        {
            this.request = request;
            this.parameters = this.request.parameter_object;
        }

        /// <summary>
        /// associateType selects the relation: 0 is parent, 1 is children, 2 is next sibling. The
        /// response echoes command, version and request_serial_no and gets a fresh
        /// result_serial_no. Status 0 is set either in the desktop early return or at the very end.
        /// Any other associateType value stores nothing and still reaches the success status.
        /// </summary>
        public IBotResponseModel GetAssociatedElement()
        {
            IBotResponseModel resultM = new IBotResponseModel();
            resultM.command = request.command;
            resultM.version = request.version;
            resultM.type = 1;

            resultM.request_serial_no = request.request_serial_no;
            resultM.result_serial_no = Guid.NewGuid().ToString();

            try
            {
                WinAutoObject winObj = new WinAutoObject((String)parameters["elementObject"]);
                AutomationElement element = winObj.findUIATarget();
                int associateType = (int)parameters["associateType"];
                Dictionary<String, Object> resultPoj = new Dictionary<String, Object>();
                // Without an Acc part the UI Automation branch is used and Java descriptions are
                // refused with status -1; the Acc branch makes no Java check.
                if (winObj.Acc == null)
                {
                    if (winObj.Java != null)
                    {
                        resultM.result_status = -1;
                        resultM.result_status_reason = "指令不支持Java";
                        return resultM;
                    }
                    if (associateType == 0)
                    {
                        //查找父元素
                        if (winObj.MainWindow.Name.Equals(winObj.UIATarget.Name) && winObj.MainWindow.ClassName.Equals(winObj.UIATarget.ClassName) && winObj.MainWindow.ControlType.Equals(winObj.UIATarget.ControlType))
                        {
                            // The target matches the main window by Name, ClassName and
                            // ControlType, so its parent is taken to be the desktop root. Both
                            // MainWindow and UIATarget are overwritten with the desktop's
                            // properties, Acc is cleared, and the label is replaced rather than
                            // extended before success is returned at once.
                            AutomationElement desktop = AutomationElement.RootElement;
                            winObj.MainWindow.AutomationId = desktop.Current.AutomationId;
                            winObj.MainWindow.Name = desktop.Current.Name;
                            winObj.MainWindow.ClassName = desktop.Current.ClassName;
                            winObj.MainWindow.ControlType = desktop.Current.ControlType.ProgrammaticName;
                            winObj.UIATarget.AutomationId = desktop.Current.AutomationId;
                            winObj.UIATarget.Name = desktop.Current.Name;
                            winObj.UIATarget.ClassName = desktop.Current.ClassName;
                            winObj.UIATarget.ControlType = desktop.Current.ControlType.ProgrammaticName;
                            winObj.Label = "桌面";
                            winObj.Acc = null;
                            winObj.Screenshot = String.Empty;
                            resultPoj.Add("winElementResult", winObj);
                            resultM.parameter_object = resultPoj;
                            resultM.result_status = 0;
                            resultM.result_status_reason = "success";
                            return resultM;
                        }
                        // FindParent searches depth first from the main window. If no match is
                        // found, parent is left at whatever root was visited last, so that case
                        // is reported as a failure rather than as a parent.
                        if (!this.FindParent(winObj.findMainWindow(), element))
                        {
                            resultM.result_status = 1;
                            resultM.result_status_reason = "获取关联元素失败";
                            return resultM;
                        }
                        // Only UIATarget is replaced and MainWindow is kept, so the new
                        // description is still resolved from the same main window. The screenshot
                        // is emptied rather than carried over, and the label gets a suffix.
                        winObj.UIATarget.AutomationId = parent.Current.AutomationId;
                        winObj.UIATarget.Name = parent.Current.Name;
                        winObj.UIATarget.ClassName = parent.Current.ClassName;
                        winObj.UIATarget.ControlType = parent.Current.ControlType.ProgrammaticName;
                        winObj.Label = winObj.Label + "父元素";
                        winObj.Screenshot = String.Empty;
                        resultPoj.Add("winElementResult", winObj);
                        resultM.parameter_object = resultPoj;
                    }
                    else if (associateType == 1)
                    {
                        // getSubElementType 0 returns every direct child and 1 returns the child
                        // at subElementPosition; any other value stores no result.
                        int subElementType = (int)parameters["getSubElementType"];
                        if (subElementType == 0)
                        {
                            //获取所有子元素
                            AutomationElementCollection elements = element.FindAll(TreeScope.Children, Condition.TrueCondition);
                            List<WinAutoObject> list = new List<WinAutoObject>();
                            // Each child becomes a new WinAutoObject given the source's MainWindow
                            // and a fresh UIAObject, with no Label, Acc or screenshot set. An
                            // element with no children yields an empty list.
                            foreach (AutomationElement item in elements)
                            {
                                WinAutoObject subWinObj = new WinAutoObject();
                                subWinObj.MainWindow = winObj.MainWindow;
                                UIAObject uiaObj = new UIAObject();
                                uiaObj.AutomationId = item.Current.AutomationId;
                                uiaObj.Name = item.Current.Name;
                                uiaObj.ClassName = item.Current.ClassName;
                                uiaObj.ControlType = item.Current.ControlType.ProgrammaticName;
                                subWinObj.UIATarget = uiaObj;
                                list.Add(subWinObj);
                            }
                            resultPoj.Add("winElementResult", list);
                            resultM.parameter_object = resultPoj;
                        }
                        else if (subElementType == 1)
                        {
                            // The position is 1-based. A position above the child count gives
                            // status 1. A position of 0 or less throws inside the indexer,
                            // which becomes status 1.
                            int position = (int)parameters["subElementPosition"];
                            AutomationElementCollection elements = element.FindAll(TreeScope.Children, Condition.TrueCondition);
                            // Example: with 3 children, position 3 passes this check and reads
                            // index 2, the last child.
                            if (position <= elements.Count)
                            {
                                AutomationElement subEle = elements[position - 1];
                                UIAObject uiaObj = new UIAObject();
                                uiaObj.AutomationId = subEle.Current.AutomationId;
                                uiaObj.Name = subEle.Current.Name;
                                uiaObj.ClassName = subEle.Current.ClassName;
                                uiaObj.ControlType = subEle.Current.ControlType.ProgrammaticName;
                                // Unlike the all-children case, the source object itself is
                                // reused: its UIATarget is swapped while MainWindow and Screenshot
                                // stay as they were.
                                winObj.UIATarget = uiaObj;
                                winObj.Label = winObj.Label + "第" + position + "个子元素";
                            }
                            else
                            {
                                resultM.result_status = 1;
                                resultM.result_status_reason = "获取关联元素失败";
                                return resultM;
                            }
                            resultPoj.Add("winElementResult", winObj);
                            resultM.parameter_object = resultPoj;
                        }
                    }
                    else if (associateType == 2)
                    {
                        // The sibling is found by locating the element among its parent's children
                        // and taking the next one. If the element is the last child, the result is
                        // null; if its parent is not found, the status is 1.
                        if (!FindParent(winObj.findMainWindow(), element))
                        {
                            resultM.result_status = 1;
                            resultM.result_status_reason = "获取关联元素失败";
                            return resultM;
                        }
                        // parent now holds the element's direct container, so its children are the
                        // element and its siblings in tree order.
                        AutomationElementCollection elements = parent.FindAll(TreeScope.Children, Condition.TrueCondition);
                        bool result = false;
                        for (int i = 0; i < elements.Count; i++)
                        {
                            // IsSameElement compares runtime IDs, so only the element itself
                            // matches, even among siblings with the same properties.
                            if (IsSameElement(elements[i], element) && (i < elements.Count - 1))
                            {
                                // The element at i + 1 is the next sibling in the order FindAll
                                // returned. Its properties replace UIATarget, and the label gets a
                                // suffix.
                                AutomationElement neighbor = elements[i + 1];
                                UIAObject uiaObj = new UIAObject();
                                uiaObj.AutomationId = neighbor.Current.AutomationId;
                                uiaObj.Name = neighbor.Current.Name;
                                uiaObj.ClassName = neighbor.Current.ClassName;
                                uiaObj.ControlType = neighbor.Current.ControlType.ProgrammaticName;
                                winObj.UIATarget = uiaObj;
                                winObj.Label = winObj.Label + "的相邻元素";
                                resultPoj.Add("winElementResult", winObj);
                                resultM.parameter_object = resultPoj;
                                result = true;
                            }
                        }
                        if (!result)
                        {
                            // The status is still 0 in this case, with the key present but holding
                            // null.
                            resultPoj.Add("winElementResult", null);
                            resultM.parameter_object = resultPoj;
                        }
                    }
                }
                else
                {
                    IAccessible back = null;
                    GetAccessibleWindow((IntPtr)element.Current.NativeWindowHandle, ref back);
                    // Acc.Path is read as a slash-separated chain of child steps, for example
                    // /child[0]/child[2]. Each step names a child by zero-based index, or all
                    // children when written as a bare /child.
                    String path = winObj.Acc.Path;
                    if (associateType == 0)
                    {
                        // Cuts the last step, so /child[0]/child[2] becomes /child[0]. With no
                        // slash in the path, LastIndexOf returns -1, Substring throws, and the
                        // catch reports status 1.
                        String parentPath = path.Substring(0, path.LastIndexOf("/"));
                        if (string.IsNullOrEmpty(parentPath))
                        {
                            // A one-step path such as /child[0] leaves an empty parent path. Acc
                            // is then cleared, so the returned object carries only its UIA
                            // description.
                            winObj.Acc = null;
                            resultPoj.Add("winElementResult", winObj);

                        }
                        else
                        {
                            winObj.Acc.Path = parentPath;
                            resultPoj.Add("winElementResult", winObj);
                        }
                    }
                    else if (associateType == 1)
                    {
                        int subType = (int)parameters["getSubElementType"];
                        if (subType == 0)
                        {
                            // All children are expressed as an unindexed /child step appended to
                            // the current path.
                            winObj.Acc.Path = path + "/child";
                            resultPoj.Add("winElementResult", winObj);
                        }
                        else
                        {
                            int position = (int)parameters["subElementPosition"];
                            // The 1-based position becomes a zero-based index, so position 3
                            // appends /child[2].
                            winObj.Acc.Path = path + "/child[" + (position - 1) + "]";
                            resultPoj.Add("winElementResult", winObj);
                        }
                    }
                    else if (associateType == 2)
                    {
                        // Takes the last step's index and adds one. For /child[0]/child[2],
                        // lastStr goes from /child[2] to 2] to 2, giving /child[0]/child[3]. A
                        // last step without brackets, such as /child, makes Convert.ToInt32 throw,
                        // which ends in the catch with status 1.
                        String lastStr = path.Substring(path.LastIndexOf("/"));
                        lastStr = lastStr.Substring(lastStr.IndexOf("[") + 1);
                        lastStr = lastStr.Substring(0, lastStr.Length - 1);
                        String neighborPath = path.Substring(0, path.LastIndexOf("/") + 1) + "child[" + (Convert.ToInt32(lastStr) + 1) + "]";
                        winObj.Acc.Path = neighborPath;
                        resultPoj.Add("winElementResult", winObj);
                    }
                    // Set once for all three Acc relations, so each of them returns the rewritten
                    // winObj under winElementResult.
                    resultM.parameter_object = resultPoj;
                }
            }
            catch (Exception e)
            {
                // Any exception here ends with status 1 and no result object: from the lookup, a
                // parameter cast, the tree walk or path parsing.
                resultM.result_status = 1;
                resultM.result_status_reason = "获取关联元素失败";
                return resultM;
            }
            resultM.result_status = 0;
            resultM.result_status_reason = "success";
            return resultM;
        }

        /// <summary>
        /// Depth-first search under root for the direct container of target. parent is set to each
        /// root on entry, so after a true return it holds the container. Example: main window M
        /// holds A, which holds target B; the call on M checks A, recurses into A, matches B and
        /// returns true with parent set to A.
        /// </summary>
        private bool FindParent(AutomationElement root, AutomationElement target)
        {
            parent = root;
            AutomationElementCollection elements = root.FindAll(TreeScope.Children, Condition.TrueCondition);
            foreach (AutomationElement item in elements)
            {
                if (IsSameElement(item, target))
                {
                    parent = root;
                    return true;
                }
                // A child is descended into only if it has children of its own; those children are
                // fetched here for the count and again inside the recursive call.
                AutomationElementCollection subEles = item.FindAll(TreeScope.Children, Condition.TrueCondition);
                if (subEles.Count > 0)
                {
                    if (FindParent(item, target))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Identity is the UI Automation runtime ID, so two distinct elements with identical
        /// AutomationId, Name, ClassName and ControlType are told apart.
        /// </summary>
        private bool IsSameElement(AutomationElement e1, AutomationElement e2)
        {
            return Automation.Compare(e1, e2);
        }

        private String GetInfo(AutomationElement element)
        {
            return element.Current.AutomationId + element.Current.Name + element.Current.ClassName + element.Current.ControlType.ProgrammaticName;
        }

        /// <summary>
        /// Fills IACurrent through the ref parameter by passing the window handle, object ID -4 and
        /// the IID_IAccessible GUID to AccessibleObjectFromWindow.
        /// </summary>
        private void GetAccessibleWindow(IntPtr imWindowHwnd, ref IAccessible IACurrent)
        {
            Guid IID_IAccessible = new Guid(0x618736E0, 0x3C3D, 0x11CF, 0x81, 0x0C, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71);
            AccessibleObjectFromWindow(imWindowHwnd, -4, ref IID_IAccessible, ref IACurrent);
        }
    }
}
