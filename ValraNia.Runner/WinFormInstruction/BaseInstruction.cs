/*
 * Base for window instructions: it keeps the incoming request and its parameter object and offers
 * UI Automation lookups that subclasses call once both fields are set. GetMainWindowByParameters
 * reads getWinformType and finds a window in one of four ways: a stored element description, a
 * selector handed to WinAutoObject, a title match among top-level windows, or a raw handle.
 * FindElementByUIAObject searches the whole desktop tree, while FindWindowByUIAObject looks only
 * at top-level windows; each tries a fixed series of conditions until one matches. Other helpers
 * build an XML selector node from JSON, restore a window and gather an element's text.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using System.Xml;
using ValraNia.Models;
using ValraNia.Models.Processor;
using ValraNia.Selector;
using ValraNia.Utils;
using static System.Net.Mime.MediaTypeNames;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static ValraNia.Models.Processor.CloseWindowResponse;

namespace ValraNia.Runner.WinFormInstruction
{
    public class BaseInstruction
    {
        //窗口类操作常量
        protected const int WM_SYSCOMMAND = 0x112;
        protected const int MF_REMOVE = 0x1000;
        /// <summary>
        /// These SC_ values are Win32 system-menu commands, passed as wParam together with
        /// WM_SYSCOMMAND when sent through SendMessage.
        /// </summary>
        protected const int SC_RESTORE = 0xF120;
        protected const int SC_MOVE = 0xF010;
        protected const int SC_SIZE = 0xF000;
        protected const int SC_MINIMIZE = 0xF020;
        protected const int SC_MAXIMIZE = 0xF030;
        protected const int SC_CLOSE = 0xF060;
        protected const int SC_ACTIVATE = 0x0006; 

        // 窗口类操作  
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(String lpClassName, String lpWindowName);
        /// <summary>
        /// FindWindow above matches only top-level windows by exact class and title and returns a
        /// zero handle when none matches; SendMessage delivers a message to the given window and
        /// waits for it to be handled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// The request's parameter object; every key read by GetMainWindowByParameters comes from
        /// here, so it must be non-null before that call.
        /// </summary>
        protected JObject parameters;

        protected IBotRequestModel request;

        protected AutomationElement FindElementByName(string name)
        {
            AutomationElement root = AutomationElement.RootElement;
            // 查找子节点
            var condition = new PropertyCondition(AutomationElement.NameProperty, name);
            // Walks the entire subtree under the desktop root and returns the first element in
            // tree order whose Name equals the text exactly, or null when none does.
            return root.FindFirst(TreeScope.Descendants | TreeScope.Children, condition);
        }

        protected AutomationElement FindElementByName(AutomationElement parent, string name)
        {
            // 查找子节点
            var condition = new PropertyCondition(AutomationElement.NameProperty, name);
            return parent.FindFirst(TreeScope.Descendants | TreeScope.Children, condition);
        }

        protected AutomationElement FindElementByClassName(string className)
        {
            AutomationElement root = AutomationElement.RootElement;
            // 查找子节点
            var condition = new PropertyCondition(AutomationElement.ClassNameProperty, className);
            return root.FindFirst(TreeScope.Descendants | TreeScope.Children, condition);
        }

        protected AutomationElement FindElementByClassName(AutomationElement parent, string className)
        {
            // 查找子节点
            var condition = new PropertyCondition(AutomationElement.ClassNameProperty, className);
            return parent.FindFirst(TreeScope.Descendants | TreeScope.Children, condition);
        }

        /// <summary>
        /// Tries five strategies in order and keeps the first non-null result: FindWindow by class
        /// and title, then name plus control type anywhere in the tree, then the desktop root for
        /// the desktop class name, then name alone, then class alone. For example, a target with
        /// Name Report, an empty ClassName and ControlType Window skips the first and third steps
        /// and is found by the second if a Window named Report exists. It returns null when nothing
        /// matches.
        /// </summary>
        protected AutomationElement FindElementByUIAObject(UIAObject target)
        {
            AutomationElement targetElement = null;
            // 查找子节点
            if (!string.IsNullOrEmpty(target.Name) && !string.IsNullOrEmpty(target.ClassName))
            {
                var hwnd = FindWindow(target.ClassName, target.Name);
                if(hwnd != IntPtr.Zero)
                    targetElement = AutomationElement.FromHandle(hwnd);
            }
            if (targetElement == null && !string.IsNullOrEmpty(target.Name) && !string.IsNullOrEmpty(target.ControlType))
            {
                AutomationElement root = AutomationElement.RootElement;
                // The control type text is turned into a ControlType by WinPicker, and both the
                // name and the type must match the same element.
                ControlType winCtrlType = WinPicker.GetControlType(target.ControlType);
                var andCondition = new AndCondition(
                        new PropertyCondition(AutomationElement.NameProperty, target.Name),
                        new PropertyCondition(AutomationElement.ControlTypeProperty, winCtrlType)
                    );
                targetElement = root.FindFirst(TreeScope.Descendants | TreeScope.Children, andCondition);
            }
            // Checked only after the earlier searches fail, and it needs just the class name, so a
            // target holding only that class still resolves to the root element.
            if(targetElement == null && "#32769".Equals(target.ClassName))
            {
                targetElement = AutomationElement.RootElement;
            }
            if (targetElement == null && !string.IsNullOrEmpty(target.Name))
            {
                targetElement = FindElementByName(target.Name);
            }
            if (targetElement == null && !string.IsNullOrEmpty(target.ClassName))
            {
                targetElement = FindElementByClassName(target.ClassName);
            }
            return targetElement;
        }

        /// <summary>
        /// Follows the same order as FindElementByUIAObject, but every tree search uses only the
        /// root's direct children. Only top-level windows or the root itself can be returned, never
        /// a control nested inside a window.
        /// </summary>
        protected AutomationElement FindWindowByUIAObject(UIAObject target)
        {
            AutomationElement targetElement = null;
            // 查找子节点
            if (!string.IsNullOrEmpty(target.Name) && !string.IsNullOrEmpty(target.ClassName))
            {
                var hwnd = FindWindow(target.ClassName, target.Name);
                if (hwnd != IntPtr.Zero)
                    targetElement = AutomationElement.FromHandle(hwnd);
            }
            if (targetElement == null && !string.IsNullOrEmpty(target.Name) && !string.IsNullOrEmpty(target.ControlType))
            {
                AutomationElement root = AutomationElement.RootElement;
                ControlType winCtrlType = WinPicker.GetControlType(target.ControlType);
                var andCondition = new AndCondition(
                        new PropertyCondition(AutomationElement.NameProperty, target.Name),
                        new PropertyCondition(AutomationElement.ControlTypeProperty, winCtrlType)
                    );
                targetElement = root.FindFirst(TreeScope.Children, andCondition);
            }
            if (targetElement == null && "#32769".Equals(target.ClassName))
            {
                targetElement = AutomationElement.RootElement;
            }
            if (targetElement == null && !string.IsNullOrEmpty(target.Name))
            {
                AutomationElement root = AutomationElement.RootElement;
                targetElement = root.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, target.Name));
            }
            if (targetElement == null && !string.IsNullOrEmpty(target.ClassName))
            {
                AutomationElement root = AutomationElement.RootElement;
                targetElement = root.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ClassNameProperty, target.ClassName));
            }
            return targetElement;
        }

        protected AutomationElement GetMainWindowByParameters()
        {
            AutomationElement window = null;
            try
            {
                // A missing or non-numeric getWinformType throws, and the catch below turns that
                // into a null result; values other than 0 to 3 also leave the window null.
                int getWinformType = parameters["getWinformType"].Value<int>();
                if (getWinformType == 0)
                {
                    //根据元素取主窗口
                    string winObject = parameters["winObject"].Value<string>();
                    // winObject carries the element description as a JSON string, so it is parsed
                    // a second time. Name, ClassName and ControlType must all be present.
                    JObject winItem = JObject.Parse(winObject);
                    UIAObject target = new UIAObject();
                    target.Name = winItem["Name"].Value<string>();
                    target.ClassName = winItem["ClassName"].Value<string>();
                    target.ControlType = winItem["ControlType"].Value<string>();
                    window = FindWindowByUIAObject(target);

                }
                else if (getWinformType == 1)
                {
                    //使用元素方式
                    WinAutoObject winAuto = new WinAutoObject(parameters["elementObject"].Value<string>());
                    // The selector JSON is passed whole to WinAutoObject, whose findMainWindow
                    // supplies the window.
                    window = winAuto.findMainWindow();
                }
                else if (getWinformType == 2)
                {
                    //根据窗口title获取
                    AutomationElement root = AutomationElement.RootElement;
                    string winformTitle = parameters["winformTitle"].Value<string>();
                    // Both flags are optional and default to 0 when absent; only the value 1
                    // switches them on.
                    int isAddWinform = parameters.Property("isAddWinform") != null ? parameters["isAddWinform"].Value<int>() : 0;
                    int isMatch = parameters.Property("isMatch") != null ? parameters["isMatch"].Value<int>() : 0;
                    if (isAddWinform == 1)
                    {
                        // With isAddWinform set, winformType is read as a class name that
                        // candidate windows must also carry.
                        string winformType = parameters["winformType"].Value<string>();
                        if (isMatch == 1)
                        {
                            // Substring mode collects the top-level windows of that class and
                            // keeps the first, in collection order, whose title contains
                            // winformTitle. For example, a title of Report matches a window named
                            // Report - Draft.
                            AutomationElementCollection aes = root.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ClassNameProperty, winformType));
                            foreach (AutomationElement item in aes)
                            {
                                // Contains compares ordinally and is case-sensitive, so report
                                // would not match Report.
                                if (item.Current.Name.Contains(winformTitle))
                                {
                                    window = item;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            var andCondition = new AndCondition(
                                new PropertyCondition(AutomationElement.NameProperty, winformTitle),
                                new PropertyCondition(AutomationElement.ClassNameProperty, winformType));
                            // Exact mode requires both the full title and the class to be equal on
                            // the same top-level window.
                            window = root.FindFirst(TreeScope.Children, andCondition);
                        }
                    }
                    else
                    {
                        if (isMatch == 1)
                        {
                            // Without a class filter, every top-level window is scanned with the
                            // same substring rule.
                            AutomationElementCollection aes = root.FindAll(TreeScope.Children, Condition.TrueCondition);
                            foreach (AutomationElement item in aes)
                            {
                                if (item.Current.Name.Contains(winformTitle))
                                {
                                    window = item;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            window = root.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, winformTitle));
                        }

                    }
                }
                else if (getWinformType == 3)
                {
                    string winformHandle = parameters["winformHandle"].Value<string>();
                    IntPtr intPtr = IntPtr.Zero;
                    // The handle may be hex with a 0x or 0X prefix, or plain decimal. For example,
                    // 0x1A2B and 6699 give the same handle. Text outside the signed 32-bit range,
                    // or with other characters, throws and ends in the catch below.
                    if (winformHandle.StartsWith("0x") || winformHandle.StartsWith("0X"))
                    {
                        intPtr = (IntPtr)Convert.ToInt32(winformHandle, 16);
                    }
                    else
                    {
                        intPtr = (IntPtr)Convert.ToInt32(winformHandle);
                    }
                    
                    window = AutomationElement.FromHandle(intPtr);
                }
            }catch(Exception e)
            {
                // Failures are only written to the console, and callers get a null window.
                Console.WriteLine("获取窗体异常:" + e.Message);
            }
            
            return window;
        }

        /// <summary>
        /// 激活窗口
        /// </summary>
        /// <param name="win"></param>
        protected void ActivateWindow(AutomationElement win)
        {
            try
            {
                // Unlike the derived Activate, this always sets Normal, so a maximized window is
                // brought back to normal size as well.
                WindowPattern? wp = win.GetCurrentPattern(WindowPattern.Pattern) as WindowPattern;
                wp.SetWindowVisualState(WindowVisualState.Normal);

            }
            catch (Exception ex)
            {
                // This fallback has no catch of its own, so if the invoke step also fails, the
                // exception reaches the caller.
                InvokePattern? ip = win.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                ip.Invoke();
            }
        }

        /// <summary>
        /// Builds a selector element from JSON shaped as a selector object plus a tag_list array,
        /// adding one child element for each tag_list entry in order. The returned element is
        /// created by a new XmlDocument but is not appended to it.
        /// </summary>
        protected XmlElement ConvertElementObjectToXmlNode(string elementObject)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("selector");
            JObject element = JObject.Parse(elementObject);
            // The name, type, winTitle and screenshot keys are read without a presence check. Mode
            // is the only one checked, and it becomes an empty attribute when absent.
            JObject selector = element["selector"].Value<JObject>(); 
            root.SetAttribute("name", selector["name"].Value<string>());
            root.SetAttribute("type", selector["type"].Value<string>());
            root.SetAttribute("winTitle", selector["winTitle"].Value<string>());
            root.SetAttribute("screenshot", selector["screenshot"].Value<string>());
            root.SetAttribute("mode", selector["mode"] != null ? selector["mode"].Value<string>() : string.Empty);
            JArray children = element["tag_list"].Value<JArray>();
            for (int i = 0; i < children.Count; i++)
            {
                JObject child = children[i].Value<JObject>();
                // Each entry picks its tag in the priority uia, wnd, acc, java, so an entry
                // carrying both uia and wnd yields a uia element. An entry with none of the four
                // leaves node null, and reading its keys below then throws.
                string tag = "uia";
                JObject node = child[tag] != null ? child[tag].Value<JObject>() : null;
                if (node == null && child["wnd"] != null)
                {
                    tag = "wnd";
                    node = child["wnd"].Value<JObject>();
                }
                if (node == null && child["acc"] != null)
                {
                    tag = "acc";
                    node = child["acc"].Value<JObject>();
                }
                if (node == null && child["java"] != null)
                {
                    tag = "java";
                    node = child["java"].Value<JObject>();
                }
                XmlElement ele = doc.CreateElement(tag);
                // Only keys present on the node become attributes, so absent keys are left off
                // rather than written as empty.
                if (node["name"] != null) ele.SetAttribute("name", node["name"].Value<string>());
                if (node["type"] != null) ele.SetAttribute("type", node["type"].Value<string>());
                if (node["class"] != null) ele.SetAttribute("class", node["class"].Value<string>());
                if (node["aid"] != null) ele.SetAttribute("aid", node["aid"].Value<string>());
                if (node["index"] != null) ele.SetAttribute("index", node["index"].Value<string>());
                // An optional object becomes a nested optional element that can carry the same
                // five attributes.
                if (child["optional"] != null)
                {
                    JObject optional = child["optional"].Value<JObject>();
                    XmlElement ele2 = doc.CreateElement("optional");
                    if (optional["name"] != null) ele2.SetAttribute("name", optional["name"].Value<string>());
                    if (optional["type"] != null) ele2.SetAttribute("type", optional["type"].Value<string>());
                    if (optional["class"] != null) ele2.SetAttribute("class", optional["class"].Value<string>());
                    if (optional["aid"] != null) ele2.SetAttribute("aid", optional["aid"].Value<string>());
                    if (optional["index"] != null) ele2.SetAttribute("index", optional["index"].Value<string>());
                    ele.AppendChild(ele2);
                }
                root.AppendChild(ele);
            }
            return root;
        }


        /// <summary>
        /// Returns a document's full text through its text pattern when it has one. Otherwise it
        /// concatenates the Name of the element and of each descendant with no separator, then
        /// falls back to HelpText if the result is still empty. For example, an element named Total
        /// with descendants named 12 and USD gives Total12USD.
        /// </summary>
        protected string getInnerText(AutomationElement element)
        {
            string text = "";
            //判断是否文档类型
            if (element.Current.ControlType == ControlType.Document)
            {
                bool supportsTextPattern = element.TryGetCurrentPattern(TextPattern.Pattern, out object patternObj);
                if (supportsTextPattern)
                {
                    // int.MaxValue as the length sets no practical limit on the returned text.
                    return ((TextPattern)patternObj).DocumentRange.GetText(int.MaxValue);
                }
            }

            text = string.Empty;
            text += element.Current.Name;
            // Every element in the subtree is visited, so a large container makes this call slow
            // and the text long.
            AutomationElementCollection elements = element.FindAll(TreeScope.Descendants | TreeScope.Children, Condition.TrueCondition);
            foreach (AutomationElement ele in elements)
            {
                text += ele.Current.Name;
            }
            //如果里面的Name获取为空，尝试获取HelpText
            if (string.IsNullOrEmpty(text))
            {
                // HelpText is read only when the element and all its descendants have empty names;
                // a null property value yields an empty string.
                object? helpTextProValue = element.GetCurrentPropertyValue(AutomationElement.HelpTextProperty);
                text = helpTextProValue != null ? helpTextProValue.ToString() : string.Empty;
            }
            return text;
        }
    }
}
