/*
 * Wraps the billing endpoints for an application's use, fee release, account balance and per-use
 * settlement. The constructor builds five URLs from the base URL. BeginPay posts appId as a JSON
 * body, while EndPay and DeductionFeeOfPerUse send it as a GET query parameter. ReleaseFeeByError
 * and QueryAccountBalance send a GET that carries only the token. Every method returns the
 * ResponseModel from BaseController unchanged.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ValraNia.Models;
using ValraNia.Utils.Extensions;

namespace ValraNia.Controller
{
    public class FeeController : BaseController
    {
        private string beginPayUrl = string.Empty;
        private string endPayUrl = string.Empty;
        private string releaseFeeUrl = string.Empty;
        private string accountDetailUrl = string.Empty;
        private string perUseFeeUrl = string.Empty;
        public FeeController(string url)
        {
            beginPayUrl = url + "/api/appinfo/myApp/payTimes";
            endPayUrl = url + "/api/appinfo/myApp/deduction";
            releaseFeeUrl = url + "/api/appinfo/myApp/unfreeze";
            accountDetailUrl = url + "/api/account/detail";
            perUseFeeUrl = url + "/api/appinfo/settlement";
        }

        public ResponseModel BeginPay(string appId, string token)
        {
            JObject jo = new JObject();
            jo.Add("appId", appId);
            // This is the only fee call with a JSON body; the appId is stored as a string value in
            // a one-key object.
            return PostRequest(beginPayUrl, jo.ToJson(), token);
        }
        
        public ResponseModel EndPay(string appId, string token)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("appId", appId);
            // The appId goes as a query parameter on a GET, not in a body.
            return GetRequestWithParams(endPayUrl, dic, token);
        }

        public ResponseModel ReleaseFeeByError(string token)
        {
            // Nothing identifies an application here; the server has only the token to go on.
            return GetRequestWithoutParams(releaseFeeUrl, token);
        }

        public ResponseModel QueryAccountBalance(string token)
        {
            return GetRequestWithoutParams(accountDetailUrl, token);
        }

        /// <summary>
        /// 按次计费扣费
        /// </summary>
        public ResponseModel DeductionFeeOfPerUse(string appId, string token)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("appId", appId);
            // The appId goes as a query parameter, as in EndPay.
            return GetRequestWithParams(perUseFeeUrl, dic, token);
        }
    }
}
