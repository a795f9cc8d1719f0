using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using ValraNia.Models;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0198.向元素输入密码
    /// </summary>
    public class SendPasswordOfWin0198 : SendKeysOfWin0193
    {
        public SendPasswordOfWin0198(IBotRequestModel request) : base(request)
        {
        }

        /// <summary>
        /// Focuses the element and types "password" as it is: the SendKeys special characters are
        /// escaped, so every character is typed literally. The password is never logged.
        /// </summary>
        public IBotResponseModel SendPassword()
        {
            string password = parameters["password"].Value<string>();
            return SendToElement(Regex.Replace(password, @"[+^%~(){}\[\]]", "{$0}"));
        }
    }
}
