/*
 * Installs, updates and uninstalls custom orders, which are flows taken from another application,
 * inside an application's local folders and on the server. Install and update read the target
 * app's package.json and get the order's ApplicationModel. An isEnterprise of "0" reads it from a
 * local package.json, while "1" queries the server and saves the result locally with its
 * resources. They then generate the order's Python flow and package files and merge its flows into
 * the app's installedOrderList. Uninstall only drops the entry from that list. Each operation then
 * sends the app model through UpdateApplication, and only a code "200" answer leads to storing the
 * returned versionNum and rewriting package.json. That same answer also leads to returning the
 * model through the ref parameter, adjusting the order folder under the extension directory and
 * regenerating __init__.py. Any other answer is handed back through retModel.
 */
using ValraNia.BLL.OperateHelper;
using ValraNia.BLL.Python;
using ValraNia.Controller;
using ValraNia.Models;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ValraNia.BLL.Application
{
    public class CustomOrderBLL
    {
        /// <summary>
        /// Maps application ids and order codes to their local folders and files.
        /// </summary>
        PathHelper pathHelper = null;
        /// <summary>
        /// Supplies the token that every server call sends.
        /// </summary>
        LoginResponseModel accountData = null;
        ApplicationController appController = null;
        ResourceController resController = null;

        /// <summary>
        /// Both controllers are built on the same base url.
        /// </summary>
        public CustomOrderBLL(PathHelper _pathHelper, LoginResponseModel _accountData, string _url)
        {
            this.pathHelper = _pathHelper;
            this.accountData = _accountData;
            this.appController = new ApplicationController(_url);
            this.resController = new ResourceController(_url);
        }

        /// <summary>
        /// Paths come from two sources: appId picks the extension directory, while
        /// applicationModel.appId picks the robot folder that is copied. The existing folder named
        /// orderCode is deleted first, so files missing from the new robot folder do not remain.
        /// </summary>
        public void createPythonFileForCustomOrder(string appId, ApplicationModel applicationModel)
        {
            GenerateFlowFile(applicationModel);
            GeneratePackageFile(applicationModel);

            string extensionDir = pathHelper.GetIBotExtensionPath(appId);
            DeleteFolder(extensionDir, applicationModel.orderCode);

            string orderExtensionDir = Path.Combine(extensionDir, applicationModel.orderCode);
            if (!Directory.Exists(orderExtensionDir))
            {
                Directory.CreateDirectory(orderExtensionDir);
            }

            string rpaDir = pathHelper.GetIBotRoBotPath(applicationModel.appId);
            CopyFolder(rpaDir, orderExtensionDir);

            // Run last so that __init__.py also imports the folder just created.
            WriteInitPython(extensionDir);
        }

        /// <summary>
        /// 安装流程
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="orderCode"></param>
        /// <param name="applicationModel"></param>
        /// <param name="retModel"></param>

        public void InstallCustomOrder(string appId, string orderCode,
                                        string isEnterprise, int orderVersionNum,
                                        ref ApplicationModel applicationModel,
                                        ref ResponseModel retModel)
        {
            //安装流程的前方部分
            string extensionDir = pathHelper.GetIBotExtensionPath(appId);
            // The target app's package.json is both read here and overwritten after the server
            // accepts the change.
            string applicationModelJsonFile = pathHelper.GetPackageJsonPath(appId);
            ApplicationModel appModel = ConvertJsonFileToAppModel(applicationModelJsonFile);

            #region 获取订单市场中订单内容

            ApplicationModel marketOrderAppModel = null;

            string marketOrderCode = orderCode;

            // "0" reads the order from a package.json already on disk under its order code. "1"
            // fetches the requested version from the server and saves it locally first, returning
            // early with retModel set when the query fails, before anything local is written.
            if (isEnterprise == "0")
            {
                string marketOrderJsonFile = pathHelper.GetPackageJsonPath(marketOrderCode);
                marketOrderAppModel = ConvertJsonFileToAppModel(marketOrderJsonFile);
            }
            else if (isEnterprise == "1")
            {
                //APP内容
                marketOrderAppModel = GetCustomOrderByAppIdAndVersionNum(marketOrderCode, orderVersionNum, ref retModel);
                if (marketOrderAppModel == null)
                {
                    return;
                }
                WriteRemoteCustomOrderToLocal(marketOrderAppModel);
            }
            #endregion

            // These files go into the order's own app directory, whose path is derived from the
            // order's appId, not into the target app.
            GenerateFlowFile(marketOrderAppModel);
            GeneratePackageFile(marketOrderAppModel);

            //更新APP下的package.json文件
            ConvertOrderModelToAppModel(marketOrderAppModel, "install", ref appModel);

            // appModel now holds the new installedOrderList entry; the server answer decides
            // whether any local state changes.
            ResponseModel updateRetModel = appController.UpdateApplication(appModel.ToJson(), accountData.data.token);
            if (updateRetModel.code != "200")
            {
                retModel = updateRetModel;
            }
            else
            {
                // data must hold a JSON object with versionNum. For example, {"versionNum":5} sets
                // appModel.versionNum to 5 before package.json is written, so the local copy
                // carries the server's version.
                string retStr = updateRetModel.data.ToStringEx();
                JObject retObject = JObject.Parse(retStr);
                var versionNum = retObject.Value<int>("versionNum");
                appModel.versionNum = versionNum;
                JsonFileUtil.WriteJsonToFile(applicationModelJsonFile, appModel);
                applicationModel = appModel;


                //安装流程的后半部分
                string orderExtensionDir = Path.Combine(extensionDir, "order_" + orderCode.Split('_')[0]);
                if (!Directory.Exists(orderExtensionDir))
                {
                    Directory.CreateDirectory(orderExtensionDir);
                }

                string marketRpaPath = pathHelper.GetIBotRoBotPath(marketOrderCode);
                // CopyFolder overwrites files of the same name and leaves other existing files in
                // place.
                CopyFolder(marketRpaPath, orderExtensionDir);

                // Rewritten after the copy so the new order folder is imported.
                WriteInitPython(extensionDir);
            }
        }

        /// <summary>
        /// 更新流程
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="orderCode"></param>
        /// <param name="applicationModel"></param>
        /// <param name="retModel"></param>
        public void UpdateCustomOrder(string appId, string orderCode,
                                        string isEnterprise, int orderVersionNum,
                                        ref ApplicationModel applicationModel,
                                        ref ResponseModel retModel)
        {
            //更新流程的前方部分
            string extensionDir = pathHelper.GetIBotExtensionPath(appId);
            // Read first and overwritten only after the server accepts the update.
            string applicationModelJsonFile = pathHelper.GetPackageJsonPath(appId);
            //APP内容
            ApplicationModel appModel = ConvertJsonFileToAppModel(applicationModelJsonFile);

            #region 获取订单市场中订单内容

            ApplicationModel orderAppModel = null;
            // Requires orderCode to contain an underscore; it takes the part after the first one
            // and appends "_release", e.g. "order_abc" gives "abc_release". With no underscore,
            // indexing [1] throws IndexOutOfRangeException.
            string marketOrderCode = orderCode.Split('_')[1] + "_release";

            // Computed for both branches but read only by the "0" branch.
            string marketPackageJsonFile = pathHelper.GetPackageJsonPath(marketOrderCode);
            if (isEnterprise == "0")
            {
                orderAppModel = ConvertJsonFileToAppModel(marketPackageJsonFile);
            }
            else if (isEnterprise == "1")
            {
                orderAppModel = GetCustomOrderByAppIdAndVersionNum(marketOrderCode, orderVersionNum, ref retModel);
                if (orderAppModel == null)
                {
                    return;
                }

                // WriteRemoteCustomOrderToLocal creates the folders and writes package.json only
                // when the app directory is absent. Deleting it first makes the fetched version
                // replace the old copy, including its resources.
                string marketAppPath = pathHelper.GetAppPath(marketOrderCode);
                if (Directory.Exists(marketAppPath))
                {
                    Directory.Delete(marketAppPath, true);
                }

                WriteRemoteCustomOrderToLocal(orderAppModel);
            }
            #endregion

            // Regenerated from the newly obtained model, so the order's .py files match the
            // fetched or local version.
            GenerateFlowFile(orderAppModel);
            GeneratePackageFile(orderAppModel);

            //更新APP下的package.json文件
            ConvertOrderModelToAppModel(orderAppModel, "update", ref appModel);

            ResponseModel ret = appController.UpdateApplication(appModel.ToJson(), accountData.data.token);
            if (ret.code != "200")
            {
                retModel = ret;
            }
            else
            {
                //更新版本
                string retStr = ret.data.ToStringEx();
                JObject retObject = JObject.Parse(retStr);
                var versionNum = retObject.Value<int>("versionNum");

                appModel.versionNum = versionNum;

                JsonFileUtil.WriteJsonToFile(applicationModelJsonFile, appModel);
                applicationModel = appModel;



                //更新流程的后半部分
                DeleteFolder(extensionDir, orderCode);

                string orderExtensionDir = Path.Combine(extensionDir, orderCode);
                if (!Directory.Exists(orderExtensionDir))
                {
                    Directory.CreateDirectory(orderExtensionDir);
                }

                // The source is the robot folder of the market order code computed above, not of
                // the target app.
                string rpaDir = pathHelper.GetIBotRoBotPath(marketOrderCode);
                CopyFolder(rpaDir, orderExtensionDir);

                WriteInitPython(extensionDir);
            }

        }

        /// <summary>
        /// 卸载流程
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="orderCode"></param>
        /// <param name="applicationModel"></param>
        /// <param name="retModel"></param>
        public void UnInstallCustomOrder(string appId, string orderCode,
                                        string isEnterprise,
                                        ref ApplicationModel applicationModel,
                                        ref ResponseModel retModel)
        {

            string extensionDir = pathHelper.GetIBotExtensionPath(appId);
            string applicationModelJsonFile = pathHelper.GetPackageJsonPath(appId);
            //APP内容
            ApplicationModel appModel = ConvertJsonFileToAppModel(applicationModelJsonFile);


            //更新订单中的订单信息
            for (int i = 0; i < appModel.installedOrderList.Count; i++)
            {
                // Drops the installed entry whose orderCode equals the given code before the model
                // is sent to the server.
                if (appModel.installedOrderList[i].orderCode == orderCode)
                {
                    appModel.installedOrderList.RemoveAt(i);
                }
            }


            // The server is updated first; local folders are removed only after a code "200"
            // answer.
            ResponseModel ret = appController.UpdateApplication(appModel.ToJson(), accountData.data.token);
            if (ret.code != "200")
            {
                retModel = ret;
            }
            else
            {
                //更新版本
                string retStr = ret.data.ToStringEx();
                JObject retObject = JObject.Parse(retStr);
                var versionNum = retObject.Value<int>("versionNum");

                appModel.versionNum = versionNum;
                JsonFileUtil.WriteJsonToFile(applicationModelJsonFile, appModel);
                applicationModel = appModel;

                // Removes only a direct subfolder named exactly orderCode.
                DeleteFolder(extensionDir, orderCode);

                //删除源文件夹里的文件
                if (isEnterprise == "1")
                {
                    // Enterprise orders were downloaded into their own app directory, so that copy
                    // is deleted as well; for "0" the local order app remains.
                    string marketAppPath = pathHelper.GetAppPath(orderCode);
                    if (Directory.Exists(marketAppPath))
                    {
                        Directory.Delete(marketAppPath, true);
                    }
                }

                // Regenerated so __init__.py no longer imports the removed folder.
                WriteInitPython(extensionDir);
            }

        }

        /// <summary>
        /// 从订单市场获取自定义订单
        /// </summary>
        /// <param name="page"></param>
        /// <param name="size"></param>
        /// <param name="appName"></param>
        /// <param name="retJson"></param>
        /// <param name="retModel"></param>
        public void GetOrderListInMarket(int page, int size,
                                        string appName, ref string retJson,
                                        ref ResponseModel retModel)
        {
            //从市场获取订单
            ResponseModel getOrderRetModel = appController.GetOrderListInMarket(appName, page, size, accountData.data.token);
            // On failure retModel is replaced and retJson keeps its incoming value; on success
            // retJson receives the raw data text and retModel is untouched.
            if (getOrderRetModel.code != "200")
            {
                retModel = getOrderRetModel;
            }
            else
                retJson = getOrderRetModel.data.ToString();

        }

        #region 私有方法

        /// <summary>
        /// 将订单对象OrderAppModel信息赋值给 ApplicationModel.InstalledOrderModel在从InstalledOrderModel赋值给         ApplicationModel
        /// </summary>
        /// <param name="orderAppModel">订单对象</param>
        /// <param name="appModel"></param>
        private void ConvertOrderModelToAppModel(ApplicationModel orderAppModel, string operate, ref ApplicationModel appModel)
        {

            // Builds one InstalledOrderModel whose orderList holds the main flow first, followed
            // by each sub-process in list order.
            InstalledOrderModel installedOrderModel = new InstalledOrderModel();
            installedOrderModel.appId = orderAppModel.appId;
            installedOrderModel.appName = orderAppModel.appName;
            installedOrderModel.orderCode = orderAppModel.orderCode;
            installedOrderModel.version = orderAppModel.version;
            installedOrderModel.commit = orderAppModel.commit;
            installedOrderModel.versionNum = orderAppModel.versionNum;

            OrderModel orderModel = new OrderModel();
            orderModel.flowId = orderAppModel.flow.main.flowId;
            // A null or empty orderName falls back to the flow's flowName; the same rule applies
            // to each sub-process below.
            orderModel.orderName = string.IsNullOrEmpty(orderAppModel.flow.main.orderName) ? orderAppModel.flow.main.flowName : orderAppModel.flow.main.orderName;
            orderModel.description = orderAppModel.flow.main.description;
            orderModel.icon = orderAppModel.flow.main.icon;
            orderModel.helpUrl = orderAppModel.flow.main.helpUrl;
            orderModel.orderVariables = orderAppModel.flow.main.flowVariables;
            orderModel.orderSwitch = orderAppModel.flow.main.orderSwitch;

            installedOrderModel.orderList.Add(orderModel);

            for (int i = 0; i < orderAppModel.flow.processes.Count; i++)
            {
                OrderModel processOrderModel = new OrderModel();
                processOrderModel.flowId = orderAppModel.flow.processes[i].flowId;
                processOrderModel.orderName = string.IsNullOrEmpty(orderAppModel.flow.processes[i].orderName) ? orderAppModel.flow.processes[i].flowName : orderAppModel.flow.processes[i].orderName;
                processOrderModel.description = orderAppModel.flow.processes[i].description;
                processOrderModel.icon = orderAppModel.flow.processes[i].icon;
                processOrderModel.helpUrl = orderAppModel.flow.processes[i].helpUrl;
                processOrderModel.orderVariables = orderAppModel.flow.processes[i].flowVariables;
                processOrderModel.orderSwitch = orderAppModel.flow.processes[i].orderSwitch;

                installedOrderModel.orderList.Add(processOrderModel);
            }

            // "install" creates the list when it is null and appends without checking for an entry
            // with the same orderCode.
            if (operate == "install")
            {
                if (appModel.installedOrderList == null)
                {
                    appModel.installedOrderList = new List<InstalledOrderModel>();
                }
                appModel.installedOrderList.Add(installedOrderModel);
            }
            else if (operate == "update")
            {
                // "update" reads installedOrderList.Count, so the list must already exist; any
                // other operate value changes nothing in appModel.
                for (int i = 0; i < appModel.installedOrderList.Count; i++)
                {
                    if (appModel.installedOrderList[i].orderCode == installedOrderModel.orderCode)
                    {
                        appModel.installedOrderList[i] = installedOrderModel;
                    }
                }
            }

        }

        /// <summary>
        /// Recursive copy that creates each destination folder as needed and overwrites existing
        /// files. A missing source makes Directory.GetFiles throw DirectoryNotFoundException.
        /// </summary>
        private void CopyFolder(string sourceFolder, string destFolder)
        {
            if (!Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
            }

            string[] files = Directory.GetFiles(sourceFolder);

            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                string dest = Path.Combine(destFolder, name);

                File.Copy(file, dest, true);
            }

            string[] folders = Directory.GetDirectories(sourceFolder);

            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                string dest = Path.Combine(destFolder, name);

                CopyFolder(folder, dest);
            }
        }

        /// <summary>
        /// Checks only the direct subfolders of extensionDir with a case-sensitive, exact name
        /// match; a missing extensionDir leaves nothing to do.
        /// </summary>
        private void DeleteFolder(string extensionDir, string orderCode)
        {
            if (Directory.Exists(extensionDir))
            {
                string[] folders = Directory.GetDirectories(extensionDir);

                foreach (string folder in folders)
                {
                    if (Path.GetFileName(folder).Equals(orderCode))
                    {
                        Directory.Delete(folder, true);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one line per direct subfolder, e.g. folder order_abc gives "from . import
        /// order_abc"; files are ignored. The text goes to __init__.py in extensionDir through
        /// JsonFileUtil.WriteJsonToFile.
        /// </summary>
        private void WriteInitPython(string extensionDir)
        {
            string dest = Path.Combine(extensionDir, "__init__.py");

            StringBuilder dataBuilder = new StringBuilder();
            string[] folders = Directory.GetDirectories(extensionDir);
            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                dataBuilder.AppendLine("from . import " + name);
            }

            JsonFileUtil.WriteJsonToFile(dest, dataBuilder.ToString());
        }

        /// <summary>
        /// Reads the whole file as text and deserializes it with the FromJson extension.
        /// </summary>
        private ApplicationModel ConvertJsonFileToAppModel(string jsonFile)
        {
            string jsonStr = JsonFileUtil.ReadJsonFile(jsonFile);

            return jsonStr.FromJson<ApplicationModel>();
        }

        /// <summary>
        /// 获取流程和子流程
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private List<FlowModel> GetFlowList(ApplicationModel model)
        {
            // A null flow yields an empty list, so GenerateFlowFile writes nothing. When flow is
            // set, the main flow comes first and processes must be non-null.
            List<FlowModel> flowList = new List<FlowModel>();

            if (model.flow != null)
            {
                flowList.Add(model.flow.main);
                if (model.flow.processes.Count > 0)
                {
                    for (int i = 0; i < model.flow.processes.Count; i++)
                    {
                        flowList.Add(model.flow.processes[i]);
                    }
                }
            }

            return flowList;
        }

        /// <summary>
        /// 生成主流程文件和子流程文件
        /// </summary>
        /// <param name="appModel"></param>
        private void GenerateFlowFile(ApplicationModel appModel)
        {
            List<FlowModel> flowModelList = GetFlowList(appModel);

            for (int i = 0; i < flowModelList.Count; i++)
            {
                // The target folder is the one containing the app's package.json, created when
                // missing.
                string appDir = Path.GetDirectoryName(pathHelper.GetPackageJsonPath(appModel.appId));
                if (!Directory.Exists(appDir))
                {
                    Directory.CreateDirectory(appDir);
                }

                // Each flow gets its own file named after its flowId, e.g. flowId f1 gives
                // appDir\f1.py; the separator is a literal backslash.
                string flowPath = appDir + "\\" + flowModelList[i].flowId + ".py";


                PythonProcessFile processFile = new PythonProcessFile(appModel.appId, flowModelList[i]);
                processFile.CreatePythonFile(flowPath);
            }
        }

        /// <summary>
        /// 生成package文件
        /// </summary>
        /// <param name="appModel"></param>
        private void GeneratePackageFile(ApplicationModel appModel)
        {
            // Without a flow no package.py is written.
            if (appModel.flow == null)
            {
                return;
            }

            string appDir = Path.GetDirectoryName(pathHelper.GetPackageJsonPath(appModel.appId));
            // package.py sits in the same folder as package.json and the flow files.
            string packagePath = appDir + "\\" + "package.py";

            PythonPackageFile packageFile = new PythonPackageFile(appModel.flow.package);
            packageFile.CreatePythonFile(packagePath);
        }

        private ApplicationModel GetCustomOrderByAppIdAndVersionNum(string appId, int versionNum, ref ResponseModel failModel)
        {
            ResponseModel retModel = appController.QueryByAppId(appId, versionNum, accountData.data.token);
            if (retModel.code != "200")
            {
                // A failed query returns null and hands the server's response to failModel, which
                // the callers pass back before anything local changes.
                failModel = retModel;
                return null;
            }

            // On code "200" the data text is deserialized into the order's ApplicationModel.
            return retModel.data.ToString().FromJson<ApplicationModel>();
        }

        private void WriteRemoteCustomOrderToLocal(ApplicationModel orderAppModel)
        {
            string appPath = pathHelper.GetAppPath(orderAppModel.appId);
            string rpaPath = pathHelper.GetIBotRoBotPath(orderAppModel.appId);
            string packagePath = pathHelper.GetPackageJsonPath(orderAppModel.appId);
            string selectorPath = pathHelper.GetSelectorPath(orderAppModel.appId);

            // The folder tree and package.json are written only together, so an app directory that
            // already exists keeps its previous package.json.
            if (!Directory.Exists(appPath))
            {
                CreateApplicationDirectory(orderAppModel.appId);
                JsonFileUtil.WriteJsonToFile(packagePath, orderAppModel);
            }

            // Selectors are written only when the text is non-blank.
            if (!string.IsNullOrWhiteSpace(orderAppModel.selectors))
            {
                JsonFileUtil.WriteJsonToFile(selectorPath, orderAppModel.selectors);
            }

            //下载资源文件
            DownloadResourceFile(orderAppModel);

        }

        private void DownloadResourceFile(ApplicationModel appModel)
        {
            // Files land directly in the app's resources folder.
            string resPath = pathHelper.GetAppResourcesPath(appModel.appId);

            if (appModel.resources != null && appModel.resources.Count > 0)
            {
                for (int i = 0; i < appModel.resources.Count; i++)
                {
                    // Resources with a null fileName are skipped without a download request.
                    if (appModel.resources[i].fileName == null)
                        continue;

                    Stream fileStream = resController.DownloadResourceFile(appModel.appId, appModel.resources[i].fileName, accountData.data.token);
                    // A null download skips only this resource; the later ones are still fetched.
                    if (fileStream == null)
                    {
                        continue;
                    }

                    // Path.GetFileName drops any directory part, e.g. "img/a.png" is saved as
                    // a.png directly under resPath.
                    string filePath = Path.Combine(resPath, Path.GetFileName(appModel.resources[i].fileName));
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    // Both streams are disposed when the block ends, also when an exception is
                    // thrown.
                    using (fileStream)
                    using (Stream output = new FileStream(filePath, FileMode.Create))
                    {
                        // Copies in 1024-byte chunks until Read returns 0; a short read writes
                        // only streamLength bytes.
                        byte[] buffer = new byte[1024];
                        int streamLength = fileStream.Read(buffer, 0, buffer.Length);
                        while (streamLength > 0)
                        {
                            output.Write(buffer, 0, streamLength);
                            streamLength = fileStream.Read(buffer, 0, buffer.Length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates seven folders for the app, each only when absent; Directory.CreateDirectory also
        /// creates any missing parent folders.
        /// </summary>
        private void CreateApplicationDirectory(string appID)
        {
            string appPath = pathHelper.GetAppPath(appID);
            if (!Directory.Exists(appPath))
            {
                Directory.CreateDirectory(appPath);
            }

            string rpaPath = pathHelper.GetIBotRoBotPath(appID);
            if (!Directory.Exists(rpaPath))
            {
                Directory.CreateDirectory(rpaPath);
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

            string resourcePath = pathHelper.GetAppResourcesPath(appID);
            if (!Directory.Exists(resourcePath))
            {
                Directory.CreateDirectory(resourcePath);
            }

            string assistPath = pathHelper.GetAssistPath(appID);
            if (!Directory.Exists(assistPath))
            {
                Directory.CreateDirectory(assistPath);
            }

            string imgPath = pathHelper.GetScreenShotPath(appID);
            if (!Directory.Exists(imgPath))
            {
                Directory.CreateDirectory(imgPath);
            }
        }
        #endregion
    }
}
