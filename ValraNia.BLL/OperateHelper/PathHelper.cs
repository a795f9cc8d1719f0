/*
 * Builds Windows-style folder and file paths under the current user's Personal folder by joining
 * strings, keyed by the client type and user id given to the constructor. Apart from GetDebugPath
 * and GetDocumentPath, each getter appends one segment to another getter's result. The chain runs
 * root, users, user id, apps, app id, ibot_robot, .project. Nothing here reads or creates folders
 * on disk.
 */
using System;

namespace ValraNia.BLL.OperateHelper
{
    public class PathHelper
    {
        /// <summary>
        /// Set once by the constructor and read by the path getters; nothing else changes them.
        /// </summary>
        string userId = string.Empty;
        string clientType = string.Empty;
        public PathHelper(string _userId,string _clientType)
        {
            userId = _userId;
            clientType = _clientType;
        }

        public string GetDebugPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
        public string GetDocumentPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
        /// <summary>
        /// Only the exact, case-sensitive values "rpa" and "magicbox" give a root. Any other
        /// clientType returns an empty string, so every path built on it starts with a backslash.
        /// </summary>
        public string GetRootPath()
        {
            var path = string.Empty;
            if (clientType == "rpa")
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ValraNia";
            }
            else if (clientType == "magicbox")
            {
                path= Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\MagicBox";
            }
            return path;
        }
        public string GetCefPath()
        {
            return GetRootPath() + @"\cef";
        }

        public string GetCefRpa()
        {
            return GetCefPath() + @"\rpa";
        }
        public string GetCefMagicbox()
        {
            return GetCefPath() + @"\magicbox";
        }
        public string GetCachePath()
        {
            return GetRootPath() + @"\cache";
        }
          public string GetLogPath()
        {
            return GetRootPath() + $@"\log";
        }
          public string GetUpdatePath()
        {
            return GetRootPath() + @"\update";
        }
        public string GetUsersPath()
        {
            return GetRootPath() + @"\users";
        }
        public string GetUserIdPath()
        {
            return GetUsersPath() + @"\" + userId;
        }

        public string GetUserConfigXmlPath()
        {
            return GetUserIdPath() + @"\config.xml";
        }
        public string GetDataBaseFilePath()
        {
            return GetUserIdPath() + @"\user.db3";
        }
        public string GetVideoLogsPath()
        {
            return GetUserIdPath() + @"\video_logs";
        }
        public string GetTaskLogsPath()
        {
            return GetUserIdPath() + @"\task_logs";
        }

        public string GetAppsPath()
        {
            return GetUserIdPath() + @"\apps";
        }
        public string GetScreenRecordPath()
        {
            // This folder hangs off the shared log folder, not the user's folder, so every user id
            // on one client type writes here.
            return GetLogPath() + @"\ScreenRecord";
        }
    

        #region App文件夹路径

        public string GetAppPath(string appId)
        {
            return GetAppsPath() + @"\" + appId;
        }

        public string GetIBotRoBotPath(string appId)
        {
            return GetAppPath(appId) + @"\ibot_robot";
        }
        public string GetIBotExtensionPath(string appId)
        {
            return GetAppPath(appId) + @"\ibot_extensions";
        }
        public string GetVenvPath(string appId)
        {
            return GetAppPath(appId) + @"\venv";
        }

        public string GetPackageJsonPath(string appId)
        {
            return GetIBotRoBotPath(appId) + @"\package.json";
        }
        public string GetAssistPath(string appId)
        {
            return GetIBotRoBotPath(appId) + @"\.project";
        }
        public string GetSelectorPath(string appId)
        {
            return GetIBotRoBotPath(appId) + @"\selectors.xml";
        }
        /// <summary>
        /// appId and flowId are inserted unchanged. With "a1" and "f1", the result ends in
        /// \apps\a1\ibot_robot\.project\f1.pdb, and the breakpoint path below differs only by .bp.
        /// </summary>
        public string GetPdbPath(string appId, string flowId)
        {
            return GetAssistPath(appId) + @"\" + flowId + ".pdb";
        }
        public string GetBreakPointPath(string appId,string flowId)
        {
            return GetAssistPath(appId) + @"\" + flowId + ".bp";
        }
        /// <summary>
        /// The .py file sits directly in ibot_robot, while its .pdb and .bp companions go under
        /// .project.
        /// </summary>
        public string GetPythonFilePath(string appId, string flowId)
        {
            return GetIBotRoBotPath(appId) + @"\" + flowId + ".py";
        }
        public string GetImagePath(string appId)
        {
            return GetAssistPath(appId) + @"\image";
        }

        /// <summary>
        /// Screenshots share the image folder, so changing GetImagePath moves both.
        /// </summary>
        public string GetScreenShotPath(string appId)
        {
            return GetImagePath(appId);
        }
        public string GetAppResourcesPath(string appId)
        {
            return GetIBotRoBotPath(appId) + @"\resources";
        }
        #endregion
    }
}
