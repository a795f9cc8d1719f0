/*
 * Keeps each application's local folder tree and its package.json in step with a remote
 * application service, and covers create, save, release, copy, delete, order syncing and resource
 * files. Public methods call ApplicationController or ResourceController with the token from
 * accountData. A reply code of "200" counts as success. Any other reply is copied into the
 * caller's retModel, and most methods then leave local files untouched. On a successful update the
 * server's versionNum is written back into the model before package.json is rewritten. All paths
 * come from pathHelper, and GetAppPathInAppsFolder refuses app folders that resolve outside the
 * apps folder.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValraNia.Models;
using ValraNia.Controller;
using ValraNia.Utils;
using ValraNia.Utils.Extensions;
using System.IO;
using ValraNia.Utils.Utils;
using ValraNia.BLL.Global;
using Newtonsoft.Json.Linq;

namespace ValraNia.BLL.Application
{
    /// <summary>
    /// The constructors fill different sets of fields, and nothing is checked later. A method that
    /// reaches a field its constructor left null (appController, resController, accountData or
    /// pathHelper) throws NullReferenceException, so remote and resource operations need the
    /// three-argument constructor.
    /// </summary>
    public class ApplicationBLL
    {
        /// <summary>
        /// Resolves every per-app folder and file used here: the app root, ibot_robot, extension,
        /// venv, resources, assist, screenshot, package.json and selector paths.
        /// </summary>
        OperateHelper.PathHelper pathHelper = null;
        /// <summary>
        /// Source of the token sent with every remote call (accountData.data.token) and of the
        /// author name stamped on new models.
        /// </summary>
        LoginResponseModel accountData = null;
        /// <summary>
        /// Base address handed to both controllers when they are constructed.
        /// </summary>
        string appUrl = string.Empty;
        ApplicationController appController = null;
        ResourceController resController = null;

        /// <summary>
        /// Sets only pathHelper, so only members that touch local paths and nothing remote can run
        /// on this instance, such as CreateApplicationDirectory and WritePdbFile.
        /// </summary>
        public ApplicationBLL(OperateHelper.PathHelper _pathHelper)
        {
            pathHelper = _pathHelper;
        }

        /// <summary>
        /// Sets only appController. GetApplicationOrderReleaseInfo works on this instance because
        /// it takes the token as an argument instead of reading accountData.
        /// </summary>
        public ApplicationBLL(string _url)
        {
            appUrl = _url;
            appController = new ApplicationController(appUrl);
        }

        /// <summary>
        /// The full constructor; the only one that creates resController and stores accountData,
        /// which the remote and resource methods need.
        /// </summary>
        public ApplicationBLL(OperateHelper.PathHelper _pathHelper, LoginResponseModel _accountData, string _url)
        {
            pathHelper = _pathHelper;
            accountData = _accountData;
            appUrl = _url;            
            appController = new ApplicationController(appUrl);
            resController = new ResourceController(appUrl);
        }

        /// <summary>
        /// Order matters. The name is counted before this app's folder exists, then folders and the
        /// __init__.py template are laid down, and then CreatePackageJson registers the app
        /// remotely. The model is returned only if registration succeeds; on failure the empty
        /// folders stay behind and retModel holds the error.
        /// </summary>
        public void CreateApplication(string appId, ref ApplicationModel model, ref ResponseModel retModel)
        {
            string appName = InitApplicationName((int)AppType.application);

            CreateApplicationDirectory(appId);
            CopyInitPython(appId);
            CreatePackageJson(appId, appName, "" , (int)AppType.application, ref model, ref retModel);
        }

        /// <summary>
        /// Same sequence as CreateApplication, but with the order type. orderCode is stored on the
        /// new model, and CreateApplicationModel then sets the main flow's orderSwitch.
        /// </summary>
        public void CreateOrder(string appId, string orderCode, ref ApplicationModel model, ref ResponseModel retModel)
        {
            string appName = InitApplicationName((int)AppType.order);

            CreateApplicationDirectory(appId);
            CopyInitPython(appId);
            CreatePackageJson(appId, appName, orderCode, (int)AppType.order, ref model, ref retModel);
        }

        /// <summary>
        /// The remote id comes from the local package.json, so a missing or unreadable file gives
        /// false with retModel untouched. The remote delete runs first, and the folder is removed
        /// only after a "200", so a rejected delete keeps all local files. GetAppPathInAppsFolder
        /// runs before anything else and throws for an id that resolves outside the apps folder.
        /// </summary>
        public bool DeleteApplication(string appId, ref ResponseModel retModel)
        {
            string appPath = GetAppPathInAppsFolder(appId);
            string pkgJsonPath = pathHelper.GetPackageJsonPath(appId);
            var appModel = ConvertJsonFileToAppModel(pkgJsonPath);

            if (appModel == null)
            {
                return false;
            }
            else
            {
                ResponseModel responseModel = appController.DeleteApplication(appModel.id, accountData.data.token);
                if (responseModel.code != "200")
                {
                    retModel = responseModel;
                    return false;
                }
                else
                {
                    if (Directory.Exists(appPath))
                    {
                        Directory.Delete(appPath, true);
                    }  
                    return true;
                }                             
            }            
        }

        /// <summary>
        /// Merges the editable fields from newJson into the stored model and pushes the result.
        /// Only on success does it record the server's new versionNum, rewrite package.json and
        /// hand the model back, so on failure neither retAppModel nor the file changes.
        /// </summary>
        public void SaveApplication(string appId, string newJson, ref ApplicationModel retAppModel, ref ResponseModel retModel)
        {
            ApplicationModel model = UpdateApplicationModel(appId, newJson);
            ResponseModel responseModel = appController.UpdateApplication(model.ToJson(), accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                // The reply's data is parsed as a JSON object, and its versionNum field becomes
                // the model's version counter.
                string json = responseModel.data.ToStringEx();
                JObject jObj = JObject.Parse(json);
                int versionNum = jObj.Value<int>("versionNum");             
                model.versionNum = versionNum;
                JsonFileUtil.WriteJsonToFile(pathHelper.GetPackageJsonPath(appId), model);

                retAppModel = model;
            }                         
        }

        /// <summary>
        /// Like SaveApplication, but the caller supplies the whole model. The file is written under
        /// the model's own appId, and the ref model's versionNum changes only on a "200".
        /// </summary>
        public void UpdateRemoteApplication(ref ApplicationModel newAppModel,ref ResponseModel retModel)
        {
            ResponseModel responseModel = appController.UpdateApplication(newAppModel.ToJson(), accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                string json = responseModel.data.ToStringEx();
                JObject jObj = JObject.Parse(json);
                int versionNum = jObj.Value<int>("versionNum");             
                newAppModel.versionNum = versionNum;
                JsonFileUtil.WriteJsonToFile(pathHelper.GetPackageJsonPath(newAppModel.appId), newAppModel);
            }
        }

        /// <summary>
        /// Fetches one page of applications. When appType is order, each returned order is also
        /// mirrored to disk. A missing app folder gets the full directory set. An existing folder
        /// without package.json gets only its ibot_robot folder ensured. Every branch then writes
        /// the server's copy over package.json.
        /// </summary>
        public void GetRemoteApplications(int currentPage, int pageNum, string appName, int appType, int type, ref ApplicationResponseListModel appList, ref ResponseModel retModel)
        {
            ResponseModel responseModel = appController.GetApplicationList(appName, accountData.data.token, currentPage, pageNum, appType, type);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                ApplicationResponseListModel listModel = responseModel.data.ToString().FromJson<ApplicationResponseListModel>();
                if (appType == (int)AppType.order)
                {
                    for (int i = 0; i < listModel.results.Count; i++)
                    {
                        string appDirectory = GetAppPathInAppsFolder(listModel.results[i].appId);
                        string scriptPath = pathHelper.GetIBotRoBotPath(listModel.results[i].appId);
                        string pkgJsonPath = pathHelper.GetPackageJsonPath(listModel.results[i].appId);

                        if (!Directory.Exists(appDirectory))
                        {
                            CreateApplicationDirectory(listModel.results[i].appId);
                            JsonFileUtil.WriteJsonToFile(pkgJsonPath, listModel.results[i]);
                        }
                        else
                        {
                            if (!File.Exists(pkgJsonPath))
                            {
                                if (!Directory.Exists(scriptPath))
                                {
                                    Directory.CreateDirectory(scriptPath);
                                }                                
                                JsonFileUtil.WriteJsonToFile(pkgJsonPath, listModel.results[i]);                        
                            }
                            else
                            {
                                JsonFileUtil.WriteJsonToFile(pkgJsonPath, listModel.results[i]);
                            }
                        }                                            
                    }   
                }
                
                // Flows are cleared only after the files were written, so package.json keeps each
                // flow while the list handed back to the caller carries flow as null.
                for (int i = 0; i < listModel.results.Count; i++)
                {
                    listModel.results[i].flow = null;
                }

                appList = listModel;
            }
        }

        /// <summary>
        /// Marks the local model published, and for orders also sets commit, bumps the version and
        /// sets enterpriseApp, before pushing it. After success a second call fetches the released
        /// copy by its numeric id, and that copy gets its own folder tree and package.json under
        /// the appId the server gave it.
        /// </summary>
        public void ReleaseApplication(string appId,int appType,string commit,int enterpriseApp, ref ApplicationModel applicationModel, ref ApplicationModel releaseAppModel, ref ResponseModel retModel)
        {
            string pkgJsonPath = pathHelper.GetPackageJsonPath(appId);
            var appModel = ConvertJsonFileToAppModel(pkgJsonPath);
            appModel.publishStatus = PublishStatus.published;
            appModel.publishTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            if (appType == (int)AppType.order)
            {
                appModel.commit = commit;
                // Version bump: empty becomes "1.0", and a number gains 0.1, so "1.0" becomes
                // "1.1" and "1.9" becomes "2", not "2.0". Text that does not parse as a double is
                // left as it is.
                if (appModel.version == string.Empty)
                {
                    appModel.version = "1.0";
                }
                else
                {
                    double version;
                    if (double.TryParse(appModel.version, out version))
                    {
                        appModel.version = (version + 0.1).ToString();
                    }
                }              
                appModel.enterpriseApp = enterpriseApp;
            }
         
            // The published status and time were set only in memory; if this call fails,
            // package.json is not rewritten and retModel carries the error.
            ResponseModel responseModel = appController.UpdateApplication(appModel.ToJson(), accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                // versionNum and id are read from the same reply data, which is parsed once for
                // each field.
                int versionNum = GetFieldValue<int>(responseModel.data.ToStringEx(), "versionNum");
                appModel.versionNum = versionNum;
                JsonFileUtil.WriteJsonToFile(pkgJsonPath, appModel);
                applicationModel = appModel;

                int id = GetFieldValue<int>(responseModel.data.ToStringEx(), "id");
                responseModel = appController.QueryApplication(id, accountData.data.token);
                if (responseModel.code != "200")
                {
                    retModel = responseModel;
                }
                else
                {
                    ApplicationModel releaseModel = responseModel.data.ToStringEx().FromJson<ApplicationModel>();

                    // The released copy's folders are built from the queried model, and the
                    // extension folder is then copied from the source app into it, overwriting
                    // files that already exist.
                    CreateApplicationDirectory(releaseModel.appId);
                    CopyInitPython(releaseModel.appId);
                    CreatePackageJson(releaseModel, ref retModel);
                    CopyDirectory(pathHelper.GetIBotExtensionPath(appId), pathHelper.GetIBotExtensionPath(releaseModel.appId));
                    releaseAppModel = releaseModel;
                }             
            }
        }

        /// <summary>
        /// The server makes the duplicate and returns its model. Local folders, the template and
        /// package.json are then created for it without another remote call. Extension files are
        /// copied only when the new model lists installed orders, and the destination is built from
        /// the newAppId argument.
        /// </summary>
        public void CopyApplication(string oldAppId,string newAppId, ref ApplicationModel newAppModel, ref ResponseModel retModel)
        {
            ResponseModel responseModel = appController.CopyApplication(oldAppId, newAppId, accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                newAppModel = responseModel.data.ToStringEx().FromJson<ApplicationModel>();

                CreateApplicationDirectory(newAppModel.appId);
                CopyInitPython(newAppModel.appId);
                CreatePackageJson(newAppModel, ref retModel);

                if (newAppModel.installedOrderList.Count > 0)
                {
                    CopyDirectory(pathHelper.GetIBotExtensionPath(oldAppId), pathHelper.GetIBotExtensionPath(newAppId));
                }      
            }
        }

        public int ImportResourceFile(string appId, string fileName, ref ResponseModel retModel)
        {
            // The cap is 20 × 1024 × 1024 = 20,971,520 bytes and covers the files already in
            // resources plus the new one. For example, 15 MB present plus a 6 MB import gives 21
            // MB, so the method returns -2 and nothing is uploaded.
            long fileSize = 20 * 1024 * 1024;     

            if(CaculateResourceSize(appId, fileName) > fileSize)
            {
                return -2;
            }

            // A remote failure also returns 0, so callers must look at retModel and not only the
            // return value to tell it from success.
            ResponseModel responseModel = resController.UploadResourceFile(appId, fileName, accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
                return 0;
            }
            else
            {
                // The local copy is made only after the upload succeeded. The fileName the server
                // returns then replaces the local path, so the resources entry records the
                // server's name and size, not the caller's path.
                CopyResourceFile(appId, fileName);

                double fSize = GetFieldValue<double>(responseModel.data.ToString(), "fileSize");
                fileName = GetFieldValue<string>(responseModel.data.ToString(), "fileName");
                UpdateAppResource(appId, fileName, fSize, "", (int)ActionResourceType.add, ref retModel);

                return 0;
            }
        }

        /// <summary>
        /// The entry is looked up by the file-name part of each stored fileName. name must match an
        /// entry, or rModel is null and the next use throws NullReferenceException. The remote
        /// delete runs first; the local file and the model entry are removed only after a "200".
        /// </summary>
        public void DeleteResourceFile(string appId, string name, ref ResponseModel retModel)
        {
            string pkgJsonPath = pathHelper.GetPackageJsonPath(appId);
            ApplicationModel model = ConvertJsonFileToAppModel(pkgJsonPath);
            ResourceModel rModel = model.resources.FirstOrDefault<ResourceModel>(p => Path.GetFileName(p.fileName) == name);

            //先删除远程的文件
            ResponseModel responseModel = resController.DeleteResourceFile(appId, rModel.fileName, accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                DeleteResourceFile(appId, name);
                UpdateAppResource(appId, rModel.fileName, 0, "", (int)ActionResourceType.delete, ref retModel);
            }
        }

        /// <summary>
        /// content is a JSON object with newFileName and oldFileName. The old name is matched
        /// against the file-name part of each resource, and the remote rename must succeed before
        /// the local file and package.json are changed.
        /// </summary>
        public void RenameResourceFile(string appId, string content, ref ResponseModel retModel)
        {
            string fileName = GetFieldValue<string>(content, "newFileName");
            string oldName = GetFieldValue<string>(content, "oldFileName");

            string pkgJsonPath = pathHelper.GetPackageJsonPath(appId);
            ApplicationModel model = ConvertJsonFileToAppModel(pkgJsonPath);

            ResourceModel rModel = model.resources.FirstOrDefault<ResourceModel>(p => Path.GetFileName(p.fileName) == oldName);
            // Keeps the stored path up to its last "/" and appends the new name. For example,
            // "res/a.png" with newFileName "b.png" gives "res/b.png". With no "/", LastIndexOf
            // returns -1, the prefix is empty and newName is just "b.png".
            string newName = rModel.fileName.Substring(0, rModel.fileName.LastIndexOf("/") + 1) + fileName;
            string oldFilePath = rModel.fileName;

            //先修改远程的文件名
            ResponseModel responseModel = resController.RenameResourceFile(appId, newName, oldFilePath, accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                // The local rename uses bare names inside resources. The server-side path pair
                // (oldFilePath to newName) is what updates the stored entry.
                RenameResourceFile(appId, fileName, oldName);
                UpdateAppResource(appId, oldFilePath, 0, newName, (int)ActionResourceType.rename, ref retModel);
            }
        }

        //修改本地模型文件中的resources属性值
        private void UpdateAppResource(string appId, string fileName, double fileSize, string name, int type,ref ResponseModel retModel)
        {
            // Re-reads package.json so each change starts from the saved state. add drops any
            // entry with the same fileName before adding, which keeps entries unique. delete and
            // rename need an existing match, because FindIndex returns -1 for a miss and RemoveAt
            // or the indexer then throws ArgumentOutOfRangeException.
            string  pkgJsonPath = pathHelper.GetPackageJsonPath(appId);
            ApplicationModel model = ConvertJsonFileToAppModel(pkgJsonPath);

            if (type == (int)ActionResourceType.add)
            {
                model.resources.RemoveAll(p => p.fileName == fileName);
                model.resources.Add(new ResourceModel
                {
                    fileName = fileName,
                    fileSize = fileSize
                });
            }
            else if(type == (int)ActionResourceType.delete)
            {
                int index = model.resources.FindIndex(p => p.fileName.Equals(fileName));
                model.resources.RemoveAt(index);
            }
            else if(type == (int)ActionResourceType.rename)
            {
                int index = model.resources.FindIndex(p => p.fileName.Equals(fileName));
                model.resources[index].fileName = name;
            }

            // The local resource file has already been changed by the caller; package.json is
            // rewritten with the new versionNum only when this update returns "200".
            ResponseModel responseModel = appController.UpdateApplication(model.ToJson(), accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                var content = responseModel.data.ToStringEx();
                JObject jObj = JObject.Parse(content);
                int versionNum = jObj.Value<int>("versionNum");
                model.versionNum = versionNum;
                JsonFileUtil.WriteJsonToFile(pkgJsonPath, model);
            }
        }

        //拷贝文件到 \AppName\resources 目录下
        private void CopyResourceFile(string appId,string fileName)
        {
            // A file of the same name is replaced, as the upload replaced it remotely.
            string destFile = Path.Combine(pathHelper.GetAppResourcesPath(appId), Path.GetFileName(fileName));
            // Only the file-name part of the source path is kept, so a file picked from any folder
            // lands directly inside this app's resources folder.
            File.Copy(fileName, destFile, true);
        }

        //删除 \AppName\resources 下面的指定资源文件
        private void DeleteResourceFile(string appId,string name)
        {
            // A file that is already gone is skipped without error, so a delete can be repeated
            // safely.
            string resPath = pathHelper.GetAppResourcesPath(appId);
            string fileName = Path.Combine(resPath, name);
            if(File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        //重命名 \AppName\resources 下面的指定资源文件
        private void RenameResourceFile(string appId, string name,string oldName)
        {
            // FileInfo.MoveTo throws if oldName is missing from resources or if a file named name
            // already exists there.
            string resPath = pathHelper.GetAppResourcesPath(appId);
            string oldFile = Path.Combine(resPath, oldName);
            string newFile = Path.Combine(resPath, name);                      
            FileInfo fileInfo = new FileInfo(oldFile);
            fileInfo.MoveTo(newFile);
        }

        //计算当前导入文件的大小
        private long CaculateResourceSize(string appId, string fileName)
        {
            // Sums only files that sit directly in resources, because GetFiles is not recursive. A
            // missing resources folder returns 0 at once.
            long totalLength = 0;
            string resPath = pathHelper.GetAppResourcesPath(appId);

            if (!Directory.Exists(resPath))
            {
                return totalLength;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(resPath);
            FileInfo[] fileInfos = directoryInfo.GetFiles();
            foreach (var file in fileInfos)
            {
                totalLength = totalLength + file.Length;
            }

            // FileInfo.Length throws FileNotFoundException when the import path does not exist, so
            // a bad path fails here before any upload.
            FileInfo importFile = new FileInfo(fileName);
            totalLength = totalLength + importFile.Length;

            return totalLength;
        }

        /// <summary>
        /// Copies recursively, building each subfolder under the same name in the target and
        /// overwriting files that already exist. The source must exist, or GetFileSystemEntries
        /// throws DirectoryNotFoundException.
        /// </summary>
        private void CopyDirectory(string srcPath,string targetPath)
        {
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            //获取所有文件和子目录
            string[] files = Directory.GetFileSystemEntries(srcPath);
            foreach (string file in files)
            {
                if (Directory.Exists(file)) //是子目录，进行递归调用
                {
                    CopyDirectory(file, Path.Combine(targetPath, Path.GetFileName(file)));
                }
                else //是文件，直接进行拷贝
                {
                    File.Copy(file, Path.Combine(targetPath, Path.GetFileName(file)), true);
                }
            }
        }

        /// <summary>
        /// Resolves the app folder to a full path and requires it to lie under the apps folder; an
        /// empty apps path stands for the current directory. The appended separator stops sibling
        /// folders from passing: apps "D:\data\apps" becomes "D:\data\apps\", which
        /// "D:\data\apps2\x" does not start with. The comparison ignores case, as Windows paths do.
        /// </summary>
        private string GetAppPathInAppsFolder(string appId)
        {
            string appsPath = pathHelper.GetAppsPath();
            string appsFullPath = Path.GetFullPath(string.IsNullOrEmpty(appsPath) ? "." : appsPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string appFullPath = Path.GetFullPath(pathHelper.GetAppPath(appId));
            if (!appFullPath.StartsWith(appsFullPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Application id does not refer to a folder inside the apps folder.", nameof(appId));
            }
            return appFullPath;
        }

        /// <summary>
        /// Parses the whole JSON text on every call and reads one top-level field converted to T.
        /// </summary>
        private T GetFieldValue<T>(string json,string fieldName)
        {
            JObject jObj = JObject.Parse(json);
            return jObj.Value<T>(fieldName);
        }

        /// <summary>
        /// After the server accepts the edit request, the model is set back to unpublished with an
        /// empty publishTime. It is stored already serialized with ToJson, while most other writes
        /// pass the model object.
        /// </summary>
        public void EditApplication(ref ApplicationModel appModel,ref ResponseModel retModel)
        {
            ResponseModel responseModel = appController.EditApplication(appModel.id,  accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                appModel.publishStatus = PublishStatus.unpublished;
                appModel.publishTime = "";

                string pkgJsonPath = pathHelper.GetPackageJsonPath(appModel.appId);
                JsonFileUtil.WriteJsonToFile(pkgJsonPath, appModel.ToJson());
            }
        }

        /// <summary>
        /// On success the reply data is parsed as the full order list; on failure applicationModels
        /// stays as the caller passed it.
        /// </summary>
        public void GetAllOrders(ref List<ApplicationModel> applicationModels,ref ResponseModel retModel)
        {
            ResponseModel responseModel = appController.GetOrderList(accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                applicationModels = responseModel.data.ToString().FromJson<List<ApplicationModel>>();
            }
        }

        /// <summary>
        /// Refreshes installed orders in place from the server's newest versions and returns the
        /// same list. Entries are matched by orderCode, and only the first match is used. For
        /// example, an installed order "A" with versionNum 3 takes appName, commit, version and the
        /// version numbers from the server's "A" entry. Unmatched entries, a failed call and a null
        /// reply all leave the list unchanged.
        /// </summary>
        public List<InstalledOrderModel> GetLatestVersion(string appId,int versionNum, List<InstalledOrderModel> installedOrderList, ref ResponseModel retModel)
        {
            ResponseModel responseModel = appController.GetNewestInstalled(appId, versionNum.ToString(),accountData.data.token);

            if (responseModel.code != "200")
            {
                retModel = responseModel;
                return installedOrderList;
            }
            else
            {
                var orderList = responseModel.data.ToString().FromJson<List<InstalledOrderModel>>();

                if(orderList == null)
                {
                    return installedOrderList;
                }

                //更新内存中的最新指令
                if (installedOrderList.Count > 0)
                {
                    for(int i = 0; i < installedOrderList.Count; i++)
                    {
                        List<InstalledOrderModel> matchedOrders = orderList.FindAll(p => p.orderCode == installedOrderList[i].orderCode);
                        if (matchedOrders.Count > 0)
                        {
                            installedOrderList[i].appName = matchedOrders[0].appName;
                            installedOrderList[i].commit = matchedOrders[0].commit;
                            installedOrderList[i].latestCustomVersion = matchedOrders[0].latestCustomVersion;
                            installedOrderList[i].latestVersionNum = matchedOrders[0].latestVersionNum;
                            installedOrderList[i].version = matchedOrders[0].version;
                            installedOrderList[i].versionNum = matchedOrders[0].versionNum;
                        }
                    }
                }

                return installedOrderList;
            }
        }

        /// <summary>
        /// Only appName, description, icon, instruction and inputs are taken from newJson; every
        /// other field keeps its stored value. The first four are compared with Equals on the
        /// stored values, so those must not be null. A null stored inputs is always replaced.
        /// </summary>
        private ApplicationModel UpdateApplicationModel(string appId,string newJson)
        {
            string pkgJsonPath = pathHelper.GetPackageJsonPath(appId);
            ApplicationModel oldModel = ConvertJsonFileToAppModel(pkgJsonPath);
            ApplicationModel newModel = newJson.FromJson<ApplicationModel>();

            if (!oldModel.appName.Equals(newModel.appName))
            {
                oldModel.appName = newModel.appName;
            }

            if (!oldModel.description.Equals(newModel.description))
            {
                oldModel.description = newModel.description;
            }

            if (!oldModel.icon.Equals(newModel.icon))
            {
                oldModel.icon = newModel.icon;
            }

            if (!oldModel.instruction.Equals(newModel.instruction))
            {
                oldModel.instruction = newModel.instruction;
            }

            if (oldModel.inputs == null || !oldModel.inputs.Equals(newModel.inputs))
            {
                oldModel.inputs = newModel.inputs;
            }

            // modifyTime uses local time in the same "yyyy-MM-dd HH:mm:ss" form as createTime and
            // publishTime.
            oldModel.modifyTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            return oldModel;
        }

        private ApplicationModel ConvertJsonFileToAppModel(string jsonFile)
        {
            // The result is whatever FromJson gives for the file's text. DeleteApplication checks
            // it for null, while the other callers use it directly.
            string contStr = JsonFileUtil.ReadJsonFile(jsonFile);
            return contStr.FromJson<ApplicationModel>();
        }

        /// <summary>
        /// Builds a default name by counting existing apps whose package.json name starts with the
        /// prefix. With none, the bare prefix is used. With "prefix" and "prefix1" present, count
        /// is 2 and the result is "prefix2". Folders without package.json are skipped. Any type
        /// other than application takes the order prefix.
        /// </summary>
        private string InitApplicationName(int appType)
        {
            string appPath = pathHelper.GetAppsPath();
            string[] dirs = Directory.GetDirectories(appPath);

            if (appType == (int)AppType.application)
            {
                string nameStr = "未命名应用";
                int count = 0;              
                for (int i = 0; i < dirs.Length; i++)
                {
                    string pkgJsonPath = dirs[i] + $@"\ibot_robot\package.json";
                    if (!File.Exists(pkgJsonPath))
                    {
                        continue;
                    }

                    var jsonStr = JsonFileUtil.ReadJsonFile(pkgJsonPath);
                    var appModel = jsonStr.FromJson<ApplicationModel>();
                    if (appModel.appName.StartsWith("未命名应用"))
                    {
                        count++;
                    }
                }

                if (count == 0)
                {
                    return nameStr;
                }
                else
                {
                    return nameStr + count.ToString();
                }
            }
            else
            {
                string nameStr = "未命名指令";
                int count = 0;
                for (int i = 0; i < dirs.Length; i++)
                {
                    string pkgJsonPath = dirs[i] + $@"\ibot_robot\package.json";
                    if (!File.Exists(pkgJsonPath))
                    {
                        continue;
                    }

                    var jsonStr = JsonFileUtil.ReadJsonFile(pkgJsonPath);
                    var appModel = jsonStr.FromJson<ApplicationModel>();
                    if (appModel.appName.StartsWith("未命名指令"))
                    {
                        count++;
                    }
                }

                if (count == 0)
                {
                    return nameStr;
                }
                else
                {
                    return nameStr + count.ToString();
                }
            }
        }

        /// <summary>
        /// Ensures all seven folders exist: root, ibot_robot, extension, venv, resources, assist
        /// and screenshots. It is idempotent, so callers can run it on existing apps. The
        /// apps-folder check runs first, so a bad id throws before any folder is made.
        /// </summary>
        public void CreateApplicationDirectory(string appID)
        {
            string appDirectory = GetAppPathInAppsFolder(appID);
            if (!Directory.Exists(appDirectory))
            {
                Directory.CreateDirectory(appDirectory);
            }

            string scriptPath = pathHelper.GetIBotRoBotPath(appID);
            if (!Directory.Exists(scriptPath))
            {
                Directory.CreateDirectory(scriptPath);
            }

            string extensionPath = pathHelper.GetIBotExtensionPath(appID);
            if (!Directory.Exists(extensionPath))
            {
                Directory.CreateDirectory(extensionPath);
            }

            string venvPath = pathHelper.GetVenvPath(appID);            
            if (!Directory.Exists(venvPath))
            {
                Directory.CreateDirectory(venvPath);
            }

            string resourcesPath = pathHelper.GetAppResourcesPath(appID);
            if (!Directory.Exists(resourcesPath))
            {
                Directory.CreateDirectory(resourcesPath);
            }

            string assistPath = pathHelper.GetAssistPath(appID);
            if (!Directory.Exists(assistPath))
            {
                Directory.CreateDirectory(assistPath);
            }

            string screenShotPath = pathHelper.GetScreenShotPath(appID);
            if (!Directory.Exists(screenShotPath))
            {
                Directory.CreateDirectory(screenShotPath);
            }
        }

        private void CopyInitPython(string appId)
        {
            //Execute application Directory
            string exeDir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            // The template sits in Resources\Templates beside the running executable.
            string originFile = exeDir + "\\Resources\\Templates\\__init__.py";

            string scriptPath = pathHelper.GetIBotRoBotPath(appId);            
            string destFile = Path.Combine(scriptPath, Path.GetFileName(originFile));

            // If the template is missing, the copy is skipped without error, and an existing
            // __init__.py is never overwritten.
            if (File.Exists(originFile))
            {               
                if (!File.Exists(destFile))
                {
                    File.Copy(originFile, destFile);
                }
            }
        }

        /// <summary>
        /// Create Package.json file in specified Application directory
        /// </summary>
        /// <param name="appID">application unique ID</param>
        private void CreatePackageJson(string appID, string appName, string orderCode, int appType, ref ApplicationModel model, ref ResponseModel retModel)
        {
            // Ensures ibot_robot exists, builds a fresh model and registers it remotely;
            // package.json is written only after a "200". The reply data is read as the new
            // numeric id, so "57" sets id 57. A reply that does not parse leaves id at 0, since
            // TryParse yields 0, and so does "-1".
            string scriptPath = pathHelper.GetIBotRoBotPath(appID);
            string pkgJsonPath = pathHelper.GetPackageJsonPath(appID);

            if (!Directory.Exists(scriptPath))
            {
                Directory.CreateDirectory(scriptPath);
            }                    
           
            ApplicationModel appModel = CreateApplicationModel(appID, appName, orderCode, appType);            
            ResponseModel responseModel = appController.CreateApplication(appModel.ToJson(), accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                int id;
                int.TryParse(responseModel.data.ToStringEx(), out id);
                if (id != -1)
                {
                    appModel.id = id;
                }

                model = appModel;
                JsonFileUtil.WriteJsonToFile(pkgJsonPath, appModel.ToJson());
            }                       
        }

        /// <summary>
        /// Writes the supplied model as package.json with no remote call; retModel is not touched.
        /// </summary>
        private void CreatePackageJson(ApplicationModel appModel, ref ResponseModel retModel)
        {
            string scriptPath = pathHelper.GetIBotRoBotPath(appModel.appId);
            string pkgJsonPath = pathHelper.GetPackageJsonPath(appModel.appId);
            if (!Directory.Exists(scriptPath))
            {
                Directory.CreateDirectory(scriptPath);
            }

            JsonFileUtil.WriteJsonToFile(pkgJsonPath, appModel.ToJson());            
        }

        /// <summary>
        /// Builds an empty model: a main flow with flowId "main" and empty step and variable lists,
        /// no sub-processes, and an empty global variable list. Only orders get orderSwitch set to
        /// execute. id and versionNum start at 0 until the server assigns them, and author is read
        /// from accountData, which must be set.
        /// </summary>
        private ApplicationModel CreateApplicationModel(string appId, string appName, string orderCode,int appType)
        {
            // 构建flow对象
            FlowModel mainFl = new FlowModel();
            mainFl.flowId = "main";
            mainFl.flowName = "主流程";
            mainFl.flowType = "0";
            mainFl.flowSteps = new List<FlowStep>();
            mainFl.flowVariables = new List<FlowVariableModel>();
            if (appType == (int)AppType.order)
            {
                mainFl.orderSwitch = ((int)OrderSwitchType.execute).ToString();
            }
            FlowParentModel flowParentModel = new FlowParentModel();
            flowParentModel.main = mainFl;
            flowParentModel.processes = new List<FlowModel>();
            flowParentModel.package = new PackageModel();
            flowParentModel.package.variables = new List<GlobalVariableModel>();

            // 构建ApplicationModel对象
            ApplicationModel applicationModel = new ApplicationModel();

            applicationModel.appType = appType.ToString();
            applicationModel.appId = appId;
            applicationModel.appName = appName;
            applicationModel.orderCode = orderCode;
            applicationModel.version = string.Empty;
            applicationModel.icon = string.Empty;
            applicationModel.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            applicationModel.modifyTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            applicationModel.publishStatus = PublishStatus.unpublished;
            applicationModel.publishTime = "";
            applicationModel.description = "";
            applicationModel.instruction = "";
            applicationModel.flow = flowParentModel;
            applicationModel.id = 0;
            applicationModel.versionNum = 0;
            applicationModel.installedOrderList = new List<InstalledOrderModel>();
            applicationModel.author = accountData.data.name;
            return applicationModel;
        }

        /// <summary>
        /// Ensures the assist folder exists and writes the pdb text to "&lt;flowId&gt;.pdb" there
        /// through PythonUtil.CreatePyFile.
        /// </summary>
        public void WritePdbFile(string appId, string flowId, string pdb)
        {
            string assistPath = pathHelper.GetAssistPath(appId);
            if (!Directory.Exists(assistPath))
            {
                Directory.CreateDirectory(assistPath);
            }

            string pdbfile = assistPath + "\\" + flowId + ".pdb";
            PythonUtil.CreatePyFile(pdbfile, pdb);
        }

        public void GetLastestRunApp(string appName, int dataType, int pageNum, int pageSize, ref ResponseModel retModel)
        {
            // Query fields are named appName, dataType, page and size. The reply goes straight
            // into retModel without a code check, so the caller reads the outcome there.
            JObject json = new JObject();
            json.Add("appName", appName);
            json.Add("dataType", dataType);
            json.Add("page", pageNum);
            json.Add("size", pageSize);
            retModel = appController.GetLastestRunApp(json.ToJson(), accountData.data.token);
        }

        /// <summary>
        /// "delete" works only locally: it removes the folder and the in-memory entry and returns
        /// true without a remote call. Any other type fetches the app and needs exactly one result,
        /// or it returns false. It then writes package.json, the selectors file when not blank, and
        /// the resources, and runs the order conversion.
        /// </summary>
        public bool DownloadAppToLocalByAppId(string appId,string type)
        {
            if (type == "delete")
            {
                string appPath = GetAppPathInAppsFolder(appId);
                if (Directory.Exists(appPath))
                {
                    Directory.Delete(appPath, true);
                }

                ApplicationModel model = GlobalVariables.appModelList.FirstOrDefault<ApplicationModel>(p => p.appId == appId);
                if(model != null)
                {
                    GlobalVariables.appModelList.Remove(model);
                }

                return true;
            }

            List<ApplicationModel> appList = appController.GetMagicBoxApp(appId,accountData.data.token);            
            if(appList == null || appList.Count != 1)
            {
                return false;
            }

            string pkgJsonPath = pathHelper.GetPackageJsonPath(appList[0].appId);
            string selPath = pathHelper.GetSelectorPath(appList[0].appId);

            CreateApplicationDirectory(appList[0].appId);
            JsonFileUtil.WriteJsonToFile(pkgJsonPath, appList[0]);
            if (!string.IsNullOrWhiteSpace(appList[0].selectors))
            {
                JsonFileUtil.WriteJsonToFile(selPath, appList[0].selectors);
            }

            //更新应用中远程资源
            DownloadResourceFile(appList[0]);

            //进行转换
            GlobalVariables.CreateAppModelOfOrder(appList[0]);

            //创建指令模型
            if (type == "create" || type == "update")
            {
                // The in-memory list is replaced only for "create" and "update"; other type values
                // still write files but leave the list alone. The lookup uses the appId argument,
                // and the added model is the fetched one.
                ApplicationModel model = GlobalVariables.appModelList.FirstOrDefault<ApplicationModel>(p => p.appId == appId);
                if (model != null)
                {
                    GlobalVariables.appModelList.Remove(model);
                }

                GlobalVariables.appModelList.Add(appList[0]);
            }

            return true;
        }

        /// <summary>
        /// Checks two levels: a non-"200" reply gives the transport message, and a "200" whose data
        /// has success false gives that data's note. Both return false.
        /// </summary>
        public bool CheckAppRun(string appId, ref string message)
        {
            ResponseModel responseModel = appController.CheckAppRun(appId, accountData.data.token);
            if (responseModel.code != "200")
            {message = responseModel.message;
                return false;
            }

            bool bSuccess = GetFieldValue<bool>(responseModel.data.ToStringEx(), "success");
            if (!bSuccess)
            {
                message = GetFieldValue<string>(responseModel.data.ToStringEx(), "note");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the local selector file into the model's selectors and pushes the model. Only on
        /// success is versionNum updated and package.json rewritten; the ref model holds the
        /// selectors either way.
        /// </summary>
        public void UploadElementXmlToRemote(ref ApplicationModel appModel, ref ResponseModel retModel)
        {
            string pkgJsonPath = pathHelper.GetPackageJsonPath(appModel.appId);
            string selectorPath = pathHelper.GetSelectorPath(appModel.appId);

            string jsonContent = JsonFileUtil.ReadJsonFile(selectorPath);
            appModel.selectors = jsonContent;

            ResponseModel responseModel = appController.UpdateApplication(appModel.ToJson(), accountData.data.token);
            if (responseModel.code != "200")
            {
                retModel = responseModel;
            }
            else
            {
                string json = responseModel.data.ToStringEx();
                JObject jObj = JObject.Parse(json);
                int versionNum = jObj.Value<int>("versionNum");
                appModel.versionNum = versionNum;
                JsonFileUtil.WriteJsonToFile(pkgJsonPath, appModel);
            }
        }

        /// <summary>
        /// Loads the saved model, sets the name and swaps in each flow from listContent by flowId.
        /// "main" replaces the main flow; any other id must match exactly one process, or Single
        /// throws InvalidOperationException. The ref model holds these edits even if the following
        /// remote update fails.
        /// </summary>
        public void UpdateOrderInfo(string appId,string appName,string listContent,ref ApplicationModel appModel, ref ResponseModel retModel)
        {
            string pkgJsonPath = pathHelper.GetPackageJsonPath(appId);

            appModel = ConvertJsonFileToAppModel(pkgJsonPath);
            if (appModel.appName != appName)
            {
                appModel.appName = appName;
            }

            List<FlowModel> flowModels = listContent.FromJson<List<FlowModel>>();
            if(flowModels != null && flowModels.Count > 0)
            {
                for(int i = 0; i < flowModels.Count; i++)
                {
                    if(flowModels[i].flowId == "main")
                    {
                        appModel.flow.main = flowModels[i];
                    }
                    else
                    {
                        // The old process is replaced at the same index, so the order of processes
                        // is kept.
                        FlowModel oldFlowModel = appModel.flow.processes.Single<FlowModel>(p => p.flowId == flowModels[i].flowId);
                        int index = appModel.flow.processes.IndexOf(oldFlowModel);
                        appModel.flow.processes[index] = flowModels[i];
                    }
                }
            }

            UpdateRemoteApplication(ref appModel, ref retModel);
        }

        /// <summary>
        /// For every listed resource, any local file with the same name is deleted and replaced by
        /// the downloaded stream, copied in 1 KB chunks until Read returns 0. Only the file-name
        /// part of each stored fileName is used for the local path, and the resources folder must
        /// already exist.
        /// </summary>
        private void DownloadResourceFile(ApplicationModel appModel)
        {
            string dir = pathHelper.GetAppResourcesPath(appModel.appId);
            if (appModel.resources != null && appModel.resources.Count > 0)
            {
                for(int i = 0; i < appModel.resources.Count; i++)
                {
                    var stream = resController.DownloadResourceFile(appModel.appId, appModel.resources[i].fileName, accountData.data.token);
                    string filePath = Path.Combine(dir, Path.GetFileName(appModel.resources[i].fileName));

                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    using (Stream myFileStream = new FileStream(filePath, FileMode.Create))
                    {
                        byte[] buffer = new byte[1024];
                        int readCount = stream.Read(buffer, 0, buffer.Length);
                        while (readCount > 0)
                        {
                            myFileStream.Write(buffer, 0, readCount);
                            readCount = stream.Read(buffer, 0, buffer.Length);
                        }
                    }
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Wraps the release info in an IBot response that echoes command, version and
        /// request_serial_no and gets a new GUID as result_serial_no. On "200" the data is
        /// serialized into "result". A failed lookup still gives result_status 0 and "success",
        /// with an empty result string.
        /// </summary>
        public IBotResponseModel GetApplicationOrderReleaseInfo(string command,string version, string request_serial_no, string appId,string token)
        {
            string parameter_object = string.Empty;

            var responseModel = appController.GetApplicationOrderReleaseInfo(appId, token);

            if (responseModel.code == "200")
            {
                parameter_object = responseModel.data.ToJson();                
            }
            else
            {
                parameter_object = string.Empty;
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("result", parameter_object);

            IBotResponseModel iBotResponseModel = new IBotResponseModel();
            iBotResponseModel.command = command;
            iBotResponseModel.version = version;
            iBotResponseModel.type = (int)TransmitType.response;
            iBotResponseModel.request_serial_no = request_serial_no;
            iBotResponseModel.result_serial_no = Guid.NewGuid().ToString();
            iBotResponseModel.result_status = 0;
            iBotResponseModel.result_status_reason = "success";
            iBotResponseModel.parameter_object = dict;

            return iBotResponseModel;
        }
    }
}
