/*
 * Provides three request helpers for every controller: a POST with a JSON body, a GET without
 * parameters and a GET with query parameters. Each one calls RequestUtil and sends the
 * HttpWebResponse it gets back through one shared path. When a response exists, its body is read
 * as UTF-8 and deserialized into a ResponseModel. When RequestUtil returns null, a ResponseModel
 * with code "10000" and RequestUtil's error message is built instead, so callers always get a
 * model to check.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using ValraNia.Models;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace ValraNia.Controller
{
    public class BaseController
    {
        public ResponseModel PostRequest(string url, string json, string token = "")
        {
            string errorMessage;
            HttpWebResponse webResponse = RequestUtil.PostRequest(url, json, out errorMessage, token);
            return ExecuteResponseData(webResponse, errorMessage);

        }
        public ResponseModel GetRequestWithoutParams(string url, string token = "")
        {
            string errorMessage;
            HttpWebResponse webResponse = RequestUtil.GetRequest(url, out errorMessage, token);
            return ExecuteResponseData(webResponse, errorMessage);
        }

        /// <summary>
        /// GET方式的request
        /// </summary>
        /// <param name="dic">参数</param>
        public ResponseModel GetRequestWithParams(string url, Dictionary<string, string> dic, string token = "")
        {
            string errorMessage;
            HttpWebResponse webResponse = RequestUtil.GetRequest(url, dic, out errorMessage, token);
            return ExecuteResponseData(webResponse, errorMessage);
        }
        /// <summary>
        /// A null webResponse is the only failure signal checked here; errorMessage is used only in
        /// that case.
        /// </summary>
        private ResponseModel ExecuteResponseData(HttpWebResponse webResponse, string errorMessage)
        {
            if (webResponse != null)
            {
                string result = "";
                // The nested using blocks close the reader and the response stream once the whole
                // body has been read.
                using (Stream resultStream = webResponse.GetResponseStream())
                {
                    using (StreamReader readStream = new StreamReader(resultStream, Encoding.UTF8))
                    {
                        result = readStream.ReadToEnd();
                    }
                }
                return result.FromJson<ResponseModel>();
            }
            else
            {
                return GenerateErrorObject(errorMessage);
            }
        }
        private ResponseModel GenerateErrorObject(string errorMessage)
        {
            ResponseModel result = new ResponseModel();
            // Code "10000" marks a request that produced no response, which callers comparing
            // against "200" treat as a failure.
            result.code = "10000";
            result.data = null;
            result.message = errorMessage;
            return result;
        }
    }
}
