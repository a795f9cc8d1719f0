/*
 * Finds a desktop UI element from a recorded selector and can report whether it exists or bring
 * its window to the front. The selector can be JSON or XML. Either constructor fills in the
 * main-window description, the target description with a "/child[n]" index path, a list of path
 * steps, and optional ACC and Java paths. findMainWindow searches the desktop's top-level
 * children; findUIATarget walks the step list down from that window; findACCTarget descends an
 * IAccessible tree from the target's window handle. The three find methods cache their results in
 * private fields, while UIATargetExist and ACCTargetExist search again on every call and cache
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows;
using System.Windows.Automation;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace ValraNia.Selector
{
    /// <summary>
    /// 桌面自动化对象
    /// </summary>
    public class WinAutoObject
    {
        /// <summary>
        /// Cache for findMainWindow. Once it is non-null it is returned without searching, and
        /// nothing in this class resets it.
        /// </summary>
        private AutomationElement _mainWindow;
        /// <summary>
        /// Cache for findUIATarget. It is set only after every step has been resolved, or to the
        /// main window when the target describes the main window itself. A failed walk leaves it
        /// null so the next call tries again.
        /// </summary>
        private AutomationElement _uiaTarget;

        /// <summary>
        /// UIA 主窗口对象
        /// </summary>
        public UIAObject MainWindow { get; set; }
        /// <summary>
        /// UIA 目标窗口对象
        /// </summary>
        public UIAObject UIATarget { get; set; }
        /// <summary>
        /// ACC 目标窗口对象
        /// </summary>
        public ACCObject Acc { get; set; }
        /// <summary>
        /// JAVA 目标窗口对象
        /// </summary>
        public JavaObject Java { get; set; }
        /// <summary>
        /// 标签名称
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string Screenshot { get; set; }
        /// <summary>
        /// 坐标位置
        /// </summary>
        public Rect Rect { get; set; }

        /// <summary>
        /// Fills ppvObject with the accessible object of a window. Only GetAccessibleWindow calls
        /// it, and it ignores the returned code.
        /// </summary>
        [DllImport("Oleacc.dll")]
        public static extern int AccessibleObjectFromWindow(IntPtr hwnd, int dwObjectID, ref Guid refID, ref Accessibility.IAccessible ppvObject);

        /// <summary>
        /// Copies up to cChildren children of paccContainer, starting at iChildStart, into
        /// rgvarChildren and reports how many were copied in pcObtained.
        /// </summary>
        [DllImport("Oleacc.dll")]
        public static extern int AccessibleChildren(Accessibility.IAccessible paccContainer, int iChildStart, int cChildren,
            [Out] object[] rgvarChildren, out int pcObtained);

        /// <summary>
        /// Cache for findACCTarget. It is also passed by ref to GetAccessibleWindow, so during a
        /// walk it first holds the window-level object and is then narrowed step by step.
        /// </summary>
        private Accessibility.IAccessible _accTarget = null;
        /// <summary>
        /// Matches a top-level window by exact class name and title. Every caller here runs it only
        /// when both MainWindow.Name and MainWindow.ClassName are non-empty.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// ActivateWindow compares this handle with the main window's and the target's native
        /// handles to skip activation when one of them is already in front.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int Width, int Height, int flags);
        /// <summary>
        /// Called after the window's visual state has been set, to raise the main window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Holds one entry per uia or wnd step after the main-window tag, in selector order. Both
        /// constructors append to it, and findUIATarget resolves the entries one after another,
        /// starting from the main window.
        /// </summary>
        private List<UIAObject> uiaPathNodes = new List<UIAObject>();

        /// <summary>
        /// Leaves every property null. MainWindow and UIATarget must be assigned before calling any
        /// find, Exist or Activate method, because they read their fields directly.
        /// </summary>
        public WinAutoObject()
        {

        }

        /// <summary>
        /// 初始化对象
        /// </summary>
        /// <param name="json"></param>
        public WinAutoObject(string json)
        {
            try
            {
                // Expects a root object with "selector" (name, screenshot) and a "tag_list" array.
                // Element 0 holds the main window under "wnd"; each later element is one path
                // step. Any parse or lookup failure is rethrown by the catch below with a prefixed
                // message.
                var rootObj = JObject.Parse(json);
                System.Console.WriteLine(json);
                var selectorObj = rootObj["selector"].Value<JObject>();
                Label = selectorObj["name"].Value<string>();
                Screenshot = selectorObj["screenshot"].Value<string>();
                var tagListObj = rootObj["tag_list"].Value<JArray>();
                // Main-window fields fall back to an empty string when absent, so the Equals
                // comparisons in findUIATarget and the Exist methods always have a non-null
                // receiver. Target and step fields are simply left unset.
                var mainWndObj = tagListObj[0]["wnd"].Value<JObject>();
                UIAObject main = new UIAObject();
                main.AutomationId = mainWndObj["aid"] != null ? mainWndObj["aid"].Value<string>() : string.Empty;
                main.Name = mainWndObj["name"] != null ? mainWndObj["name"].Value<string>() : string.Empty;
                main.ClassName = mainWndObj["class"] != null ? mainWndObj["class"].Value<string>() : string.Empty;
                main.ControlType = mainWndObj["type"] != null ? mainWndObj["type"].Value<string>() : string.Empty;
                this.MainWindow = main;
                UIAObject uiaTarget = new UIAObject();
                string path = string.Empty;
                JObject uiaObj = null;
                // Each step uses "wnd" if present and "uia" otherwise. The first step with neither
                // key ends the loop, so steps after it are ignored for UIA. Example: step indices
                // 0 then 3 give Path "/child[0]/child[3]" and two nodes. uiaObj ends up as the
                // last step read, and that step describes the target.
                for (int i = 1; i < tagListObj.Count; i++)
                {
                    var tagObj = tagListObj[i].Value<JObject>();
                    string key = "uia";
                    // When a step has both keys, "wnd" wins.
                    if (tagObj["wnd"] != null) key = "wnd";
                    if (tagObj[key] == null)
                    {
                        break;
                    }
                    var wndObj = tagObj[key].Value<JObject>();
                    uiaObj = wndObj;
                    path += "/child[" + wndObj["index"].Value<string>() + "]";
                    UIAObject node = new UIAObject();
                    // Node fields are copied only when present. A node with no index is later
                    // located by a property search instead of by position.
                    if (wndObj["index"] != null) node.Index = wndObj["index"].Value<string>();
                    if (wndObj["name"] != null) node.Name = wndObj["name"].Value<string>();
                    if (wndObj["type"] != null) node.ControlType = wndObj["type"].Value<string>();
                    if (wndObj["class"] != null) node.ClassName = wndObj["class"].Value<string>();
                    if (wndObj["aid"] != null) node.AutomationId = wndObj["aid"].Value<string>();
                    uiaPathNodes.Add(node);
                }
                // With no UIA steps, uiaTarget keeps unset fields and an empty Path. findUIATarget
                // then fails the main-window comparison, walks an empty node list and returns the
                // main window (or the single child of Progman).
                if (uiaObj != null)
                {
                    if (uiaObj["name"] != null) uiaTarget.Name = uiaObj["name"].Value<string>();
                    if (uiaObj["type"] != null) uiaTarget.ControlType = uiaObj["type"].Value<string>();
                    if (uiaObj["class"] != null) uiaTarget.ClassName = uiaObj["class"].Value<string>();
                    if (uiaObj["aid"] != null) uiaTarget.AutomationId = uiaObj["aid"].Value<string>();
                }
                uiaTarget.Path = path;
                this.UIATarget = uiaTarget;
                // This loop does not stop where the UIA loop stopped; it scans every step and
                // appends "/child[index]" for each "acc" entry. Example: acc indices 2 then 0 give
                // "/child[2]/child[0]". Acc stays null when no step has "acc".
                string acc_path = string.Empty;
                for (int i = 1; i < tagListObj.Count; i++)
                {
                    var tagObj = tagListObj[i].Value<JObject>();
                    if (tagObj["acc"] != null)
                    {
                        var accObj = tagObj["acc"].Value<JObject>();
                        acc_path += "/child[" + accObj["index"].Value<string>() + "]";
                    }
                }
                if (!string.IsNullOrEmpty(acc_path))
                {
                    ACCObject acc = new ACCObject();
                    acc.Path = acc_path;
                    this.Acc = acc;
                }
                // The Java path joins bare indices, such as "/1/4", without the child[...]
                // wrapper. The title is read only from the last tag_list element, and only when
                // that element has a java entry with a title.
                string java_path = string.Empty;
                string title = string.Empty;
                for (int i = 1; i < tagListObj.Count; i++)
                {
                    var tagObj = tagListObj[i].Value<JObject>();
                    if (tagObj["java"] != null)
                    {
                        var javaObj = tagObj["java"].Value<JObject>();
                        java_path += "/" + javaObj["index"].Value<string>();

                        if (i == tagListObj.Count - 1 && javaObj["title"] != null)
                        {
                            title = javaObj["title"].Value<string>();
                        }
                    }
                }
                if (!string.IsNullOrEmpty(java_path))
                {
                    JavaObject java = new JavaObject();
                    java.Path = java_path;
                    java.Title = title;
                    this.Java = java;
                }
            }
            catch (Exception ex)
            {
                // The new exception keeps only the original message. It carries no inner
                // exception, so the original type and stack trace are lost to callers.
                throw new Exception("初始化桌面自动化元素异常:" + ex.Message);
            }
        }

        /// <summary>
        /// Builds the same state from an XML selector. Name and screenshot are read from
        /// attributes, the first child is the main window, and later children named uia, wnd, acc
        /// or java are steps. GetAttribute returns an empty string for a missing attribute, so no
        /// main-window field is null. MainWindow and UIATarget control types get a "ControlType."
        /// prefix (type="Pane" becomes "ControlType.Pane"), while step nodes keep the bare name.
        /// </summary>
        public WinAutoObject(XmlElement selectorNode)
        {
            try
            {
                Label = selectorNode.GetAttribute("name");
                Screenshot = selectorNode.GetAttribute("screenshot");
                var wndNode = (XmlElement)selectorNode.ChildNodes[0];
                UIAObject main = new UIAObject();
                main.AutomationId = wndNode.GetAttribute("aid");
                main.Name = wndNode.GetAttribute("name");
                main.ClassName = wndNode.GetAttribute("class");
                // An empty type stays empty instead of becoming the bare prefix "ControlType.".
                main.ControlType = string.IsNullOrEmpty(wndNode.GetAttribute("type")) ? string.Empty : "ControlType." + wndNode.GetAttribute("type");
                this.MainWindow = main;
                var targetNode = wndNode;
                var foundUia = false;
                // The target is the last child named "uia", searched down to index 0. If there is
                // none, the last "wnd" child is used, searching only above index 0. If neither
                // exists, the target stays the main-window element itself.
                for (int i = selectorNode.ChildNodes.Count - 1; i >= 0; i--)
                {
                    if ("uia".Equals(selectorNode.ChildNodes[i].Name))
                    {
                        targetNode = (XmlElement)selectorNode.ChildNodes[i];
                        foundUia = true;
                        break;
                    }
                }
                if (!foundUia)
                {
                    for (int i = selectorNode.ChildNodes.Count - 1; i > 0; i--)
                    {
                        if ("wnd".Equals(selectorNode.ChildNodes[i].Name))
                        {
                            targetNode = (XmlElement)selectorNode.ChildNodes[i];
                            break;
                        }
                    }
                }
                // The step element's own attributes take precedence, and its first child fills any
                // field they leave empty. ChildNodes[0] is null when the step has no children,
                // which the uiaNode != null checks allow for. Example: <uia><e name="OK"
                // type="Button"/></uia> yields Name "OK" and ControlType "ControlType.Button".
                var uiaNode = (XmlElement)targetNode.ChildNodes[0];
                UIAObject uiaTarget = new UIAObject();
                if (!string.IsNullOrEmpty(targetNode.GetAttribute("aid"))) uiaTarget.AutomationId = targetNode.GetAttribute("aid");
                if (string.IsNullOrEmpty(uiaTarget.AutomationId) && uiaNode != null && !string.IsNullOrEmpty(uiaNode.GetAttribute("aid"))) uiaTarget.AutomationId = uiaNode.GetAttribute("aid");
                if (!string.IsNullOrEmpty(targetNode.GetAttribute("name"))) uiaTarget.Name = targetNode.GetAttribute("name");
                if (string.IsNullOrEmpty(uiaTarget.Name) && uiaNode != null && !string.IsNullOrEmpty(uiaNode.GetAttribute("name"))) uiaTarget.Name = uiaNode.GetAttribute("name");
                if (!string.IsNullOrEmpty(targetNode.GetAttribute("class"))) uiaTarget.ClassName = targetNode.GetAttribute("class");
                if (string.IsNullOrEmpty(uiaTarget.ClassName) && uiaNode != null && !string.IsNullOrEmpty(uiaNode.GetAttribute("class"))) uiaTarget.ClassName = uiaNode.GetAttribute("class");
                if (!string.IsNullOrEmpty(targetNode.GetAttribute("type"))) uiaTarget.ControlType = "ControlType." + targetNode.GetAttribute("type");
                if (string.IsNullOrEmpty(uiaTarget.ControlType) && uiaNode != null && !string.IsNullOrEmpty(uiaNode.GetAttribute("type"))) uiaTarget.ControlType = "ControlType." + uiaNode.GetAttribute("type");
                string uia_path = string.Empty;
                string acc_path = string.Empty;
                string java_path = string.Empty;
                string title = string.Empty;
                // One pass over the steps after the main window. uia and wnd steps extend the UIA
                // path and node list, acc steps the ACC path, and java steps the Java path and
                // title. Each reads index from the step itself, falling back to its first child
                // when the step's attribute is empty. Unlike the JSON form, no step kind ends the
                // loop, and the Java title comes from the last java step wherever it sits.
                for (int i = 1; i < selectorNode.ChildNodes.Count; i++)
                {
                    XmlElement item = (XmlElement)selectorNode.ChildNodes[i];
                    if ("uia".Equals(item.Name) || "wnd".Equals(item.Name))
                    {
                        if (string.IsNullOrEmpty(item.GetAttribute("index")))
                        {
                            uia_path += "/child[" + ((XmlElement)item.ChildNodes[0]).GetAttribute("index") + "]";
                        }
                        else
                        {
                            uia_path += "/child[" + item.GetAttribute("index") + "]";
                        }
                        UIAObject node = new UIAObject();
                        // Node fields come only from the step's own attributes, never from its
                        // first child. When the index sits only on the child, the path string gets
                        // it but node.Index stays unset, so getNextNodeByPath finds that step by
                        // properties rather than by position.
                        if (!string.IsNullOrEmpty(item.GetAttribute("index"))) node.Index = item.GetAttribute("index");
                        if (!string.IsNullOrEmpty(item.GetAttribute("name"))) node.Name = item.GetAttribute("name");
                        // The bare type name is kept here. getNextNodeByPath matches it as a
                        // suffix of the element's ProgrammaticName.
                        if (!string.IsNullOrEmpty(item.GetAttribute("type"))) node.ControlType = item.GetAttribute("type");
                        if (!string.IsNullOrEmpty(item.GetAttribute("class"))) node.ClassName = item.GetAttribute("class");
                        if (!string.IsNullOrEmpty(item.GetAttribute("aid"))) node.AutomationId = item.GetAttribute("aid");
                        uiaPathNodes.Add(node);
                    }
                    else if ("acc".Equals(item.Name))
                    {
                        if (string.IsNullOrEmpty(item.GetAttribute("index")))
                        {
                            acc_path += "/child[" + ((XmlElement)item.ChildNodes[0]).GetAttribute("index") + "]";
                        }
                        else
                        {
                            acc_path += "/child[" + item.GetAttribute("index") + "]";
                        }
                    }
                    else if ("java".Equals(item.Name))
                    {
                        if (string.IsNullOrEmpty(item.GetAttribute("index")))
                        {
                            java_path += "/" + ((XmlElement)item.ChildNodes[0]).GetAttribute("index");
                        }
                        else
                        {
                            java_path += "/" + item.GetAttribute("index");
                        }

                        if (string.IsNullOrEmpty(item.GetAttribute("title")))
                        {
                            title = ((XmlElement)item.ChildNodes[0]).GetAttribute("title");
                        }
                        else
                        {
                            title = item.GetAttribute("title");
                        }
                    }
                }
                // The path is stored even when empty. UIATargetExist walks it only when it is
                // non-empty.
                uiaTarget.Path = uia_path;
                this.UIATarget = uiaTarget;
                if (!string.IsNullOrEmpty(acc_path))
                {
                    ACCObject acc = new ACCObject();
                    acc.Path = acc_path;
                    this.Acc = acc;
                }
                if (!string.IsNullOrEmpty(java_path))
                {
                    JavaObject java = new JavaObject();
                    java.Path = java_path;
                    java.Title = title;
                    this.Java = java;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("初始化桌面自动化元素异常:" + ex.Message);
            }
        }

        //上传窗口句柄获取指定Acc接口
        private void GetAccessibleWindow(IntPtr hwnd, ref Accessibility.IAccessible IACurrent)
        {
            // The returned code is discarded, so callers learn of a failure only through the value
            // left in IACurrent.
            Guid guid = new Guid(0x618736E0, 0x3C3D, 0x11CF, 0x81, 0x0C, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71);
            AccessibleObjectFromWindow(hwnd, -4, ref guid, ref IACurrent);
        }

        ////上传窗口对象获取所有Acc的子Acc对象
        private Accessibility.IAccessible[] GetAccessibleChildren(Accessibility.IAccessible paccContainer)
        {
            // The array is sized from accChildCount, and AccessibleChildren fills it starting at
            // child 0. Entries may be VARIANT child IDs rather than IAccessible objects; those
            // keep their place as null. The actual count obtained is discarded.
            var accChildren = new object[paccContainer.accChildCount];
            AccessibleChildren(paccContainer, 0, paccContainer.accChildCount, accChildren, out _);
            return accChildren.Select(c => c as Accessibility.IAccessible).ToArray();
        }

        /// <summary>
        /// 定位主窗口元素
        /// </summary>
        /// <returns></returns>
        public AutomationElement findMainWindow()
        {
            // After the cache check, six strategies run in order against the desktop's direct
            // children: FindWindow by class and title; UIA Name plus ClassName; AutomationId; Name
            // plus ControlType with a class check; Name alone; and ClassName alone. The first
            // three return as soon as they find something.
            if (_mainWindow != null) return _mainWindow;
            AutomationElement desktop = AutomationElement.RootElement;
            // The first two strategies need both Name and ClassName. When FindWindow returns a
            // zero handle, the same pair is tried through a UI Automation search.
            if (!string.IsNullOrEmpty(this.MainWindow.Name) && !string.IsNullOrEmpty(this.MainWindow.ClassName))
            {
                IntPtr hWnd = FindWindow(this.MainWindow.ClassName, this.MainWindow.Name);
                if (hWnd != IntPtr.Zero)
                {
                    _mainWindow = AutomationElement.FromHandle(hWnd);
                }
                if (_mainWindow != null)
                {
                    return _mainWindow;
                }
                var _condition = new AndCondition(new PropertyCondition(AutomationElement.NameProperty, this.MainWindow.Name),
                    new PropertyCondition(AutomationElement.ClassNameProperty, this.MainWindow.ClassName));
                _mainWindow = desktop.FindFirst(TreeScope.Children, _condition);
                if (_mainWindow != null)
                {
                    return _mainWindow;
                }
            }
           
            if (!string.IsNullOrEmpty(this.MainWindow.AutomationId))
            {
                _mainWindow = desktop.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.AutomationIdProperty, this.MainWindow.AutomationId));
                if (_mainWindow != null)
                {
                    return _mainWindow;
                }
            }
            if (!string.IsNullOrEmpty(this.MainWindow.Name) && !string.IsNullOrEmpty(this.MainWindow.ControlType))
            {
                // The stored string is passed to WinPicker.GetControlType to get the value the
                // ControlType property condition compares against.
                var controlType = WinPicker.GetControlType(this.MainWindow.ControlType);
                var _condition = new AndCondition(new PropertyCondition(AutomationElement.NameProperty, this.MainWindow.Name),
                    new PropertyCondition(AutomationElement.ControlTypeProperty, controlType));
                _mainWindow = desktop.FindFirst(TreeScope.Children, _condition);
                // The Name plus ControlType match is accepted only if the recorded ClassName is
                // non-empty and equal to the element's class. A rejected match stays in
                // _mainWindow, and the later searches may replace it.
                if (_mainWindow != null && !string.IsNullOrEmpty(this.MainWindow.ClassName) && this.MainWindow.ClassName.Equals(_mainWindow.Current.ClassName))
                {
                    return _mainWindow;
                }
            }

            // A single window with this Name is taken without checking its class. With several,
            // the first whose class matches is taken. Example: two windows named "Report" with
            // classes A and B and a recorded ClassName of B select the second. If none matches,
            // _mainWindow keeps whatever the earlier search left.
            if (!string.IsNullOrEmpty(this.MainWindow.Name))
            {
                AutomationElementCollection tmp_children = desktop.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, this.MainWindow.Name));
                if (tmp_children.Count == 1)
                {
                    _mainWindow = tmp_children[0];
                }
                else
                {
                    foreach (AutomationElement child in tmp_children)
                    {
                        if (!string.IsNullOrEmpty(this.MainWindow.ClassName) && this.MainWindow.ClassName.Equals(child.Current.ClassName))
                        {
                            _mainWindow = child;
                            break;
                        }
                    }
                }
            }
            // The ClassName search runs only when nothing has been found so far. It mirrors the
            // Name search: one match is taken as is, and several are filtered by Name.
            if (_mainWindow == null && !string.IsNullOrEmpty(this.MainWindow.ClassName))
            {
                AutomationElementCollection tmp_children = desktop.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ClassNameProperty, this.MainWindow.ClassName));
                if (tmp_children.Count == 1)
                {
                    _mainWindow = tmp_children[0];
                }
                else
                {
                    foreach (AutomationElement child in tmp_children)
                    {
                        if (!string.IsNullOrEmpty(this.MainWindow.Name) && this.MainWindow.Name.Equals(child.Current.Name))
                        {
                            _mainWindow = child;
                            break;
                        }
                    }
                }
            }
            return _mainWindow;
        }

        /// <summary>
        /// 定位目标窗口元素
        /// </summary>
        /// <returns></returns>
        public AutomationElement findUIATarget()
        {
            // The cached target is returned first. Otherwise the main window must be found, and a
            // missing main window yields null without caching anything.
            if (_uiaTarget != null) return _uiaTarget;
            AutomationElement mainWindow = findMainWindow();
            if (mainWindow == null) return null;

            // When the target's name, class and type all equal the main window's, the main window
            // is the target, for example when a selector holds only the window tag. In the JSON
            // form, unset target fields make this comparison false.
            if (this.MainWindow.Name.Equals(this.UIATarget.Name) && this.MainWindow.ClassName.Equals(this.UIATarget.ClassName)
                 && this.MainWindow.ControlType.Equals(this.UIATarget.ControlType))
            {
                _uiaTarget = mainWindow;
                return mainWindow;
            }

            //兼容win10 桌面
            if ("Program Manager".Equals(mainWindow.Current.Name) && "Progman".Equals(mainWindow.Current.ClassName) &&
                mainWindow.FindAll(TreeScope.Children, Condition.TrueCondition).Count == 1)
            {
                // When the main window is the Progman desktop window with exactly one child, the
                // step walk starts from that child instead.
                mainWindow = mainWindow.FindAll(TreeScope.Children, Condition.TrueCondition)[0];
            }
            AutomationElement element = mainWindow;
            // Each node is resolved under the element from the previous step. A null at any step
            // returns null without setting _uiaTarget. Each missing step can take about one second
            // because of the retries in getNextNodeByPath.
            for (int i = 0; i < uiaPathNodes.Count(); i++)
            {
                UIAObject node = uiaPathNodes[i];
                element = getNextNodeByPath(element, node);
                if (element == null) return null;
            }
            _uiaTarget = element;
            return _uiaTarget;
        }

        /// <summary>
        /// Resolves one path step under parent. It makes up to 5 attempts and sleeps 200 ms after
        /// every miss, including the last, so a step that never appears costs about 1 s. A recorded
        /// index selects by position among all children; otherwise a FindFirst runs over the AND of
        /// the non-empty recorded fields.
        /// </summary>
        private AutomationElement getNextNodeByPath(AutomationElement parent, UIAObject node)
        {
            int cnt = 5;
            AutomationElement targetElement = null;
            while (cnt > 0 && targetElement == null)
            {
                if (!string.IsNullOrEmpty(node.Index))
                {
                    int index = Convert.ToInt32(node.Index);
                    AutomationElementCollection children = parent.FindAll(TreeScope.Children, Condition.TrueCondition);
                    // An index at or beyond the current child count leaves targetElement null, so
                    // the step is retried after the pause.
                    if (index < children.Count)
                    {
                        targetElement = children[index];
                        // When a child exists at the index but any non-empty recorded field
                        // differs, null is returned at once with no retry. Example: the recorded
                        // Name "OK" against a child named "Cancel" fails immediately.
                        if (!string.IsNullOrEmpty(node.Name) && !node.Name.Equals(targetElement.Current.Name))
                            return null;
                        if (!string.IsNullOrEmpty(node.ClassName) && !node.ClassName.Equals(targetElement.Current.ClassName))
                            return null;
                        if (!string.IsNullOrEmpty(node.AutomationId) && !node.AutomationId.Equals(targetElement.Current.AutomationId))
                            return null;
                        // The control type matches by suffix. A node type "Button" matches
                        // ProgrammaticName "ControlType.Button" because it ends with ".Button".
                        if (!string.IsNullOrEmpty(node.ControlType) && !targetElement.Current.ControlType.ProgrammaticName.EndsWith("." + node.ControlType))
                            return null;
                    }
                }
                else
                {
                    List<PropertyCondition> tmp_conditions = new List<PropertyCondition>();
                    if (!string.IsNullOrEmpty(node.AutomationId))
                    {
                        tmp_conditions.Add(new PropertyCondition(AutomationElement.AutomationIdProperty, node.AutomationId));
                    }
                    if (!string.IsNullOrEmpty(node.Name))
                    {
                        tmp_conditions.Add(new PropertyCondition(AutomationElement.NameProperty, node.Name));
                    }
                    if (!string.IsNullOrEmpty(node.ClassName))
                    {
                        tmp_conditions.Add(new PropertyCondition(AutomationElement.ClassNameProperty, node.ClassName));
                    }
                    if (!string.IsNullOrEmpty(node.ControlType))
                    {
                        var pc = WinPicker.GetControlType(node.ControlType);
                        tmp_conditions.Add(new PropertyCondition(AutomationElement.ControlTypeProperty, pc));
                    }
                    // A node with no index and no recorded fields returns null immediately,
                    // without retrying or sleeping.
                    if (tmp_conditions.Count == 0) return null;
                    else if (tmp_conditions.Count == 1)
                    {
                        // A single condition is passed directly, because AndCondition needs at
                        // least two operands.
                        targetElement = parent.FindFirst(TreeScope.Children, tmp_conditions[0]);
                    }
                    else if (tmp_conditions.Count >= 2)
                    {
                        targetElement = parent.FindFirst(TreeScope.Children, new AndCondition(tmp_conditions.ToArray()));
                    }
                }
                cnt--;
                //如果没有找到，等待0.2s;
                if (targetElement == null)
                {
                    Thread.Sleep(200);
                }
            }
            return targetElement;
        }

        /// <summary>
        /// 判断目标元素是否存在
        /// </summary>
        /// <returns></returns>
        public bool UIATargetExist()
        {
            // Searches again without using or updating the caches. The main window comes from a
            // shorter chain than findMainWindow: FindWindow, then AutomationId, then Name plus
            // ControlType, then Name alone, each tried only while nothing has been found. None of
            // these steps checks the result's class.
            AutomationElement mainWindow = null;
            AutomationElement desktop = AutomationElement.RootElement;
            //WinAPI findWindow
            if (!string.IsNullOrEmpty(this.MainWindow.Name) && !string.IsNullOrEmpty(this.MainWindow.ClassName))
            {
                IntPtr hWnd = FindWindow(this.MainWindow.ClassName, this.MainWindow.Name);
                if (hWnd != IntPtr.Zero)
                {
                    mainWindow = AutomationElement.FromHandle(hWnd);
                }
            }
            //筛选条件一
            if (mainWindow == null && !string.IsNullOrEmpty(this.MainWindow.AutomationId))
            {
                mainWindow = desktop.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.AutomationIdProperty, this.MainWindow.AutomationId));
            }
            //筛选条件二
            if (mainWindow == null && !string.IsNullOrEmpty(this.MainWindow.Name) && !string.IsNullOrEmpty(this.MainWindow.ControlType))
            {
                var controlType = WinPicker.GetControlType(this.MainWindow.ControlType);
                var _condition = new AndCondition(new PropertyCondition(AutomationElement.NameProperty, this.MainWindow.Name),
                    new PropertyCondition(AutomationElement.ControlTypeProperty, controlType));
                mainWindow = desktop.FindFirst(TreeScope.Children, _condition);
            }
            //筛选条件三
            if (mainWindow == null && !string.IsNullOrEmpty(this.MainWindow.Name))
            {
                mainWindow = desktop.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, this.MainWindow.Name));
            }
            if (mainWindow == null) return false;

            // The same identity shortcut as in findUIATarget: when the target describes the main
            // window, finding the window is enough.
            if (this.MainWindow.Name.Equals(this.UIATarget.Name) && this.MainWindow.ClassName.Equals(this.UIATarget.ClassName)
                 && this.MainWindow.ControlType.Equals(this.UIATarget.ControlType))
            {
                return mainWindow != null;
            }

            AutomationElement targetElement = null;
            //筛选条件一
            if (!string.IsNullOrEmpty(this.UIATarget.AutomationId))
            {
                // The target is searched across the main window's whole subtree. AutomationId is
                // tried first, then Name plus ClassName, Name plus ControlType and ClassName plus
                // ControlType, each only while nothing has been found and only when its fields are
                // non-empty.
                targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, new PropertyCondition(AutomationElement.AutomationIdProperty, this.UIATarget.AutomationId));
            }
            //筛选条件二
            if (targetElement == null && !string.IsNullOrEmpty(this.UIATarget.Name) && !string.IsNullOrEmpty(this.UIATarget.ClassName))
            {
                AndCondition _condition = new AndCondition(new PropertyCondition(AutomationElement.NameProperty, this.UIATarget.Name),
                    new PropertyCondition(AutomationElement.ClassNameProperty, this.UIATarget.ClassName));
                targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, _condition);
            }

            //筛选条件三
            if (targetElement == null && !string.IsNullOrEmpty(this.UIATarget.Name) && !string.IsNullOrEmpty(this.UIATarget.ControlType))
            {
                var controlType = WinPicker.GetControlType(this.UIATarget.ControlType);
                AndCondition _condition = new AndCondition(new PropertyCondition(AutomationElement.NameProperty, this.UIATarget.Name),
                    new PropertyCondition(AutomationElement.ControlTypeProperty, controlType));
                targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, _condition);
            }

            //筛选条件四
            if (targetElement == null && !string.IsNullOrEmpty(this.UIATarget.ClassName) && !string.IsNullOrEmpty(this.UIATarget.ControlType))
            {
                var controlType = WinPicker.GetControlType(this.UIATarget.ControlType);
                AndCondition _condition = new AndCondition(new PropertyCondition(AutomationElement.ClassNameProperty, this.UIATarget.ClassName),
                    new PropertyCondition(AutomationElement.ControlTypeProperty, controlType));
                targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, _condition);
            }
            //筛选条件五
            if (targetElement == null && !string.IsNullOrEmpty(this.UIATarget.Path))
            {
                // The index path is the last resort, and its result is returned directly. It
                // checks only that each index is below the child count at that level, not any
                // element property. Example: "/child[0]/child[3]" splits into "", "child[0]" and
                // "child[3]"; the empty part is skipped, and the walk needs at least 1 child at
                // the first level and 4 at the next.
                var uia_path = this.UIATarget.Path;
                var uia_path_list = uia_path.Split('/');
                AutomationElement current = mainWindow;
                bool exist = false;
                foreach (string child in uia_path_list)
                {
                    if (string.IsNullOrEmpty(child))
                    {
                        continue;
                    }
                    // Takes the text after "[" and then drops the last character. Example:
                    // "child[12]" becomes "12]" and then "12".
                    var child_index_str = child.Substring(child.IndexOf("[") + 1);
                    child_index_str = child_index_str.Substring(0, child_index_str.Length - 1);
                    AutomationElementCollection children = current.FindAll(TreeScope.Children, Condition.TrueCondition);
                    if (Convert.ToInt32(child_index_str) < children.Count)
                    {
                        current = children[Convert.ToInt32(child_index_str)];
                        exist = true;
                    }
                    else
                    {
                        exist = false;
                        break;
                    }
                }
                return exist;
            }

            return targetElement != null;
        }

        /// <summary>
        /// 获取Acc目标接口
        /// </summary>
        /// <returns></returns>
        public Accessibility.IAccessible findACCTarget()
        {
            // The cached object is returned first. It needs a non-null Acc and a UIA target with a
            // native window handle; elements without their own window report 0, and the result is
            // then null. With an empty Acc.Path, the window-level object itself is returned.
            if (_accTarget != null) return _accTarget;
            if(Acc != null)
            {
                var uiaTarget = this.findUIATarget();
                if (uiaTarget != null && uiaTarget.Current.NativeWindowHandle != 0)
                {
                    GetAccessibleWindow((IntPtr)uiaTarget.Current.NativeWindowHandle, ref _accTarget);
                    if (!string.IsNullOrEmpty(this.Acc.Path))
                    {
                        // RemoveEmptyEntries drops the empty part before the leading '/', so every
                        // part has the form "child[n]".
                        var acc_path_list = this.Acc.Path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string child in acc_path_list)
                        {
                            var child_index_str = child.Substring(child.IndexOf("[") + 1);
                            child_index_str = child_index_str.Substring(0, child_index_str.Length - 1);
                            var children = GetAccessibleChildren(_accTarget);
                            // A child missing from the path returns null and clears the node
                            // reached partway down the path, so the next call walks it again.
                            if (Convert.ToInt32(child_index_str) < children.Length)
                                _accTarget = children[Convert.ToInt32(child_index_str)];
                            else
                            {
                                _accTarget = null;
                                return null;
                            }
                        }
                    }
                }
            }
            return _accTarget;
        }

        /// <summary>
        /// 判断ACC目标是否存在
        /// </summary>
        /// <returns></returns>
        public bool ACCTargetExist()
        {
            // Every step runs inside the try, so any exception, including bad index text, yields
            // false. It returns false when Acc is null or when the element found has no native
            // window handle.
            try
            {
                if(this.Acc != null)
                {
                    AutomationElement mainWindow = null;
                    AutomationElement desktop = AutomationElement.RootElement;
                    //WinAPI findWindow
                    if (!string.IsNullOrEmpty(this.MainWindow.Name) && !string.IsNullOrEmpty(this.MainWindow.ClassName))
                    {
                        IntPtr hWnd = FindWindow(this.MainWindow.ClassName, this.MainWindow.Name);
                        if (hWnd != IntPtr.Zero)
                        {
                            mainWindow = AutomationElement.FromHandle(hWnd);
                        }
                    }
                    //筛选条件一
                    if (mainWindow == null && !string.IsNullOrEmpty(this.MainWindow.AutomationId))
                    {
                        mainWindow = desktop.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.AutomationIdProperty, this.MainWindow.AutomationId));
                    }
                    //筛选条件二
                    if (mainWindow == null && !string.IsNullOrEmpty(this.MainWindow.Name) && !string.IsNullOrEmpty(this.MainWindow.ControlType))
                    {
                        var controlType = WinPicker.GetControlType(this.MainWindow.ControlType);
                        var _condition = new AndCondition(new PropertyCondition(AutomationElement.NameProperty, this.MainWindow.Name),
                            new PropertyCondition(AutomationElement.ControlTypeProperty, controlType));
                        mainWindow = desktop.FindFirst(TreeScope.Children, _condition);
                    }
                    //筛选条件三
                    if (mainWindow == null && !string.IsNullOrEmpty(this.MainWindow.Name))
                    {
                        mainWindow = desktop.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, this.MainWindow.Name));
                    }

                    if (mainWindow == null) return false;

                    if (this.MainWindow.Name.Equals(this.UIATarget.Name) && this.MainWindow.ClassName.Equals(this.UIATarget.ClassName)
                         && this.MainWindow.ControlType.Equals(this.UIATarget.ControlType))
                    {
                        return mainWindow != null;
                    }

                    AutomationElement targetElement = null;
                    //筛选条件一
                    if (!string.IsNullOrEmpty(this.UIATarget.AutomationId))
                    {
                        // This target search differs from UIATargetExist. The Name plus ClassName
                        // and Name plus ControlType searches need only ClassName or ControlType to
                        // be non-empty, a search by Name alone is added, and a search by screen
                        // position comes last.
                        targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, new PropertyCondition(AutomationElement.AutomationIdProperty, this.UIATarget.AutomationId));
                    }
                    //筛选条件二
                    if (targetElement == null && !string.IsNullOrEmpty(this.UIATarget.ClassName))
                    {
                        AndCondition _condition = new AndCondition(new PropertyCondition(AutomationElement.NameProperty, this.UIATarget.Name)
                            , new PropertyCondition(AutomationElement.ClassNameProperty, this.UIATarget.ClassName));
                        targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, _condition);
                    }

                    //筛选条件三
                    if (targetElement == null && !string.IsNullOrEmpty(this.UIATarget.ControlType))
                    {
                        var controlType = WinPicker.GetControlType(this.UIATarget.ControlType);
                        AndCondition _condition = new AndCondition(new PropertyCondition(AutomationElement.NameProperty, this.UIATarget.Name)
                            , new PropertyCondition(AutomationElement.ControlTypeProperty, controlType));
                        targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, _condition);
                    }

                    //筛选条件四
                    if (targetElement == null && !string.IsNullOrEmpty(this.UIATarget.ClassName) && !string.IsNullOrEmpty(this.UIATarget.ControlType))
                    {
                        var controlType = WinPicker.GetControlType(this.UIATarget.ControlType);
                        AndCondition _condition = new AndCondition(new PropertyCondition(AutomationElement.ClassNameProperty, this.UIATarget.ClassName)
                            , new PropertyCondition(AutomationElement.ControlTypeProperty, controlType));
                        targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, _condition);
                    }
                    //筛选条件五
                    if (targetElement == null && !string.IsNullOrEmpty(this.UIATarget.Name))
                    {
                        targetElement = mainWindow.FindFirst(TreeScope.Children | TreeScope.Descendants, new PropertyCondition(AutomationElement.NameProperty, this.UIATarget.Name));
                    }
                    //筛选条件六
                    if (targetElement == null)
                    {
                        //全屏搜索
                        var rect = mainWindow.Current.BoundingRectangle;
                        //偏移后的中心点
                        double x = (rect.X + Rect.X + Rect.Width / 2);
                        double y = (rect.Y + Rect.Y + Rect.Height / 2);
                        // The point is the centre of Rect, offset by the main window's top-left
                        // corner. Example: a window at (100,50) and Rect (20,30,80,40) give the
                        // point (160,100). Nothing in this class assigns Rect, so it must be set
                        // by callers.
                        targetElement = AutomationElement.FromPoint(new Point(x, y));
                        targetElement = recurseToDeepestElement(targetElement, new Point(x, y));
                        //区分不同分辨率情况
                        if (targetElement != null)
                        {
                            var tmpRect = targetElement.Current.BoundingRectangle;
                            // The element under the point is kept only if its size equals Rect's
                            // size exactly. In the example above it must be 80 by 40.
                            if (tmpRect.Width != Rect.Width || tmpRect.Height != Rect.Height)
                            {
                                targetElement = null;
                            }
                        }
                    }
                    if (targetElement == null) return false;
                    // The ACC walk starts from the window handle of the element found here, not
                    // from findUIATarget. It walks a fresh local object and writes nothing to
                    // _accTarget.
                    if (targetElement.Current.NativeWindowHandle != 0)
                    {
                        Accessibility.IAccessible target = null;
                        GetAccessibleWindow((IntPtr)targetElement.Current.NativeWindowHandle, ref target);
                        if (!string.IsNullOrEmpty(this.Acc.Path))
                        {
                            var acc_path_list = this.Acc.Path.Split('/');
                            foreach (string child in acc_path_list)
                            {
                                if (string.IsNullOrEmpty(child))
                                {
                                    continue;
                                }
                                var child_index_str = child.Substring(child.IndexOf("[") + 1);
                                child_index_str = child_index_str.Substring(0, child_index_str.Length - 1);
                                var children = GetAccessibleChildren(target);
                                if (Convert.ToInt32(child_index_str) < children.Length)
                                    target = children[Convert.ToInt32(child_index_str)];
                                else
                                    return false;
                            }
                        }
                        // This is false when the indexed entry is a plain child ID, which
                        // GetAccessibleChildren leaves as null, or when the window-level object
                        // was never obtained and no path was walked.
                        return target != null;
                    }
                }
                
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// 激活窗口
        /// </summary>
        /// <returns></returns>
        public void ActivateWindow()
        {
            // Nothing happens when the main window cannot be found, when it is already in front,
            // or when the target has type "Window" and its own handle is in front.
            AutomationElement mainWindow = findMainWindow();
            if (mainWindow == null)
            {
                return;
            }
            IntPtr wnd = GetForegroundWindow();

            // The native handle is compared with the foreground handle as an int.
            if (mainWindow.Current.NativeWindowHandle == wnd.ToInt32())
            {
                return;
            }
            // findUIATarget can pause for about a second per missing step before returning null.
            // It is consulted only when the main window is not already in front.
            AutomationElement targetElement = findUIATarget();
            if ("Window".Equals(this.UIATarget.ControlType) && targetElement != null && targetElement.Current.NativeWindowHandle == wnd.ToInt32())
            {
                return;
            }
            try
            {
                // Only a minimized window is restored to Normal. Otherwise the current state is
                // set again, and SetForegroundWindow brings the window to the front. InvokePattern
                // is tried when there is no WindowPattern, and failures are swallowed.
                WindowPattern patt = (WindowPattern)mainWindow.GetCurrentPattern(WindowPattern.Pattern);
                WindowVisualState visual = patt.Current.WindowVisualState;
                if (visual == WindowVisualState.Minimized) visual = WindowVisualState.Normal;
                patt.SetWindowVisualState(visual);
                SetForegroundWindow((IntPtr)mainWindow.Current.NativeWindowHandle);
            }
            catch (Exception)
            {
                try
                {
                    // Reached when the main window has no WindowPattern, which makes
                    // GetCurrentPattern throw. Invoke is then tried, and any further failure is
                    // swallowed, so this method does not throw from this block.
                    var defaultPatt = (InvokePattern)mainWindow.GetCurrentPattern(InvokePattern.Pattern);
                    defaultPatt.Invoke();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Descends depth-first: at each level it takes the first enabled child whose bounding
        /// rectangle contains the point. It stops when no enabled child contains it or there are no
        /// enabled children. Any exception returns the deepest element reached so far, and a null
        /// element comes back as null through the catch.
        /// </summary>
        private AutomationElement recurseToDeepestElement(AutomationElement element, System.Windows.Point point)
        {
            try
            {
                AutomationElementCollection children = element.FindAll(System.Windows.Automation.TreeScope.Children, new PropertyCondition(AutomationElement.IsEnabledProperty, true));
                if (children == null || children.Count == 0)
                    return element;

                foreach (AutomationElement child in children)
                    if (child.Current.BoundingRectangle.Contains(point))
                        return recurseToDeepestElement(child, point);

                return element;
            }
            catch (Exception)
            {
                return element;
            }
        }
    }
}
