/*
 * Echoes the request's elementObject string back under winElementObject with status 0. No element
 * is looked up or checked.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 获取测试元素对象
    /// </summary>
    public class GetElementObjectOfWin0200 : BaseInstruction
    {
        public GetElementObjectOfWin0200(IBotRequestModel request)
        {
            this.request = request;
            this.parameters = this.request.parameter_object;
        }

        /// <summary>
        /// Success is reported whatever the string holds, since nothing is resolved on screen;
        /// Value&lt;String&gt;() reads the token as text.
        /// </summary>
        public IBotResponseModel GetElementObject()
        {
            IBotResponseModel resultM = new IBotResponseModel();
            resultM.command = request.command;
            resultM.version = request.version;
            resultM.type = 1;

            resultM.request_serial_no = request.request_serial_no;
            resultM.result_serial_no = Guid.NewGuid().ToString();
            Dictionary<String, Object> resultPoj = new Dictionary<String, Object>();
            resultPoj.Add("winElementObject", parameters["elementObject"].Value<String>());
            resultM.parameter_object = resultPoj;
            resultM.result_status = 0;
            resultM.result_status_reason = "success";
            return resultM;
        }
    }
}
