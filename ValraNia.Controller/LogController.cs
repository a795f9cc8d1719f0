/*
 * Posts log entries to two add endpoints and requests log detail lists. CreateLog and CreateLogV2
 * differ only in their URL. Each returns the response data as a string when the code is "200", and
 * an empty string otherwise, including the "10000" failure. The token defaults to empty, so these
 * calls can be made without one.
 */
using ValraNia.Utils.Extensions;
using ValraNia.Models;

namespace ValraNia.Controller
{
    public class LogController : BaseController
    {
        private string logAddUrl = string.Empty;
        private string logAddUrlV2 = string.Empty;
        private string logExportUrl = string.Empty;

        public LogController(string url)
        {
            logAddUrl = url + "/log/add";
            logAddUrlV2 = url + "/log/add/v2";
            logExportUrl = url + "/log/detailList";
        }

        public string CreateLog(string logJson, string token = "")
        {
            ResponseModel result = PostRequest(logAddUrl, logJson, token);
            if (result.code == "200")
            {
                // The data is converted with the ToStringEx extension instead of ToString.
                return result.data.ToStringEx();
            }
            else
            {
                return string.Empty;
            }
        }
        public string CreateLogV2(string logJson, string token = "")
        {
            ResponseModel result = PostRequest(logAddUrlV2, logJson, token);
            if (result.code == "200")
            {
                return result.data.ToStringEx();
            }
            else
            {
                // An empty string is the only failure signal, so callers cannot tell a server
                // rejection from a transport failure.
                return string.Empty;
            }
        }
        
        public ResponseModel ExportLog(string json, string token = "")
        {
            // The body is forwarded unchanged, and the full ResponseModel is returned for the
            // caller to inspect.
            return PostRequest(logExportUrl, json, token);
        }
    }
}
