using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace ValraNia.Utils.Utils
{
    /// <summary>
    /// JSON requests to the service. The login token travels in the "token" header.
    /// </summary>
    public class RequestUtil
    {
        public const string TokenHeader = "token";

        /// <param name="sign">the "sign" header, sent when not empty</param>
        public static HttpWebResponse PostRequest(string url, string json, out string errorMessage, string token, string sign = "")
        {
            errorMessage = string.Empty;
            try
            {
                HttpWebRequest request = CreateRequest(url, "POST", token);
                request.ContentType = "application/json;charset=UTF-8";
                if (!string.IsNullOrEmpty(sign))
                {
                    request.Headers.Add("sign", sign);
                }
                byte[] body = Encoding.UTF8.GetBytes(json ?? string.Empty);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                return (HttpWebResponse)request.GetResponse();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        public static HttpWebResponse GetRequest(string url, out string errorMessage, string token)
        {
            errorMessage = string.Empty;
            try
            {
                return (HttpWebResponse)CreateRequest(url, "GET", token).GetResponse();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        public static HttpWebResponse GetRequest(string url, Dictionary<string, string> query, out string errorMessage, string token)
        {
            return GetRequest(AppendQuery(url, query), out errorMessage, token);
        }

        public static string AppendQuery(string url, Dictionary<string, string> query)
        {
            if (query == null || query.Count == 0)
            {
                return url;
            }
            string queryString = string.Join("&", query.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
            return url + (url.Contains("?") ? "&" : "?") + queryString;
        }

        public static HttpWebRequest CreateRequest(string url, string method, string token)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = 30000;
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Add(TokenHeader, token);
            }
            return request;
        }
    }
}
