/*
 * Wraps log and video-log server calls for the signed-in account, using the token inside the
 * account data given to the constructor. ExportLog fetches a log's detail rows, DownloadVideoLog
 * saves a video file to disk, and UploadRunnerLog reports a failed run with a status derived from
 * its error message.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using ValraNia.Controller;
using ValraNia.Models;
using ValraNia.Utils.Extensions;

namespace ValraNia.BLL.Log
{
    /// <summary>
    /// 日志管理业务类
    /// </summary>
    public class LogBLL
    {
        /// <summary>
        /// 远端服务器URL地址
        /// </summary>
        private string url = string.Empty;
        /// <summary>
        /// 账户信息
        /// </summary>
        private LoginResponseModel accountData = null;
        /// <summary>
        /// 日志管理控制器
        /// </summary>
        LogController logController = null;
        /// <summary>
        /// 视频日志控制器
        /// </summary>
        private VideoResourceController videoController = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LogBLL(string _url, LoginResponseModel _accountData)
        {
            url = _url;
            accountData = _accountData;
            logController = new LogController(url);
            videoController = new VideoResourceController(url);
        }
        /// <summary>
        /// 导出日志文件
        /// </summary>
        /// <param name="dataId">日志id</param>
        /// <returns></returns>
        public List<LogDetailModel> ExportLog(string dataId)
        {
            JObject jObject = new JObject();
            jObject.Add("id", dataId);
            ResponseModel responseModel = logController.ExportLog(jObject.ToJson(), accountData.data.token);
            // A non-200 first response returns null rather than an empty list.
            if (responseModel.code == "200")
            {
                LogTotalModel logTotalModel = responseModel.data.ToStringEx().FromJson<LogTotalModel>();
                // The first request sends only the id. If the reported total exceeds the rows
                // returned, the call is repeated with pageSize set to the total to get everything
                // in one page; for example, totalCount 250 with rows 100 gives pageSize 250. If
                // that second call fails, the first page's results are still returned.
                if (logTotalModel.totalCount > logTotalModel.rows)
                {
                    jObject.Add("pageSize", logTotalModel.totalCount);
                    responseModel = logController.ExportLog(jObject.ToJson(), accountData.data.token);
                    if (responseModel.code == "200")
                    {
                        logTotalModel = responseModel.data.ToStringEx().FromJson<LogTotalModel>();
                    }
                }
                return logTotalModel.results;
            }
            else
                return null;
        }

        /// <summary>
        /// 下载视频文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="filePath">保存文件路径</param>
        /// <returns></returns>
        public bool DownloadVideoLog(string fileName,string filePath,string operatorId)
        {
            // The target file is deleted before the download is written, and the method returns
            // true once the copy ends; failures surface as exceptions rather than as false.
            Stream stream = videoController.DownloadVideoFile(fileName, operatorId);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            using (Stream fs = new FileStream(filePath, FileMode.Create))
            {
                byte[] bt = new byte[1024];
                int bytesRead = stream.Read(bt, 0, bt.Length);
                while (bytesRead > 0)
                {
                    fs.Write(bt, 0, bytesRead);
                    bytesRead = stream.Read(bt, 0, bt.Length);
                }
            }
            stream.Close();
            return true;
        }

        public void UploadRunnerLog(string exceptionMessage, string appName, string taskName,string appId,int versionNum)
        {
            // The four known messages map to statuses "3" to "6"; any other message leaves status
            // empty, while the full text always goes into failInfo.
            string status = string.Empty;
            switch (exceptionMessage)
            {
                case "应用已删除":
                    status = "3";
                    break;
                case "包年包月已到期":
                    status = "4";
                    break;
                case "应用试用结束":
                    status = "5";
                    break;
                case "账户余额不足":
                    status = "6";
                    break;
            }
            LogAddForm logAddForm = new LogAddForm();
            logAddForm.logDetailList = new List<LogDetailAddForm>();
            logAddForm.appName = appName;
            logAddForm.status = status;
            logAddForm.taskName = taskName;
            logAddForm.appId = appId;
            logAddForm.versionNum = versionNum;
            // Type "0" marks the manual-run task name and "1" every other task.
            logAddForm.type = taskName == "手动运行应用" ? "0" : "1";
            logAddForm.failInfo = exceptionMessage;
            // The record goes out with an empty detail list, and the server's response is not
            // checked.
            logController.CreateLog(logAddForm.ToJson(), accountData.data.token);
        }
    }
}
