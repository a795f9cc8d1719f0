/*
 * Deducts a per-use fee on the server through FeeController and wraps the outcome in an
 * IBotResponseModel reply. DeductionFee echoes the caller's command, version and request serial
 * number. It carries the server's data under the "result" key as JSON, or an empty string when the
 * server did not answer with code "200".
 */
using System;
using System.Collections.Generic;
using ValraNia.Controller;
using ValraNia.Models;
using ValraNia.Utils.Extensions;

namespace ValraNia.BLL.Fee
{
    /// <summary>
    /// 费用业务类
    /// </summary>
    public class FeeBLL
    {
        /// <summary>
        /// 服务地址
        /// </summary>
        private string serviceUrl = string.Empty;
        /// <summary>
        /// 费用管理控制器
        /// </summary>
        private FeeController feeController = null;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public FeeBLL(string _serviceUrl)
        {
            serviceUrl = _serviceUrl;
            feeController = new FeeController(serviceUrl);
        }
        /// <summary>
        /// 服务器扣费
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="version">version</param>
        /// <param name="request_serial_no">请求流水号</param>
        /// <param name="appId">应用ID</param>
        /// <param name="token">token</param>
        /// <returns></returns>
        public IBotResponseModel DeductionFee(string command, string version, string request_serial_no, string appId, string token)
        {
            // The reply is always marked status 0 with "success", whatever the deduction returned,
            // so callers must read the "result" entry to learn the outcome.
            Dictionary<string, string> dicResult = new Dictionary<string, string>();
            dicResult.Add("result", DeductionFeeOfPerUse(appId, token));
            IBotResponseModel iBotResponseModel = new IBotResponseModel();
            iBotResponseModel.command = command;
            iBotResponseModel.version = version;
            iBotResponseModel.type = 1;
            iBotResponseModel.request_serial_no = request_serial_no;
            // Each reply gets a fresh GUID, in hyphenated form, as its result serial number.
            iBotResponseModel.result_serial_no = Guid.NewGuid().ToString();
            iBotResponseModel.result_status = 0;
            iBotResponseModel.result_status_reason = "success";
            iBotResponseModel.parameter_object = dicResult;
            return iBotResponseModel;
        }
        /// <summary>
        /// 单次计费
        /// </summary>
        /// <param name="appId">应用ID</param>
        /// <param name="token">token</param>
        /// <returns></returns>
        private string DeductionFeeOfPerUse(string appId, string token)
        {
            ResponseModel responseModel = feeController.DeductionFeeOfPerUse(appId,token);
            // The code is compared as the string "200"; any other code, including other 2xx
            // values, yields an empty result.
            if (responseModel.code == "200")
            {
                return responseModel.data.ToJson();
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
