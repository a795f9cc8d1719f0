/*
 * Asks the update service about the given version and, on response code 200, deserializes the
 * response data into an UpdateInfoModel.
 */
using System.Collections.Generic;
using ValraNia.Controller;
using ValraNia.Models;
using ValraNia.Utils.Extensions;

namespace ValraNia.BLL.UpdateInfo
{
    public class UpdateInfoBLL
    {
        private string serviceUrl = string.Empty;
        private string token = string.Empty;
        private UpdateInfoController updateController = null;

        public UpdateInfoBLL(string _serviceUrl, string _token)
        {
            this.serviceUrl = _serviceUrl;
            this.token = _token;
            this.updateController = new UpdateInfoController(this.serviceUrl);
        }

        public bool QueryUpdateInfo(string version, out UpdateInfoModel updateModel)
        {
            updateModel = null;

            Dictionary<string, string> para = new Dictionary<string, string>();
            para.Add("versionNum", version);
            ResponseModel resModel = this.updateController.QueryUpdateInfo(para);
            // Only code 200 fills updateModel and returns true; 10000 and every other code return
            // false with updateModel null, so the result alone cannot tell them apart.
            if(resModel.code == "200")
            {
                updateModel = resModel.data.ToString().FromJson<UpdateInfoModel>();
                return true;
            }
            else if(resModel.code == "10000")
            {
                //当前为最新版本
                return false;
            }
            else
            {
                return false;
            }
        }
    }
}
