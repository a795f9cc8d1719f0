/*
 * Sends the caller's JSON to the account rename and password-change endpoints. Both calls take the
 * token and return BaseController's ResponseModel unchanged.
 */
using ValraNia.Models;

namespace ValraNia.Controller
{
    public class UserInfoController : BaseController
    {
        private string updateNameUrl = string.Empty;
        private string updatePasswordUrl = string.Empty;
        public UserInfoController(string _serviceUrl)
        {
            updateNameUrl = _serviceUrl + "/account/updateName";
            updatePasswordUrl = _serviceUrl + "/account/updatePassword";
        }
        
        public ResponseModel UpdateName(string json, string token)
        {
            // The body is caller-built JSON forwarded unchanged; this class does not check which
            // fields it contains.
            return PostRequest(updateNameUrl, json, token);
        }

        public ResponseModel UpdatePassword(string json, string token)
        {
            // The password JSON is also forwarded as given.
            return PostRequest(updatePasswordUrl, json, token);
        }
    }
}
