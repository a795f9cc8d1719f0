using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0210.元素截图
    /// </summary>
    public class ElementScreenshotOfWin0210 : BaseInstruction
    {
        private string screenshotPath;

        /// <param name="screenshotPath">截图保存的文件夹</param>
        public ElementScreenshotOfWin0210(IBotRequestModel request, string screenshotPath)
        {
            this.request = request;
            parameters = request.parameter_object;
            this.screenshotPath = screenshotPath;
        }

        /// <summary>
        /// Copies the element's screen rectangle into a PNG named by a new GUID in the screenshot
        /// folder and returns its path as winElementScreenshot.
        /// </summary>
        public IBotResponseModel GetScreenShot()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            WinAutoObject winObj = new WinAutoObject(parameters["elementObject"].Value<string>());
            if (winObj.Java != null)
            {
                responseData.result_status = -1;
                responseData.result_status_reason = "指令不支持Java";
                return responseData;
            }
            // The window is brought to the front so that the element, not what covers it, is
            // captured.
            winObj.ActivateWindow();
            Rectangle rect = ElementRect.Find(winObj);
            if (rect.IsEmpty)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素未找到";
                return responseData;
            }
            // CreateDirectory does nothing when the folder already exists, so every capture can
            // call it.
            Directory.CreateDirectory(screenshotPath);
            // A new GUID per call keeps captures from overwriting each other in the shared folder.
            string file = Path.Combine(screenshotPath, Guid.NewGuid().ToString() + ".png");
            using (Bitmap bitmap = new Bitmap(rect.Width, rect.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // Copies screen pixels, so the image is whatever the screen shows inside the
                    // rectangle at this moment.
                    g.CopyFromScreen(rect.Location, Point.Empty, rect.Size);
                }
                bitmap.Save(file, ImageFormat.Png);
            }
            // The full file path is returned; the image itself is left on disk for the caller.
            responseData.parameter_object = new Dictionary<string, object> { { "winElementScreenshot", file } };
            responseData.result_status = 0;
            responseData.result_status_reason = "success";
            return responseData;
        }
    }
}
