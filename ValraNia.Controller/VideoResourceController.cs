/*
 * Uploads guide videos as a multipart form and downloads them as a stream, calling HttpRequest
 * directly rather than BaseController's helpers. An upload carries only the file part and the
 * token, with no application id. A download identifies the file by name together with an
 * operatorId, and sends an empty token.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using ValraNia.Models;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace ValraNia.Controller
{
    /// <summary>
    /// 视频引导资源
    /// </summary>
    public class VideoResourceController : BaseController
    {
        /// <summary>
        /// Both URLs are set once in the constructor from the base URL.
        /// </summary>
        private string uploadUrl = string.Empty;
        private string downloadUrl = string.Empty;
        public VideoResourceController(string url)
        {
            uploadUrl = url + "/resources/uploadVideo";
            downloadUrl = url + "/resources/downloadVideo";
        }

        public ResponseModel UploadVideoFile(string filePath, string token)
        {
            // Only the bare file name goes to the server; the directory part is dropped.
            string fileName = Path.GetFileName(filePath);
            List<FormItemModel> list = new List<FormItemModel>();
            list.Add(new FormItemModel()
            {
                Key = "file",
                Value = "",
                FileName = fileName,
                FileContent = File.OpenRead(filePath)
            });
            // The reply text is parsed straight into a ResponseModel.
            string resultStr = HttpRequest.PostUploadFile(uploadUrl, list, token);
            return resultStr.FromJson<ResponseModel>();
        }
        
        public Stream DownloadVideoFile(string fileName, string operatorId)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("fileName", fileName);
            dic.Add("operatorId", operatorId);
            // An empty token is sent, so the request carries only fileName and operatorId as query
            // parameters.
            return HttpRequest.GetDownloadFile(downloadUrl, dic, "");
        }
    }
}
