/*
 * Builds a list of elements similar to a given desktop element. For each one it returns a locator,
 * its text, its value or its rectangle, chosen by elementOperation 0 to 3. If the resolved
 * WinAutoObject has no MSAA path, the work is done through UI Automation with WinPicker. Otherwise
 * the MSAA path is walked from the target window's IAccessible down to the element's parent, and
 * the IAccessible children of that parent are the similar set. The UIA path helpers compare
 * elements by a key made of the summed rectangle values plus identity properties, and they climb
 * through control-view parents to find each ancestor's child index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using ValraNia.Models;
using System.Windows.Automation;
using ValraNia.Selector;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using Accessibility;
using Microsoft.Win32;
using System.Windows.Forms;


namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 获取相似元素列表
    /// </summary>
    public class GetListOfSimilarElementOfWin0201 : BaseInstruction
    {
        //查找子窗口
        [DllImport("Oleacc.dll", EntryPoint = "AccessibleObjectFromWindow")]
        public static extern int AccessibleObjectFromWindow(IntPtr hwnd, int dwObjectID, ref Guid refID, ref IAccessible ppvObject);
        //得到子对象
        [DllImport("Oleacc.dll", EntryPoint = "AccessibleChildren")]
        public static extern int AccessibleChildren(IAccessible paccContainer, int iChildStart, int cChildren, [Out] object[] rgvarChildren, out int pcObtained);

        /// <summary>
        /// GetUIAPath appends child segments to this field across its recursive calls, and nothing
        /// in the class clears it, so a second call on the same instance extends the first path;
        /// GetRelativeUIAPath uses its own local of the same name instead.
        /// </summary>
        string uiaPath = string.Empty;
        /// <summary>
        /// 获取相似元素列表
        /// </summary>
        /// <param name="request"></param>
        public GetListOfSimilarElementOfWin0201(IBotRequestModel request)
        {
            // Stores the request and its parameter object, both read by GetListOfSimilarElement.
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// 获取相似元素列表
        /// </summary>
        /// <returns></returns>
        public IBotResponseModel GetListOfSimilarElement()
        {
            IBotResponseModel response = new IBotResponseModel();
            response.command = request.command;
            response.version = request.version;
            response.type = 1;
            response.request_serial_no = request.request_serial_no;
            response.result_serial_no = Guid.NewGuid().ToString();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // No try/catch surrounds this method, so an exception from parsing parameters or
            // resolving elements propagates to the caller instead of becoming a failure status.
            string elementObject = parameters["elementObject"].Value<string>();

            // The XML node form of the element is what the WinPicker similarity searches take.
            var objXml = ConvertElementObjectToXmlNode(elementObject);

            var win = new WinAutoObject(elementObject);
            var mainWindow = win.findMainWindow();

            // elementOperation 1 gives text, 2 value and 3 a rectangle JSON string. For 0, the UIA
            // branch returns what FindSimilarUIAByXmlNodeForApp yields and the MSAA branch returns
            // serialized WinAutoObject JSON. Other values add nothing per element.
            int elementOperation = parameters["elementOperation"].Value<int>();
            // Only number 1 adds winElementCount alongside the list.
            int number = parameters["number"].Value<int>(); 

            List<string> list = new List<string>();
            var picker = new WinPicker();
            // The branch depends on whether the element carries an MSAA path; a null Acc or an
            // empty Path selects UI Automation.
            if (win.Acc == null || string.IsNullOrEmpty(win.Acc.Path))
            {//获取Win窗口中的UIA元素
             
                if (elementOperation == 0)
                {
                    list = picker.FindSimilarUIAByXmlNodeForApp(objXml);
                }
                else
                {
                    var listTemp = picker.FindSimilarUIAByXmlNode(objXml);

                    // A null search result ends the request early with status 1 and no
                    // parameter_object; an empty list instead gives success with an empty
                    // winElementList.
                    if (listTemp == null)
                    {
                        response.result_status = 1;
                        response.result_status_reason = "无法寻找相似元素";
                        return response;
                    }
                    foreach (var item in listTemp)
                    {
                        if (elementOperation == 1)
                        {
                            list.Add(getInnerText(item));
                        }
                        else if (elementOperation == 2)
                        {
                            list.Add(picker.GetValueOfUIA(item));
                        }
                        else if (elementOperation == 3)
                        {
                            var rect = item.Current.BoundingRectangle;
                            // The JSON string is built from the raw double values, so fractional
                            // coordinates are kept, unlike the integers of the MSAA branch.
                            list.Add($@"{{""x"":{rect.X},""y"":{rect.Y},""width"":{rect.Width},""height"":{rect.Height}}}");
                        }
                    }
                }



                if (number == 1)
                {//是否返回元素数量
                    // Here the count is the length of the built list.
                    dic.Add("winElementCount", list.Count);
                }
            }
            else
            {//获取Acc

                // Drops the last path segment so the walk stops at the element's parent:
                // /child[2]/child[5] becomes /child[2]. A path with no '/' makes LastIndexOf
                // return -1 and Substring throw.
                string objPath = win.Acc.Path.Substring(0, win.Acc.Path.LastIndexOf("/"));
                // A leading '/' yields an empty first entry, which the loop skips.
                string[] objPathArray = objPath.Split('/');

                var uiaTarget = win.findUIATarget();
                IAccessible accOb = null;
                // The walk starts from the IAccessible of the UIA target's native window handle.
                GetAccessibleWindow((IntPtr)uiaTarget.Current.NativeWindowHandle, ref accOb);
                // With no IAccessible or no children, the list stays empty and winElementCount is
                // not added even when number is 1, yet the result is still success.
                if (accOb != null && accOb.accChildCount > 0)
                {

                    foreach (var item in objPathArray)
                    {
                        if (string.IsNullOrEmpty(item))
                        {
                            continue;
                        }
                        // Each segment is parsed as the digits between '[' and the final
                        // character: child[3] gives 3. The index counts only the IAccessible
                        // children that GetAccessibleChildren keeps, and an index past the end
                        // throws.
                        string index = item.Substring(item.IndexOf("[") + 1);
                        index = index.Substring(0, index.Length - 1);
                        int iIndex = Convert.ToInt32(index);
                        var children = GetAccessibleChildren(accOb);

                        accOb = children[iIndex];
                    }

                    // Every IAccessible child of the parent is treated as similar, the original
                    // element included.
                    var arr = GetAccessibleChildren(accOb);


                    for (int i = 0; i < arr.Length; i++)
                    {
                        var accChild = arr[i];

                        if (elementOperation == 0)
                        {
                            WinAutoObject winAutoObject = new WinAutoObject();
                            winAutoObject.MainWindow = win.MainWindow;
                            winAutoObject.Label = getAccLabel(accChild);
                            winAutoObject.UIATarget = win.UIATarget;
                            ACCObject acc = new ACCObject();
                            // Each sibling's path is rebuilt from the parent path and its index in
                            // arr, the same filtered indexing used when a path is walked above.
                            acc.Path = objPath + "/child[" + i + "]";
                            winAutoObject.Acc = acc;
                            list.Add(JsonConvert.SerializeObject(winAutoObject));
                        }
                        else if (elementOperation == 1)
                        {
                            var label = getAccLabel(accChild);
                            // Each label is also echoed to standard output.
                            Console.WriteLine(label);
                            list.Add(label);
                        }
                        else if (elementOperation == 2)
                        {
                            list.Add(getAccValue(accChild));
                        }
                        else if (elementOperation == 3)
                        {
                            int left = 0;
                            int top = 0;
                            int width = 0;
                            int height = 0;
                            // The final 0 asks for the location of the object itself rather than a
                            // simple child; the values are integer screen coordinates.
                            accChild.accLocation(out left, out top, out width, out height, 0);
                            JObject jb = new JObject();
                            jb.Add("x", left);
                            jb.Add("y", top);
                            jb.Add("width", width);
                            jb.Add("height", height);
                            list.Add(jb.ToString());
                        }

                    }
                    if (number == 1)
                    {
                        // Here the count is arr.Length rather than list.Count, so it still counts
                        // every child when elementOperation adds nothing to the list.
                        dic.Add("winElementCount", arr.Length);
                    }
                }
            }
            // winElementList is added whenever execution reaches here, possibly empty.
            dic.Add("winElementList", list);


            response.parameter_object = dic;

            response.result_status = 0;
            response.result_status_reason = "success";
     
            return response;
        }

        /// <summary>
        /// 查找相似列表的UIA控件
        /// </summary>
        /// <param name="win"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public List<AutomationElement> FindSimilarList(AutomationElement win, AutomationElement target)
        {
            // Similar here means the same control type anywhere under win, with a relative path
            // that has as many segments as the target's. Positions within each level are not
            // compared, so elements at the same depth in unrelated branches also match.
            List<AutomationElement> list = new List<AutomationElement>();
            string targetPath = GetRelativeUIAPath(win, target);
            var targetPathArr = targetPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            // Children combined with Descendants covers the whole subtree below win, without win
            // itself.
            var sameTypeElements = win.FindAll(TreeScope.Children | TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, target.Current.ControlType));


            foreach (AutomationElement item in sameTypeElements)
            {
                var itemPath = GetRelativeUIAPath(win, item);
                var itemPathArr = itemPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (targetPathArr.Length == itemPathArr.Length)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// 查找UIA相对路径
        /// </summary>
        /// <param name="win">主窗口</param>
        /// <param name="target">目标元素</param>
        /// <returns></returns>
        private string GetRelativeUIAPath(AutomationElement win, AutomationElement target)
        {
            //坐标——ControlTypeProperty——className
            string uiaPath = string.Empty;
            // An element whose key equals win's yields an empty path.
            if (IsSameElementByAbsolute(win, target)) return uiaPath;
            AutomationElement temp = target;

            int index = 0;
            // Climbs from the target toward win, prepending each step's index, for at most 50
            // levels. If win is not met by then, the path built so far is returned. Example: a
            // target that is child 2 of child 0 of win gives /child[0]/child[2].
            while (!IsSameElementByAbsolute(win, temp) && index < 50)
            {
                int p = GetElementIndex(temp);
                // An element whose index cannot be found stops the climb and returns the partial
                // path.
                if (p < 0) return uiaPath;
                uiaPath = "/child[" + p.ToString() + "]" + uiaPath;
                temp = GetParent(temp);
                index++;
            }
            return uiaPath;
        }

        /// <summary>
        /// 获取父对象
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        AutomationElement GetParent(AutomationElement element)
        {
            // Uses the control view, the same view GetElementIndex tries first, so the index taken
            // and the step up refer to the same parent in that case.
            TreeWalker walker = TreeWalker.ControlViewWalker;
            return walker.GetParent(element);
        }

        /// <summary>
        /// 获取元素的父元素中，该元素的位置
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private int GetElementIndex(AutomationElement element)
        {
            // The element is located among its parent's children by its GetAbsolute key, so when
            // two siblings share a key the first one's index is returned.
            string elementAbs = GetAbsolute(element);
            TreeWalker walker = TreeWalker.ControlViewWalker;
            var parent = walker.GetParent(element);
            if (parent == null)
            {
                // Falls back to the content view only when the control view gives no parent.
                walker = TreeWalker.ContentViewWalker;
                parent = walker.GetParent(element);
            }
            if (parent == null) return -1;
            // The result is the position among all children matched by TrueCondition, or -1 when
            // no key matches.
            var siblings = parent.FindAll(TreeScope.Children, Condition.TrueCondition);
            for (int i = 0; i < siblings.Count; i++)
            {
                if (GetAbsolute(siblings[i]).Equals(elementAbs)) return i;
            }
            return -1;
        }

        /// <summary>
        /// 相对UIA判断两个元素是否相同【坐标+属性+父元素各种信息位置】
        /// </summary>
        /// <param name="e1"></param>
        /// <param name="e2"></param>
        /// <returns></returns>
        private bool IsSameElementByAbsolute(AutomationElement e1, AutomationElement e2)
        {
            // Equality is decided by the GetAbsolute key, not by element identity.
            return GetAbsolute(e1).Equals(GetAbsolute(e2));
        }

        /// <summary>
        /// 获取元素绝对位置,坐标+属性信息
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private string GetAbsolute(AutomationElement element)
        {
            var rect = element.Current.BoundingRectangle;
            // The four truncated rectangle values are summed into one number before the properties
            // are appended. So X 10, Y 20, W 30, H 40 and X 20, Y 10, W 30, H 40 both give 100,
            // and the two compare equal if their properties match.
            return ((int)rect.X + (int)rect.Y + (int)rect.Width + (int)rect.Height).ToString() + GetInfo(element);
        }

        /// <summary>
        /// 判断两个UIA路径相同的路径长度
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        string[] GetSimilarPath(string path1, string path2)
        {
            // Returns null when the paths have different segment counts. Otherwise s1 collects the
            // shared segments before the first difference and s2 the shared segments after it,
            // skipping later differing ones. Example: /a/b/c and /a/x/c give /a and /c.
            var path1Array = path1.Split('/');
            var path2Array = path2.Split('/');

            if (path1Array.Length != path2Array.Length) return null;
            string s1 = string.Empty;
            string s2 = string.Empty;
            bool p = false;
            for (int i = 0; i < path1Array.Length; i++)
            {
                if (string.IsNullOrEmpty(path1Array[i]))
                {
                    continue;
                }
                else if (!p && path1Array[i].Equals(path2Array[i]))
                {
                    s1 += "/" + path1Array[i];
                }
                else if (!p && !path1Array[i].Equals(path2Array[i]))
                {
                    p = true;
                    continue;
                }
                else if (p && path1Array[i].Equals(path2Array[i]))
                {
                    s2 += "/" + path1Array[i];
                }
            }
            return new string[] { s1, s2 };
        }

        /// <summary>
        /// 获取窗口中的所有Acc子元素
        /// </summary>
        /// <param name="imWindowHwnd">窗口句柄</param>
        /// <param name="IACurrent">获取到的IAccessible 临时变量</param>
        /// <returns></returns>
        private void GetAccessibleWindow(IntPtr imWindowHwnd, ref IAccessible IACurrent)
        {

            // The return value of the call is ignored; callers test IACurrent for null instead.
            Guid IID_IAccessible = new Guid(0x618736e0, 0x3c3d, 0x11cf, 0x81, 0x0c, 0x00, 0xAA, 0x00, 0x38, 0x9b, 0x71);
            //获取顶级窗口的Ia
            AccessibleObjectFromWindow(imWindowHwnd, -4, ref IID_IAccessible, ref IACurrent);

        }

        /// <summary>
        /// 得到所有Acc子对象
        /// </summary>
        /// <param name="paccContainer"></param>
        /// <returns></returns>
        private IAccessible[] GetAccessibleChildren(IAccessible paccContainer)
        {
            //分配出一个和子元素个数相对应的内存空间 
            object[] accEleArray = new object[paccContainer.accChildCount];
            // The array is sized from accChildCount and read again here. If the count changes
            // between the two reads, unfilled slots stay null.
            // The return code and pcObtained are ignored. Children that come back as plain child
            // IDs rather than IAccessible objects, and unfilled slots, are skipped.
            AccessibleChildren(paccContainer, 0, paccContainer.accChildCount, accEleArray, out int pcObtained);

            return accEleArray.OfType<IAccessible>().ToArray();

        }

        /// <summary>
        /// 递归获取ACC控件的label属性
        /// </summary>
        /// <param name="acc"></param>
        /// <returns></returns>
        private string getAccLabel(IAccessible acc)
        {

            // The label is this element's name, then its description, then each child's label
            // appended recursively, depth first. Example: an item named A with no description and
            // one child named 1 gives A1.
            string respons = "";
            try
            {
                // A failing state query is ignored, and the element is then treated as visible.
                var state = acc.get_accState(0);
                // 0x8000 is STATE_SYSTEM_INVISIBLE. An invisible element contributes no text, and
                // its children are not visited, whatever other state bits are set.
                if ((Convert.ToInt32(state) & 0x00008000) != 0) return respons;
            }
            catch (Exception ex)
            {
            }


            try
            {
                // Each read is guarded separately, so a failure on the name still lets the
                // description and children contribute.
                respons += acc.get_accName(0);
            }
            catch (Exception ex)
            {
            }
            try
            {
                respons += acc.get_accDescription(0);
            }
            catch (Exception ex)
            {
            }
            // No depth limit applies; the recursion follows the accessibility tree as deep as it
            // goes.
            var arr = GetAccessibleChildren(acc);
            if (arr != null && arr.Length != 0)
            {
                foreach (var item in arr)
                {
                    respons += getAccLabel(item);
                }
            }
            return respons;
        }

        /// <summary>
        /// 递归获取ACC控件的value属性
        /// </summary>
        /// <param name="acc"></param>
        /// <returns></returns>
        private string getAccValue(IAccessible acc)
        {

            string respons = string.Empty;
            try
            {
                // A failing value read leaves the empty string as the result.
                respons = acc.get_accValue(0);
            }
            catch (Exception ex)
            {
            }
            return respons;
        }

        /// <summary>
        /// 获取元素父元素【坐标依附】,目前感觉该方法不合理[例如A元素和B元素属于重叠但是是兄弟关系]
        /// </summary>
        /// <param name="win"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private AutomationElement GetUIAParent(System.Windows.Automation.AutomationElement win, AutomationElement target)
        {

            // Descends from win into any child whose rectangle strictly contains the target's
            // top-left corner, recursing into it. When several children qualify, the last one
            // checked is kept, and win is returned when none qualifies.
            var newElement = win;

            var arr = newElement.FindAll(TreeScope.Children, Condition.TrueCondition);

            foreach (AutomationElement item in arr)
            {
                var rect1 = item.Current.BoundingRectangle;
                var rect2 = target.Current.BoundingRectangle;
                // The comparisons are strict: a child at X 0 with width 100 contains a target at X
                // 50, but not one at X 0.
                if (rect1.X < rect2.X && rect2.X < rect1.X + rect1.Width && rect1.Y < rect2.Y && rect2.Y < rect1.Y + rect1.Height)
                {
                    newElement = GetUIAParent(item, target);
                }
            }

            return newElement;
        }

        /// <summary>
        /// 获取UIA路径
        /// </summary>
        /// <param name="win"></param>
        /// <param name="target"></param>
        private void GetUIAPath(AutomationElement win, AutomationElement target)
        {
            // Appends one /child[i] segment to the uiaPath field per level, descending each time
            // into a child whose rectangle contains the target's.
            AutomationElement temp = null;
            int index = -1;
            var rect2 = target.Current.BoundingRectangle;

            var arr = win.FindAll(TreeScope.Children, Condition.TrueCondition);
            for (int i = 0; i < arr.Count; i++)
            {
                var item = arr[i];
                // Children with these two class names are skipped but still counted in i, so
                // indexes match positions in the unfiltered child list.
                if ("popupshadow".Equals(item.Current.ClassName) || "DuiShadowWnd".Equals(item.Current.ClassName))
                {
                    continue;
                }

                // An exact key match appends that child's index and ends the descent.
                if (GetAbsolute(item).Equals(GetAbsolute(target)))
                {//窗口完全匹配
                    uiaPath += "/child[" + i + "]";
                    return;
                }
                else if (item.Current.BoundingRectangle.Contains(rect2))
                {
                    //子窗口包含该元素
                    var arr1 = item.FindAll(TreeScope.Children, Condition.TrueCondition);
                    // A containing child with no children of its own cannot lead further and is
                    // passed over.
                    if (arr1.Count == 0)
                    {//子元素不包含该窗口下的组建，略过
                        continue;
                    }
                    else
                    {
                        // A later containing child replaces an earlier one, so the last match in
                        // child order is followed.
                        temp = item;
                        index = i;
                    }
                }
            }
            // If no child matched or contained the target, nothing more is appended and the
            // recursion ends.
            if (temp != null && index >= 0)
            {
                uiaPath += "/child[" + index + "]";
                GetUIAPath(temp, target);
            }

        }

        /// <summary>
        /// 获取元素的属性，用于判断元素是否相同
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private string GetInfo(AutomationElement element)
        {
            // The property strings are joined with no separator; with the rectangle sum in
            // GetAbsolute they form the key used to compare elements.
            return element.Current.AutomationId + element.Current.Name + element.Current.ClassName + element.Current.ControlType.ProgrammaticName;
        }
    }
}
