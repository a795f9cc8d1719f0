using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0196.元素拖拽
    /// </summary>
    public class ElementDragAndDropOfWin0196 : BaseInstruction
    {
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;

        [DllImport("user32.dll")]
        static extern bool SetCursorPos(int x, int y);

        [DllImport("user32.dll")]
        static extern void mouse_event(int mouseEventFlag, int incrementX,
           int incrementY, uint data, UIntPtr extraInfo);

        public ElementDragAndDropOfWin0196(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Presses the left button on the centre of "elementObject", moves in steps to the centre
        /// of "targetElementObject" and releases it there.
        /// </summary>
        public IBotResponseModel StartDragDrop()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            // Both elementObject and targetElementObject are required; if either is a Java
            // element, nothing is moved.
            WinAutoObject source = new WinAutoObject(parameters["elementObject"].Value<string>());
            WinAutoObject target = new WinAutoObject(parameters["targetElementObject"].Value<string>());
            if (source.Java != null || target.Java != null)
            {
                responseData.result_status = -1;
                responseData.result_status_reason = "指令不支持Java";
                return responseData;
            }
            // Only the source window is activated; the target is located without bringing its
            // window forward.
            source.ActivateWindow();
            Rectangle from = ElementRect.Find(source);
            Rectangle to = ElementRect.Find(target);
            if (from.IsEmpty || to.IsEmpty)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素未找到";
                return responseData;
            }
            // Centres use integer division. For example, X=10 and Width=5 give x=12.
            int x = from.X + from.Width / 2;
            int y = from.Y + from.Height / 2;
            int toX = to.X + to.Width / 2;
            int toY = to.Y + to.Height / 2;
            SetCursorPos(x, y);
            // The left button stays held from here until the release after the loop.
            mouse_event(MOUSEEVENTF_LEFTDOWN, x, y, 0, UIntPtr.Zero);
            // Moving in 20 steps, not jumping, lets the source see a drag start and the target see
            // the drag arrive.
            for (int i = 1; i <= 20; i++)
            {
                // 20 ms per step makes the whole drag take about 400 ms.
                Thread.Sleep(20);
                // Step i is i/20 of the way. For example, from x=100 to 300, step 5 is at 150 and
                // step 20 lands exactly on the target.
                SetCursorPos(x + (toX - x) * i / 20, y + (toY - y) * i / 20);
            }
            mouse_event(MOUSEEVENTF_LEFTUP, toX, toY, 0, UIntPtr.Zero);
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
