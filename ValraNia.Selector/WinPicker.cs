using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using System.Xml;
using Newtonsoft.Json;

namespace ValraNia.Selector
{
    /// <summary>
    /// 桌面元素拾取:控件类型与相似元素查找(UI Automation)
    /// </summary>
    public class WinPicker
    {
        /// <summary>
        /// 由名称取控件类型,"ControlType.Button" 与 "Button" 均可;未知名称为 null
        /// </summary>
        public static ControlType GetControlType(string controlType)
        {
            // LastIndexOf gives -1 when there is no dot, so +1 starts at 0: "ControlType.Button"
            // and "Button" both become "Button".
            string name = controlType.Substring(controlType.LastIndexOf('.') + 1);
            // This reads a public static field of ControlType by that name. An unknown name finds
            // no field, so the result is null.
            return typeof(ControlType).GetField(name)?.GetValue(null) as ControlType;
        }

        /// <summary>
        /// 相似元素:选择器目标的同级元素中控件类型和类名都相同者;目标找不到时为 null
        /// </summary>
        public List<AutomationElement>? FindSimilarUIAByXmlNode(XmlElement selectorNode)
        {
            return FindSimilar(new WinAutoObject(selectorNode))?.Values.ToList();
        }

        /// <summary>
        /// 相似元素,每个序列化为一个 WinAutoObject(路径为父路径加各自的序号)
        /// </summary>
        public List<string> FindSimilarUIAByXmlNodeForApp(XmlElement selectorNode)
        {
            var list = new List<string>();
            var win = new WinAutoObject(selectorNode);
            var similar = FindSimilar(win);
            if (similar == null) return list;
            // The parent path is everything before the last '/', e.g. "/window/pane/child[3]"
            // gives "/window/pane". Each similar element then appends "/child[index]".
            string parentPath = win.UIATarget.Path.Substring(0, win.UIATarget.Path.LastIndexOf('/'));
            foreach (var item in similar)
            {
                var current = item.Value.Current;
                var obj = new WinAutoObject { MainWindow = win.MainWindow, Label = current.Name, Screenshot = win.Screenshot };
                obj.UIATarget = new UIAObject
                {
                    Name = current.Name,
                    ClassName = current.ClassName,
                    ControlType = current.ControlType.ProgrammaticName,
                    AutomationId = current.AutomationId,
                    Path = parentPath + "/child[" + item.Key + "]"
                };
                // One JSON string per similar element. All of them share the source's main window
                // and screenshot.
                list.Add(JsonConvert.SerializeObject(obj));
            }
            return list;
        }

        /// <summary>
        /// 元素的值:ValuePattern 的值,没有时为名称
        /// </summary>
        public string GetValueOfUIA(AutomationElement element)
        {
            return element.TryGetCurrentPattern(ValuePattern.Pattern, out object pattern)
                ? ((ValuePattern)pattern).Current.Value : element.Current.Name;
        }

        /// <summary>
        /// 目标的同级元素中与之相似者,按其在父元素子节点中的序号
        /// </summary>
        private Dictionary<int, AutomationElement>? FindSimilar(WinAutoObject win)
        {
            var target = win.findUIATarget();
            // Returns null both when the target cannot be found and when the selector has no path,
            // because sibling paths are built from that path.
            if (target == null || string.IsNullOrEmpty(win.UIATarget.Path)) return null;
            var parent = TreeWalker.ControlViewWalker.GetParent(target);
            // Indexes count every child of the parent, not only the similar ones, so the keys can
            // have gaps, e.g. 0, 2, 5.
            var children = parent.FindAll(TreeScope.Children, Condition.TrueCondition);
            ControlType type = target.Current.ControlType;
            string className = target.Current.ClassName;
            var similar = new Dictionary<int, AutomationElement>();
            for (int i = 0; i < children.Count; i++)
            {
                // The target matches itself, so it is always among the results.
                if (children[i].Current.ControlType == type && children[i].Current.ClassName == className)
                    similar.Add(i, children[i]);
            }
            return similar;
        }
    }
}
