/*
 * Passes user account requests to the user and fee service controllers, together with the token
 * given at construction: renaming, changing password and reading the account balance. Each method
 * treats response code 200 as success and otherwise passes the whole response back through
 * retModel.
 */
using ValraNia.Controller;
using ValraNia.Models;

namespace ValraNia.BLL.UserInfo
{
    public class UserInfoBLL
    {
        private string serviceUrl = string.Empty;

        private string token = string.Empty;

        private UserInfoController userInfoController = null;

        private FeeController feeController = null;

        public UserInfoBLL(string _serviceUrl, string _token)
        {
            this.serviceUrl = _serviceUrl;
            this.token = _token;

            this.userInfoController = new UserInfoController(this.serviceUrl);
            // Both controllers are bound to the same service URL.
            this.feeController = new FeeController(this.serviceUrl);
        }

        /// <summary>
        /// 修改昵称
        /// </summary>
        /// <param name="json"></param>
        /// <param name="retModel"></param>
        /// <returns></returns>
        public bool UpdateName(string json, ref ResponseModel retModel)
        {
            ResponseModel responseModel = this.userInfoController.UpdateName(json, this.token);
            // On success retModel is left as the caller passed it.
            if (responseModel.code != "200")
            {
                retModel = responseModel;
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="json"></param>
        /// <param name="retModel"></param>
        /// <returns></returns>
        public bool UpdatePassword(string json, ref ResponseModel retModel)
        {
            ResponseModel responseModel = this.userInfoController.UpdatePassword(json, this.token);
            // Same contract as UpdateName: false plus the response on any code other than 200.
            if (responseModel.code != "200")
            {
                retModel = responseModel;
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 查询账户余额
        /// </summary>
        /// <param name="retModel"></param>
        /// <returns></returns>
        public string QueryAccountBalance(ref ResponseModel retModel)
        {
            ResponseModel responseModel = this.feeController.QueryAccountBalance(this.token);
            // A failed query returns "-1" and fills retModel; success returns the string form of
            // the response data.
            if (responseModel.code != "200")
            {
                retModel = responseModel;
                return "-1";
            }
            else
            {
                return responseModel.data.ToString();
            }
        }
    }
}
