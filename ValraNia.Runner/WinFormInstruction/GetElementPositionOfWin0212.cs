/*
 * Answers a position request for one desktop UI element. WinAutoObject resolves the element JSON
 * from the request to a UI Automation element and its main window. The element's bounding
 * rectangle is then turned into integer width, height, edges and centre, stored under
 * winElementPosition with status 0. Any exception from parsing the parameters through building
 * that dictionary is caught and reported as status 1, leaving parameter_object unset. The
 * constructor must run first, since it stores the request and the parameter object that
 * GetElementPosition reads.
 */
using System;
using System.Collections.Generic;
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
{  /// <summary>
   /// 获取元素位置【move-mouse-to】
   /// </summary>
    public class GetElementPositionOfWin0212 : BaseInstruction
    {
        /// <summary>
        /// 获取元素位置【move-mouse-to】
        /// </summary>
        /// <param name="request"></param>
        public GetElementPositionOfWin0212(IBotRequestModel request)
        {
            // Keeps the request so the response can echo its command, version and serial number;
            // parameters is the request's parameter object, indexed by name later.
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// 获取元素位置
        /// </summary>
        /// <returns></returns>
        public IBotResponseModel GetElementPosition()
        {
            IBotResponseModel response = new IBotResponseModel();
            response.command = request.command;
            response.version = request.version;
            response.type = 1;
            response.request_serial_no = request.request_serial_no;
            // A fresh GUID gives each response its own result serial number, separate from the
            // request's.
            response.result_serial_no = Guid.NewGuid().ToString();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            try
            {
                // Any failure from here on, such as an element that cannot be located, is caught
                // below and reported as status 1.
                WinAutoObject elementObject = new WinAutoObject(parameters["elementObject"].Value<string>());

                int relativeType = parameters["relativeType"].Value<int>();
                // The main window is only read when relativeType is 1, but it is resolved for
                // every request before the branch.
                var mainWindow = elementObject.findMainWindow();

                var uiaTarget = elementObject.findUIATarget();
                // The rectangle values are doubles; each cast to int below truncates toward zero.
                var position = uiaTarget.Current.BoundingRectangle;
                Dictionary<string, object> positionInfo = new Dictionary<string, object>();
                // relativeType 0 reports screen coordinates. With 1, the edges and the centre are
                // taken relative to the main window's top-left corner. Any other value yields an
                // empty winElementPosition.
                if (relativeType == 0)
                {
                    positionInfo.Add("width", (int)position.Width);
                    positionInfo.Add("height", (int)position.Height);
                    positionInfo.Add("left", (int)position.X);
                    positionInfo.Add("top", (int)position.Y);
                    positionInfo.Add("right", (int)position.Right);
                    positionInfo.Add("bottom", (int)position.Bottom);
                    // The centre uses the truncated values and integer division: X 10.7 and Width
                    // 5 give 10 + 2 = 12.
                    positionInfo.Add("center_x", (int)position.X + (int)position.Width / 2);
                    positionInfo.Add("center_y", (int)position.Y + (int)position.Height / 2);
                }
                else if (relativeType == 1)
                {
                    var mainPosition = mainWindow.Current.BoundingRectangle;
                    positionInfo.Add("width", (int)position.Width);
                    positionInfo.Add("height", (int)position.Height);
                    // Offsets are subtracted before truncation: element X 350.5 and window X 100
                    // give left 250.
                    positionInfo.Add("left", (int)(position.X - mainPosition.X));
                    positionInfo.Add("top", (int)(position.Y - mainPosition.Y));
                    positionInfo.Add("right", (int)(position.Right - mainPosition.X));
                    positionInfo.Add("bottom", (int)(position.Bottom - mainPosition.Y));
                    // Example: element X 350, window X 100 and width 81 give center_x 250 + 40 =
                    // 290.
                    positionInfo.Add("center_x", (int)(position.X - mainPosition.X) + (int)position.Width / 2);
                    positionInfo.Add("center_y", (int)(position.Y - mainPosition.Y) + (int)position.Height / 2);
                }
                // The key is added even when positionInfo stayed empty, so an unrecognised
                // relativeType still reports success.
                dic.Add("winElementPosition", positionInfo);

                response.parameter_object = dic;

                response.result_status = 0;
                response.result_status_reason = "success";
                 
            }
            catch (Exception ex)
            {
                response.result_status = 1;
                // The exception detail is discarded; every failure reports the same
                // element-not-found reason.
                response.result_status_reason = "元素未找到";
            }
            return response;
        }
    }
}
