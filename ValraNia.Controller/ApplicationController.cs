/*
 * Wraps the server's application calls behind one method per operation: package create, edit,
 * update, list, delete, query and copy, image handling, run checks and market listings. The
 * constructor builds every endpoint URL once from the base URL. Most methods then build a JSON
 * body or a query dictionary and pass it, with the caller's token, to the inherited PostRequest or
 * GetRequestWithParams, which return a ResponseModel. GetApplicationAll and GetMagicBoxApp unwrap
 * the response data into a List<ApplicationModel> themselves. Image upload and download bypass
 * BaseController and call HttpRequest directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using ValraNia.Models;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace ValraNia.Controller
{
    /// <summary>
    /// The endpoint fields are private and are set only in the constructor, so an instance stays
    /// bound to the base URL it was created with.
    /// </summary>
    public class ApplicationController : BaseController
    {
        private string createUrl = string.Empty;
        private string editUrl = string.Empty;
        private string updateUrl = string.Empty;
        private string listUrl = string.Empty;
        private string deleteUrl = string.Empty;
        private string listBaseAll = string.Empty;
        private string listOrderAll = string.Empty;
        private string listMagicBoxAll = string.Empty;
        private string queryUrl = string.Empty;
        private string imageDelete = string.Empty;
        private string imageUpload = string.Empty;
        private string imageDownload = string.Empty;
        private string listLastestUrl = string.Empty;
        private string appRunCheckUrl = string.Empty;
        private string queryByAppIdUrl = string.Empty;
        private string copyAppUrl = string.Empty;
        private string appOrderReleaseInfoUrl = string.Empty;
        private string listOrderInMarket = string.Empty;
        private string newestInstalledUrl = string.Empty;
        /// <summary>
        /// Each path starts with "/", so the base URL should end without a slash; a base of "…/svc"
        /// gives "…/svc/padkage/create", while "…/svc/" would give a double slash.
        /// </summary>
        public ApplicationController(string url)
        {
            createUrl = url + "/padkage/create";
            editUrl = url + "/padkage/edit";
            updateUrl = url + "/padkage/update";
            listUrl = url + "/padkage/list";
            deleteUrl = url + "/padkage/del";
            listBaseAll = url + "/padkage/listBaseAll";
            listOrderAll = url + "/padkage/listOrderAll";
            queryUrl = url + "/padkage/query";
            imageDelete = url + "/img/del";
            imageUpload = url + "/img/upload";
            imageDownload = url + "/img/download";
            listLastestUrl = url + "/api/appinfo/myApp";
            listMagicBoxAll = url + "/api/appinfo/myApp/cache";
            appRunCheckUrl = url + "/api/appinfo/myApp/runCheck";
            queryByAppIdUrl = url + "/padkage/queryByAppId";
            copyAppUrl = url + "/padkage/copy";
            appOrderReleaseInfoUrl = url + "/api/appinfo/getAppOrderInfo";
            listOrderInMarket = url + "/padkage/enterpriseApp/page";
            newestInstalledUrl = url + "/padkage/newestInstalledList";
        }

        public ResponseModel CreateApplication(string json, string token)
        {
            return PostRequest(createUrl, json, token);
        }

        public ResponseModel EditApplication(int id, string token)
        {
            // The body is built by concatenation, which is valid here only because id is an int;
            // for example, id 42 gives {"id":42}.
            return PostRequest(editUrl, "{\"id\":" + id + "}", token);
        }

        public ResponseModel UpdateApplication(string json, string token)
        {
            return PostRequest(updateUrl, json, token);
        }

        public ResponseModel QueryApplication(int id, string token)
        {
            return PostRequest(queryUrl, "{\"id\":" + id + "}", token);
        }

        /// <summary>
        /// The method copies its arguments into an ApplicationListModel and serializes it, so
        /// currentPage is sent as pageNo; type is 0 when the caller omits it.
        /// </summary>
        public ResponseModel GetApplicationList(string appName, string token, int currentPage, int pageSize,int appType,int type = 0)
        {
            ApplicationListModel model = new ApplicationListModel();
            model.type = type;
            model.appName = appName;
            model.pageNo = currentPage;
            model.pageSize = pageSize;
            model.appType = appType;
            return PostRequest(listUrl, model.ToJson(), token);
        }

        public ResponseModel DeleteApplication(int id, string token)
        {
            return PostRequest(deleteUrl, "{\"id\":" + id + "}", token);
        }

        /// <summary>
        /// 获取创建的应用
        /// </summary>
        public List<ApplicationModel> GetApplicationAll(int type, string token)
        {
            // The type goes into the body as a bare number; for example, type 1 gives {"type":1}.
            ResponseModel result = PostRequest(listBaseAll, "{\"type\":" + type + "}", token);
            // Any code other than "200", including the "10000" that BaseController builds when no
            // response arrives, yields an empty list instead of null, so callers can iterate
            // without a check.
            if (result.code == "200")
            {
                // The data payload is turned back into text and deserialized as the model list.
                return result.data.ToString().FromJson<List<ApplicationModel>>();
            }
            return new List<ApplicationModel>();
        }

        /// <summary>
        /// 获取订阅的应用
        /// </summary>
        public ResponseModel GetOrderList(string token)
        {
            // The endpoint takes an empty JSON object as its body.
            return PostRequest(listOrderAll, "{}", token);
        }

        public ResponseModel DeleteImage(string appId, string json, string token)
        {
            return PostRequest(imageDelete, json, token);
        }

        public ResponseModel UploadImage(string appId, string filePath, string token)
        {
            // The name is taken after the last backslash; for example, "C:\imgs\logo.png" gives
            // "logo.png". A path with no backslash is sent whole, because LastIndexOf returns -1
            // and Substring(0) keeps everything.
            string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
            List<FormItemModel> list = new List<FormItemModel>();
            // The file part carries its bytes through FileContent, a stream opened here on the
            // local file, so Value stays empty.
            list.Add(new FormItemModel()
            {
                Key = "file",
                Value = "",
                FileName = fileName,
                FileContent = File.OpenRead(filePath)
            });
            // The appId goes as a plain form field next to the file part.
            list.Add(new FormItemModel()
            {
                Key = "appId",
                Value = appId
            });
            // The multipart reply is parsed directly; it does not pass through BaseController, so
            // the "10000" fallback object is never built on this path.
            string resultStr = HttpRequest.PostUploadFile(imageUpload, list, token);
            Console.WriteLine("UploadImage:" + resultStr);
            return resultStr.FromJson<ResponseModel>();
        }

        public Stream DownloadImage(string appId, string imageName, string token, string userId)
        {
            // The server's query keys differ from the parameter names: imageName is sent as
            // imgName and userId as operatorId.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("appId", appId);
            dic.Add("imgName", imageName);
            dic.Add("operatorId", userId);
            // The stream from HttpRequest is returned to the caller unread.
            return HttpRequest.GetDownloadFile(imageDownload, dic, token);
        }

        /// <summary>
        /// 获取用户最近可运行的应用列表
        /// </summary>
        public ResponseModel GetLastestRunApp(string json, string token)
        {
            // The caller's JSON is forwarded unchanged.
            return PostRequest(listLastestUrl, json, token);
        }

        /// <summary>
        /// 获取魔盒应用
        /// </summary>
        public List<ApplicationModel> GetMagicBoxApp(string appId, string token)
        {
            // Building the body with JObject stores appId as a JSON string value instead of
            // splicing it into text.
            JObject obj = new JObject();
            obj.Add("appId", appId);
            ResponseModel result = PostRequest(listMagicBoxAll, obj.ToJson(), token);
            // This uses the same fallback as GetApplicationAll: a non-"200" code gives an empty
            // list.
            if (result.code == "200")
            {
                return result.data.ToString().FromJson<List<ApplicationModel>>();
            }
            return new List<ApplicationModel>();
        }

        public ResponseModel CheckAppRun(string appId, string token)
        {
            JObject obj = new JObject();
            obj.Add("appId", appId);
            // The body has the same one-key {"appId": …} shape as in GetMagicBoxApp.
            return PostRequest(appRunCheckUrl, obj.ToJson(), token);
        }

        /// <summary>
        /// 发布应用详情查看
        /// </summary>
        public ResponseModel QueryByAppId(string appId, int versionNum, string token)
        {
            JObject jObject = new JObject();
            jObject.Add("appId", appId);
            // versionNum is added as an int, so it is serialized as a JSON number, not a string.
            jObject.Add("versionNum", versionNum);
            return PostRequest(queryByAppIdUrl, jObject.ToJson(), token);
        }

        /// <summary>
        /// 复制应用
        /// </summary>
        public ResponseModel CopyApplication(string appId, string newAppId, string token)
        {
            JObject jObject = new JObject();
            // The first parameter is sent as oldAppId, and the copy is created under newAppId.
            jObject.Add("oldAppId", appId);
            jObject.Add("newAppId", newAppId);
            return PostRequest(copyAppUrl, jObject.ToJson(), token);
        }

        /// <summary>
        /// 获取应用订阅信息
        /// </summary>
        public ResponseModel GetApplicationOrderReleaseInfo(string appId, string token)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("appId", appId);
            // This endpoint is called with GET, with appId as a query parameter instead of a body.
            return GetRequestWithParams(appOrderReleaseInfoUrl, dic, token);
        }
        

        /// <summary>
        /// 市场应用列表
        /// </summary>
        public ResponseModel GetOrderListInMarket(string appName, int page, int size, string token)
        {
            JObject jObject = new JObject();
            // Paging keys here are page and size, unlike pageNo and pageSize in
            // GetApplicationList.
            jObject.Add("page", page);
            jObject.Add("size", size);
            jObject.Add("appName", appName);
            return PostRequest(listOrderInMarket, jObject.ToJson(), token);
        }

        /// <summary>
        /// 查询最新版本
        /// </summary>
        public ResponseModel GetNewestInstalled(string appId, string versionNum, string token)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("appId", appId);
            dic.Add("versionNum", versionNum);
            // versionNum is a string here because query values in the dictionary are strings.
            return GetRequestWithParams(newestInstalledUrl, dic, token);
        }

    }
}
