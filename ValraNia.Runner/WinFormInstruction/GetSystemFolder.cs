/*
 * Maps a folder name to a path on this machine and returns it in a response. The constructor
 * stores the name, and GetBotResponseModel resolves it through the private GetFolderPath switch,
 * putting the result under "resultFolderPath". No request object is read: the caller passes the
 * command, version and serial number in directly, and they are copied to the response unchanged.
 * The status is always 0, so an empty resultFolderPath is the only sign that the folder name was
 * not recognized or that the folder does not exist.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ValraNia.Models;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 获取系统文件夹
    /// </summary>
    public class GetSystemFolder
    {
       
        /// <summary>
        /// The only state in the class. The constructor sets it, and GetFolderPath reads it on each
        /// call.
        /// </summary>
        string systemFolderName = string.Empty;
        /// <summary>
        /// A null name is accepted. A switch on a null string matches no case label, so the path
        /// stays empty instead of throwing.
        /// </summary>
        public GetSystemFolder(string _systemFolderName)
        {
            systemFolderName = _systemFolderName;
        }

        /// <summary>
        /// 获取文件夹路径
        /// </summary>
        /// <returns></returns>
        private string GetFolderPath()
        {
            // An unrecognized name returns an empty string and still reports success.
            string path = string.Empty;
            switch (systemFolderName)
            {
                // The system temp directory; the returned path has a trailing backslash.
                case "临时":
                    // Unlike the other cases, this path comes from the temp environment settings
                    // and not from Environment.SpecialFolder.
                    path = System.IO.Path.GetTempPath();
                    break;
                case "桌面":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    break;
                case "应用程序数据":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    break;
                case "常见应用程序数据":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    break;
                case "本地应用程序数据":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    break;
                case "cookies":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Cookies);
                    break;
                case "收藏夹":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
                    break;
                case "历史":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.History);
                    break;
                case "internet缓存":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
                    break;
                case "程序":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
                    break;
                case "音乐":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    break;
                case "图片":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    break;
                case "最近":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Recent);
                    break;
                case "发送到":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.SendTo);
                    break;
                case "开始菜单":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                    break;
                case "启动":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                    break;
                case "系统":
                    // SpecialFolder.System resolves to the Windows system directory, usually the
                    // System32 folder under the Windows directory.
                    path = Environment.GetFolderPath(Environment.SpecialFolder.System);
                    break;
                case "模板":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Templates);
                    break;
                case "个人":
                    // SpecialFolder.Personal has the same enum value as MyDocuments, so this gives
                    // the user's Documents folder.
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    break;
                case "程序文件":
                    // In a 32-bit process on 64-bit Windows, ProgramFiles resolves to the x86
                    // Program Files folder.
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    break;
                case "常见程序文件":
                    path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                    break;
                // Built from the user profile path with a trailing backslash, for example
                // C:\Users\name\Downloads\. The other cases return paths with no trailing
                // separator.
                case "下载":
                    // The path is built from the profile path and not looked up, so it is returned
                    // whether or not that folder exists. This case is never empty, because the
                    // suffix is always appended.
                    path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\Downloads\";
                    break;
            }
            // Environment.GetFolderPath returns an empty string for folders that do not exist on
            // this system.
            return path;
        }

        public IBotResponseModel GetBotResponseModel(string command, string version, string request_serial_no)
        {
            IBotResponseModel response = new IBotResponseModel();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // The case labels are matched exactly and are case-sensitive, so "Cookies" does not
            // match "cookies".
            dic.Add("resultFolderPath", GetFolderPath());

            response.command = command;
            response.version = version;
            response.type = 1;
            response.request_serial_no = request_serial_no;
            // A new GUID is generated on every call, while the other identifiers are echoed from
            // the caller's arguments.
            response.result_serial_no = Guid.NewGuid().ToString();
            response.parameter_object = dic;

            response.result_status = 0;
            response.result_status_reason = "success";
            return response;
        }
    }
}
