using System.Diagnostics;
using System.Windows.Automation;

namespace ValraNia.Selector.Utils
{
    /// <summary>
    /// Chrome 浏览器窗口
    /// </summary>
    public static class Chrome
    {
        /// <summary>
        /// 顶部栏(标签栏、地址栏)高度:网页区域上沿到窗口上沿的距离;找不到 Chrome 窗口时为 0
        /// </summary>
        public static int GetTopBarHeight()
        {
            // The class name alone does not identify Chrome, so each window's owning process name
            // is checked as well.
            var windows = AutomationElement.RootElement.FindAll(TreeScope.Children,
                new PropertyCondition(AutomationElement.ClassNameProperty, "Chrome_WidgetWin_1"));
            foreach (AutomationElement window in windows)
            {
                if (Process.GetProcessById(window.Current.ProcessId).ProcessName != "chrome") continue;
                // The result is the page's top minus the window's top, e.g. 600 - 520 = 80.
                var page = window.FindFirst(TreeScope.Descendants,
                    new PropertyCondition(AutomationElement.ClassNameProperty, "Chrome_RenderWidgetHostHWND"));
                if (page != null)
                    return (int)(page.Current.BoundingRectangle.Top - window.Current.BoundingRectangle.Top);
            }
            return 0;
        }
    }
}
