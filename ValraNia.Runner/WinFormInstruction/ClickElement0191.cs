using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0191.点击元素
    /// </summary>
    public class ClickElement0191 : BaseInstruction
    {
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;

        [DllImport("user32.dll")]
        static extern bool SetCursorPos(int x, int y);

        [DllImport("user32.dll")]
        static extern void mouse_event(int mouseEventFlag, int incrementX,
           int incrementY, uint data, UIntPtr extraInfo);

        public ClickElement0191(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Clicks the centre of the element: mouseButton 0 left, 1 right; clickType 0 single, 1
        /// double. Both default to 0 when absent.
        /// </summary>
        public IBotResponseModel DoClick()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            // elementObject is required; Java elements are refused before any window is activated
            // or clicked.
            WinAutoObject winObj = new WinAutoObject(parameters["elementObject"].Value<string>());
            if (winObj.Java != null)
            {
                responseData.result_status = -1;
                responseData.result_status_reason = "指令不支持Java";
                return responseData;
            }
            // The window is activated first because the click lands on whatever is under the
            // cursor.
            winObj.ActivateWindow();
            Rectangle rect = ElementRect.Find(winObj);
            // An empty rectangle means the element was not located, so status 1 is returned and
            // nothing is clicked.
            if (rect.IsEmpty)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素未找到";
                return responseData;
            }
            // Any mouseButton other than 1 gives a left click, and any clickType other than 1
            // gives a single click.
            int mouseButton = parameters["mouseButton"]?.Value<int>() ?? 0;
            int clickType = parameters["clickType"]?.Value<int>() ?? 0;
            int flags = mouseButton == 1 ? MOUSEEVENTF_RIGHTDOWN | MOUSEEVENTF_RIGHTUP : MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP;
            // Centre uses integer division. For example, X=100 and Width=81 give x=140.
            int x = rect.X + rect.Width / 2;
            int y = rect.Y + rect.Height / 2;
            SetCursorPos(x, y);
            // One call with both flags makes a full press and release at the cursor position set
            // just above.
            mouse_event(flags, x, y, 0, UIntPtr.Zero);
            // A double click is a second full click sent straight after, with no pause between.
            if (clickType == 1)
            {
                mouse_event(flags, x, y, 0, UIntPtr.Zero);
            }
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
