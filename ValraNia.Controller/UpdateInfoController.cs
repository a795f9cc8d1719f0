/*
 * Queries client update information with a GET whose query parameters come straight from the
 * caller's dictionary. The request carries an empty token.
 */
using System.Collections.Generic;
using ValraNia.Models;

namespace ValraNia.Controller
{
    public class UpdateInfoController : BaseController
    {
        private string updateInfoUrl = string.Empty;
        public UpdateInfoController(string url)
        {
            updateInfoUrl = url + "/api/client/updateInfo";
        }
        /// <summary>
        /// 查询升级信息
        /// </summary>
        public ResponseModel QueryUpdateInfo(Dictionary<string,string> dic)
        {
            // The empty string is passed as the token, so this call works without a login.
            return GetRequestWithParams(updateInfoUrl, dic, "");
        }
    }
}
