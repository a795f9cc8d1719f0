/*
 * Moves the mouse pointer over a UI element described in the request, without clicking.
 * MoveToHover activates the element's window and locates the target through UI Automation. It then
 * takes the hover point from one of three places: a Java accessibility helper process, the UIA
 * bounding box, or an MSAA location. MoveMouseTo glides the pointer there in small steps. When the
 * element cannot be found, the method returns status 1 with a reason.
 */
using Accessibility;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Automation;
using ValraNia.BLL.Global;
using ValraNia.Models;
using ValraNia.Selector;
using ValraNia.Utils;
using Application = System.Windows.Forms.Application;
using Cursor = System.Windows.Forms.Cursor;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0192.鼠标悬停到指定元素
    /// </summary>
    public class MouseHoverOverElementOfWin0192 : BaseInstruction
    {
        [DllImport("user32.dll")]
        static extern bool SetCursorPos(int x, int y);

        public MouseHoverOverElementOfWin0192(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// 鼠标移动到指定元素
        /// </summary>
        /// <returns></returns>
        public IBotResponseModel MoveToHover()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();


            string elementObject = parameters["elementObject"].Value<string>();

            var targetTreeNodeWinObj = new WinAutoObject(elementObject);
            // The window is brought forward before the target is located and before the pointer
            // moves.
            targetTreeNodeWinObj.ActivateWindow();
            AutomationElement targetElement = targetTreeNodeWinObj.findUIATarget();
            if (targetElement == null)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素未找到";
                return responseData;
            }

            int hoverPosX;
            int hoverPosY;
            // A null Acc selects the UI Automation path. Inside it, a non-null Java description
            // hands the whole hover to the external helper instead.
            if (targetTreeNodeWinObj.Acc == null)
            {
                if (targetTreeNodeWinObj.Java != null)
                {
                    ProcessStartInfo psi = new ProcessStartInfo();
                    psi.FileName = Application.StartupPath + "\\JabExecuter.exe";
                    // "/-1" segments are removed from the stored Java path before it is passed on.
                    // For one specific main window name, the first two characters are also
                    // dropped.
                    string javaPath = targetTreeNodeWinObj.Java.Path.Replace("/-1", string.Empty);
                    if ("Yonyou UClient".Equals(targetTreeNodeWinObj.MainWindow.Name))
                    {
                        javaPath = javaPath.Substring(2);
                    }
                    // The helper is started as "mouseover <native handle> <path>" from the
                    // application's startup folder.
                    psi.Arguments = "mouseover " + targetElement.Current.NativeWindowHandle + " " + javaPath;
                    psi.WindowStyle = ProcessWindowStyle.Minimized;
                    // The call blocks until the helper exits, then returns without moving the
                    // pointer in this process.
                    Process p = Process.Start(psi);
                    p.WaitForExit();
                    return responseData;
                }
                System.Windows.Rect bounds = targetElement.Current.BoundingRectangle;
                // The centre of the bounds is used. Each part is cast to int before halving, so
                // X=100 and Width=51 give 100 + 25 = 125.
                hoverPosX = (int)bounds.X + (int)bounds.Width / 2;
                hoverPosY = (int)bounds.Y + (int)bounds.Height / 2;
            }
            else
            {
                IAccessible acc = targetTreeNodeWinObj.findACCTarget();
                int tempX = 0;
                int tempY = 0;
                int tempW = 0;
                int tempH = 0;
                // Child id 0 asks for the accessible object itself. The four out values are left,
                // top, width and height, and the centre is computed from them as in the UIA path.
                acc.accLocation(out tempX, out tempY, out tempW, out tempH, 0);
                hoverPosX = tempX + tempW / 2;
                hoverPosY = tempY + tempH / 2;
            }

            MoveMouseTo(hoverPosX, hoverPosY);
            return responseData;
        }

        // 鼠标移动到指定位置的方法
        private void MoveMouseTo(int x, int y)
        {
            // 使用线性插值算法平滑移动鼠标
            int dx = (x - Cursor.Position.X) / 20;
            // The path is split into 20 steps with 20 ms pauses, about 400 ms in all. Integer
            // division truncates the step, so moving from X=0 to X=105 gives dx=5 and reaches 100
            // after the loop.
            int dy = (y - Cursor.Position.Y) / 20;
            for (int i = 0; i < 20; i++)
            {
                // Each step adds to the pointer's current position, so any movement made by the
                // user during the glide shifts the path.
                SetCursorPos(Cursor.Position.X + dx, Cursor.Position.Y + dy);
                Thread.Sleep(20);
            }
            // The final jump puts the pointer exactly on the target, covering the remainder left
            // by the truncated step (105 in the example above).
            SetCursorPos(x, y);
        }
    }
}
