/*
 * Manages the files attached to an application. Uploads go as a multipart form, delete and rename
 * as JSON POSTs, and downloads as a GET that returns a stream. Upload and download call
 * HttpRequest directly, so their results skip BaseController's response handling. Delete and
 * rename go through PostRequest and return its ResponseModel. Every call sends the appId, so the
 * server can scope the file name to that application.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using ValraNia.Models;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace ValraNia.Controller
{
    public class ResourceController : BaseController
    {
        private string deleteUrl = string.Empty;
        private string downLoadUrl = string.Empty;
        private string renameUrl = string.Empty;
        private string uploadUrl = string.Empty;

        public ResourceController(string url)
        {
            deleteUrl = url + "/resources/del";
            downLoadUrl = url + "/resources/download";
            renameUrl = url + "/resources/rename";
            uploadUrl = url + "/resources/upload";
        }

        public ResponseModel UploadResourceFile(string appId, string filePath, string token)
        {
            // Path.GetFileName strips the directory part; for example, "dir\a.txt" gives "a.txt"
            // on Windows, where both slash kinds count as separators.
            string fileName = Path.GetFileName(filePath);
            List<FormItemModel> list = new List<FormItemModel>();
            // The file part streams its content from a stream opened here, so Value is left empty.
            list.Add(new FormItemModel()
            {
                Key = "file",
                Value = "",
                FileName = fileName,
                FileContent = File.OpenRead(filePath)
            });
            list.Add(new FormItemModel()
            {
                Key = "appId",
                Value = appId
            });
            // The raw reply text is deserialized directly into a ResponseModel.
            string resultStr = HttpRequest.PostUploadFile(uploadUrl, list, token);
            return resultStr.FromJson<ResponseModel>();
        }

        public ResponseModel DeleteResourceFile(string appId, string name, string token)
        {
            JObject obj = new JObject();
            obj.Add("appId", appId);
            obj.Add("name", name);
            // Files are identified by appId plus name.
            return PostRequest(deleteUrl, obj.ToJson(), token);
        }

        public ResponseModel RenameResourceFile(string appId, string name, string oldName, string token)
        {
            JObject obj = new JObject();
            obj.Add("appId", appId);
            obj.Add("name", name);
            obj.Add("oldName", oldName);
            // The new name comes before the old name in the parameter list, but both are sent
            // under their own keys.
            return PostRequest(renameUrl, obj.ToJson(), token);
        }

        public Stream DownloadResourceFile(string appId, string name, string token)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("appId", appId);
            // The download query uses the key fileName, while delete and rename send the same
            // value as name.
            dic.Add("fileName", name);
            return HttpRequest.GetDownloadFile(downLoadUrl, dic, token);
        }
    }
}
