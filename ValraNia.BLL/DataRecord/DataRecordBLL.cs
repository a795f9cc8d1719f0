/*
 * Builds tracking records for this machine and posts them as JSON to one of two server endpoints,
 * both derived from one base address. UploadData and UploadDataByDescription use
 * GenerateRecordModel, which also signs the record with an MD5 header. The V2 methods use
 * GenerateRecordModelV2 and send a token instead. UpLoadDataV2ByErrorMsg only turns a known
 * message into a track code before delegating to UpLoadDataV2. Every upload method catches any
 * exception and returns its text, so callers always get a string back.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using ValraNia.Models;
using Newtonsoft.Json;
using ValraNia.Utils.Utils;
using ValraNia.Utils.Extensions;
using Microsoft.VisualBasic.Devices;
using ValraNia.BLL.OperateHelper;

namespace ValraNia.BLL.DataRecord
{
    /// <summary>
    /// 数据上传管理BLL
    /// </summary>
    public class DataRecordBLL
    {
        /// <summary>
        /// 埋点记录URL
        /// </summary>
        private string trackCreatUrl = string.Empty;

        /// <summary>
        /// Endpoint for V2 records, which are posted with the caller's token and no MD5 header.
        /// </summary>
        private string trackNewUrl = string.Empty;

        /// <summary>
        /// 埋点记录构造函数
        /// </summary>
        /// <param name="_serviceUrl">远端服务器地址</param>
        public DataRecordBLL(string _serviceUrl)
        {
            trackCreatUrl = _serviceUrl + "/api/track/create";
            trackNewUrl = _serviceUrl + "/api/track/new";
        }
        /// <summary>
        /// 数据上传
        /// </summary>
        /// <param name="trackDictId"></param>
        public string UploadData(string operatorId, string trackDictId)
        {
            try
            {
                string bodyStr = GenerateRecordModel(operatorId, trackDictId,"", out string md5Header);
                // This call passes an empty token and the MD5 header, whereas UpLoadDataV2 passes
                // a token and an empty header.
                return HttpRequest.PostRequest(trackCreatUrl, bodyStr, "", md5Header);
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// Same as UploadData except that the description is stored in the record; it is serialized
        /// into the body but is not part of the MD5 signature string.
        /// </summary>
        public string UploadDataByDescription(string operatorId, string trackDictId, string description)
        {
            try
            {
                string bodyStr = GenerateRecordModel(operatorId, trackDictId, description, out string md5Header);
                return HttpRequest.PostRequest(trackCreatUrl, bodyStr, "", md5Header);
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// The operator id is left empty and no description is set; a non-blank systemInfo replaces
        /// the locally detected OS string.
        /// </summary>
        public string UpLoadDataV2(string trackDictId, string token,
            string appId, int versionNum, string systemInfo = "")
        {
            try
            {
                string bodyStr = GenerateRecordModelV2(trackDictId, appId, versionNum, systemInfo);
                return HttpRequest.PostRequest(trackNewUrl, bodyStr, token, "");
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// 数据上传
        /// </summary>
        /// <param name="errorMsg"></param>
        public string UpLoadDataV2ByErrorMsg(string errorMsg, string token,
            string appId, int versionNum, string systemInfo = "")
        {
            // Only the three listed messages select a track code; any other message leaves
            // trackDictId empty, and the record is still uploaded with an empty code.
            string trackDictId = string.Empty;
            switch (errorMsg)
            {
                case "包年包月已到期":
                    trackDictId = "779039620ce44e76a1a65e56a1710c3d";
                    break;
                case "应用试用结束":
                    trackDictId = "b2e9bbfc6ab14929a14571cb538ebf37";
                    break;
                case "账户余额不足":
                    trackDictId = "7d8d98a187474575ad13c28dad7653bb";
                    break;
            }
            return UpLoadDataV2(trackDictId, token, appId, versionNum, systemInfo);
        }

        /// <summary>
        /// 产生记录模型
        /// </summary>
        /// <param name="trackDictId">埋点记录代码</param>
        /// <param name="md5Header">MD5头信息</param>
        /// <returns></returns>
        private string GenerateRecordModel(string operatorId, string trackDictId,string description, out string md5Header)
        {
            // Fills every field, then concatenates them in a fixed order with a constant suffix
            // and hashes the result. The hash goes out through md5Header and the JSON body is the
            // return value. Empty fields such as ipAddress and appId add nothing to the string,
            // and versionNum 0 adds "0".
            RecordModel recordModel = new RecordModel();
            recordModel.operatorId = operatorId;
            recordModel.macAddress = AddressHelp.GetMacAddress();
            var computerInfo = new ComputerInfo();
            // The bitness marker reflects the operating system, not the process, so a 32-bit
            // process on 64-bit Windows still gets " 64位 " with its trailing space.
            if (Environment.Is64BitOperatingSystem)
            {
                recordModel.systemInfo = computerInfo.OSFullName + " 64位 ";
            }
            else
            {
                recordModel.systemInfo = computerInfo.OSFullName + " 32位 ";
            }
            recordModel.trackId = Guid.NewGuid().ToString().Replace("-", "");
            recordModel.ipAddress = string.Empty;
            recordModel.trackDictId = trackDictId;
            // Prefixes the configured version, so a Version setting of "2.1" becomes "V2.1"; a
            // missing key throws here and ends up as the returned exception text.
            recordModel.clientVersion = "V" + ConfigurationManager.AppSettings["Version"].ToString();
            recordModel.appId = string.Empty;
            recordModel.versionNum = 0;
            recordModel.description = description;
            StringBuilder sb = new StringBuilder();
            sb.Append(recordModel.operatorId);
            sb.Append(recordModel.macAddress);
            sb.Append(recordModel.systemInfo);
            sb.Append(recordModel.trackId);
            sb.Append(recordModel.ipAddress);
            sb.Append(recordModel.trackDictId);
            sb.Append(recordModel.clientVersion);
            sb.Append(recordModel.appId);
            sb.Append(recordModel.versionNum);
            // The suffix comes after all fields; changing the field order, any field's formatting
            // or this suffix changes the header value.
            sb.Append("<TRACK_SIGNATURE_SALT>");
            md5Header = EncryptUtil.MD5Encrypt(sb.ToString());
            return JsonConvert.SerializeObject(recordModel);
        }

        /// <summary>
        /// Builds the V2 record the same way as the signed one but computes no hash, and serializes
        /// with the ToJson extension.
        /// </summary>
        private string GenerateRecordModelV2(string trackDictId, string appId,int versionNum, string systemInfo = "")
        {
            RecordModel recordModel = new RecordModel();
            recordModel.operatorId = string.Empty;
            recordModel.macAddress = AddressHelp.GetMacAddress();
            if (!string.IsNullOrWhiteSpace(systemInfo))
            {
                recordModel.systemInfo = systemInfo;
            }
            else
            {
                var computerInfo = new ComputerInfo();
                if (Environment.Is64BitOperatingSystem)
                {
                    recordModel.systemInfo = computerInfo.OSFullName + " 64位 ";
                }
                else
                {
                    recordModel.systemInfo = computerInfo.OSFullName + " 32位 ";
                }
            }
            recordModel.trackId = Guid.NewGuid().ToString().Replace("-", "");
            recordModel.ipAddress = string.Empty;
            recordModel.trackDictId = trackDictId;
            recordModel.clientVersion = "V" + ConfigurationManager.AppSettings["Version"].ToString();
            recordModel.appId = appId;
            recordModel.versionNum = versionNum;

            return recordModel.ToJson();
        }
    }
}
