using Accessibility;
using System.Drawing;
using System.Windows.Automation;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// Screen rectangle of a selector's target, for the steps that work with the mouse or the screen.
    /// </summary>
    internal static class ElementRect
    {
        /// <summary>
        /// The MSAA location when the selector has an Acc path, otherwise the UI Automation bounds;
        /// Rectangle.Empty when the target isn't found.
        /// </summary>
        internal static Rectangle Find(WinAutoObject winObj)
        {
            AutomationElement element = winObj.findUIATarget();
            if (element == null)
            {
                return Rectangle.Empty;
            }
            if (winObj.Acc == null)
            {
                System.Windows.Rect bounds = element.Current.BoundingRectangle;
                return bounds.IsEmpty ? Rectangle.Empty : new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
            }
            IAccessible acc = winObj.findACCTarget();
            if (acc == null)
            {
                return Rectangle.Empty;
            }
            // accLocation with child id 0 gives the object's own left, top, width and height.
            acc.accLocation(out int left, out int top, out int width, out int height, 0);
            return new Rectangle(left, top, width, height);
        }
    }
}
