/*
 * Holds process-wide static state: the server address, controllers bound to it, the login token,
 * the loaded application list and objects shared with the UI. InitGlobalVariables fetches the
 * applications for a client type and mirrors them into local folders: package JSON, selector file
 * and resource files. It also creates ApplicationBLL and then calls CreateDataBaseFile on a
 * CustomDataBLL. InitOrder then walks each application's installed orders and hands qualifying
 * ones to the custom-order object. Token must therefore be set before either call, and
 * setCustomOrderBLL must run before InitOrder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using ValraNia.BLL.Application;
using ValraNia.BLL.OperateHelper;
using ValraNia.Controller;
using ValraNia.Models;
using ValraNia.TWinControls.WinformOrder;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;
using ValraNia.Utils.Utils;

namespace ValraNia.BLL.Global
{
    /// <summary>
    /// 全局变量类
    /// </summary>
    public class GlobalVariables
    {
        /// <summary>
        /// 应用列表
        /// </summary>
        public static List<ApplicationModel> appModelList = new List<ApplicationModel>();
        /// <summary>
        /// 任务队列
        /// </summary>
        public static ConcurrentQueue<TaskRunInfo> taskConQueue = new ConcurrentQueue<TaskRunInfo>();
        /// <summary>
        /// 提醒弹窗
        /// </summary>
        public static AlertParam alertParam;
        /// <summary>
        /// 是否调试
        /// </summary>
        public static bool DesignMode = false;
        /// <summary>
        /// 主界面登录初始界面是否显示
        /// </summary>
        public static bool IsLoginFormShow = true;
        /// <summary>
        /// 服务器地址
        /// </summary>
        public static string url = System.Configuration.ConfigurationManager.AppSettings["ServiceUrl"].ToString();
        /// <summary>
        /// 应用管理控制器
        /// </summary>
        public static ApplicationController appController = new ApplicationController(url);
        /// <summary>
        /// 资源管理控制器
        /// </summary>
        public static ResourceController resController = new ResourceController(url);
        /// <summary>
        /// 费用管理控制器
        /// </summary>
        public static FeeController feeController = new FeeController(url);
        /// <summary>
        /// 登录token
        /// </summary>
        public static string token = string.Empty;
        /// <summary>
        /// 应用管理业务类
        /// </summary>
        public static ApplicationBLL applicationBLL = null;
        /// <summary>
        /// 服务订单业务类
        /// </summary>
        public static CustomOrderBLL customOrderBll = null;
        /// <summary>
        /// 设置服务订单业务类
        /// </summary>
        /// <param name="_customOrderBll"></param>
        public static void setCustomOrderBLL(CustomOrderBLL _customOrderBll)
        {
            // Must run before InitOrder, because CreateAppModelOfOrder dereferences this field
            // whenever an order has a flow and an order code.
            customOrderBll = _customOrderBll;
        }
        /// <summary>
        /// 快捷键字典
        /// </summary>
        public static Dictionary<uint, TaskRunInfo> dicShortcut = new Dictionary<uint, TaskRunInfo>();
        /// <summary>
        /// 全局弹窗
        /// </summary>
        public static AlertsDialogFrm alertForm = null;
        /// <summary>
        /// 是否运行魔盒
        /// </summary>
        public static bool isMagicboxRun = false;

        /// <summary>
        /// 窗口列表标题列表
        /// </summary>
        public static List<string> formTitleList = new List<string>();
        /// <summary>
        /// 初始化服务器应用数据
        /// </summary>
        /// <param name="userId">userId</param>
        public static void InitGlobalVariables(string clientType, string userId)
        {
            // Clear empties the existing list object, so any code still holding the old reference
            // sees it empty; the field is then pointed at a freshly fetched list.
            if (appModelList.Count > 0)
            {
                appModelList.Clear();
            }
            // Only client types "0" and "1" fetch anything; for "1", ReleaseFeeByError is called
            // with the token before the magic box applications are loaded.
            if (clientType == "0")
            {
                appModelList = appController.GetApplicationAll(0, token);
            }
            else if (clientType == "1")
            {
                feeController.ReleaseFeeByError(token);
                appModelList = appController.GetMagicBoxApp(null, token);
            }
            ConvertAppModelToJsonFile(userId, clientType);
        }
        /// <summary>
        /// 自定义订单初始化
        /// </summary>
        public static void InitOrder()
        {
            if (appModelList != null && appModelList.Count > 0)
            {
                foreach (ApplicationModel applicationModel in appModelList)
                {
                    CreateAppModelOfOrder(applicationModel);
                }
            }
        }
        /// <summary>
        /// 转化成本地json应用文件
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="clientType"></param>
        private static void ConvertAppModelToJsonFile(string userId, string clientType)
        {
            List<ApplicationModel> tmpAppModelList = appModelList;
            PathHelper pathHelper = null;
            // Client type "0" builds the PathHelper with "rpa" and "1" with "magicbox";
            // ApplicationBLL is recreated on each call with that helper.
            if (clientType == "0")
            {
                pathHelper = new PathHelper(userId, "rpa");
            }
            else if (clientType == "1")
            {
                pathHelper = new PathHelper(userId, "magicbox");
            }
            applicationBLL = new ApplicationBLL(pathHelper);
            for (int i = 0; i < tmpAppModelList.Count; i++)
            {
                string appPath = pathHelper.GetAppPath(tmpAppModelList[i].appId);
                string ibotroBotPath = pathHelper.GetIBotRoBotPath(tmpAppModelList[i].appId);
                string jsonFile = pathHelper.GetPackageJsonPath(tmpAppModelList[i].appId);
                string selectorFile = pathHelper.GetSelectorPath(tmpAppModelList[i].appId);
                // There are three cases per application. With no application folder, the folder is
                // created and the package JSON written. With a folder but no JSON, the robot
                // folder is ensured and the JSON written. An existing JSON is overwritten only
                // when its versionNum differs from the server's, so a local copy of the same
                // version is kept as is.
                if (!Directory.Exists(appPath))
                {
                    applicationBLL.CreateApplicationDirectory(tmpAppModelList[i].appId);
                    JsonFileUtil.WriteJsonToFile(jsonFile, tmpAppModelList[i]);
                }
                else
                {
                    if (!File.Exists(jsonFile))
                    {
                        if (!Directory.Exists(ibotroBotPath))
                        {
                            Directory.CreateDirectory(ibotroBotPath);
                        }
                        JsonFileUtil.WriteJsonToFile(jsonFile, tmpAppModelList[i]);
                    }
                    else
                    {
                        ApplicationModel applicationModel = ConvertJsonFileToAppModel(jsonFile);
                        if (applicationModel.versionNum != tmpAppModelList[i].versionNum)
                        {
                            JsonFileUtil.WriteJsonToFile(jsonFile, tmpAppModelList[i]);
                        }
                    }
                }
                // The selector file is rewritten on every run whenever the server model has
                // non-blank selectors, regardless of the version check above.
                if (!string.IsNullOrWhiteSpace(tmpAppModelList[i].selectors))
                {
                    JsonFileUtil.WriteJsonToFile(selectorFile, tmpAppModelList[i].selectors);
                }
                // Resource files are downloaded again for every application on each call.
                DownloadResourceFile(tmpAppModelList[i], pathHelper);
            }
            // Runs once after all applications are written, against the helper's database path.
            CustomDataBLL customDataBLL = new CustomDataBLL(null, pathHelper.GetDataBaseFilePath());
            customDataBLL.CreateDataBaseFile();
        }
        /// <summary>
        /// jsonFile到应用对象
        /// </summary>
        /// <param name="jsonFile"></param>
        /// <returns></returns>
        private static ApplicationModel ConvertJsonFileToAppModel(string jsonFile)
        {
            var appJsonContent = JsonFileUtil.ReadJsonFile(jsonFile);
            return appJsonContent.FromJson<ApplicationModel>();
        }
        /// <summary>
        /// 同步资源文件
        /// </summary>
        /// <param name="appModel"></param>
        private static void DownloadResourceFile(ApplicationModel appModel,PathHelper pathHelper)
        {
            string destPath = pathHelper.GetAppResourcesPath(appModel.appId);
            // A null or empty resource list downloads nothing.
            if (appModel.resources != null && appModel.resources.Count > 0)
            {
                for (int j = 0; j < appModel.resources.Count; j++)
                {
                    if (appModel.resources[j].fileName == null)
                        continue;
                    Stream stream = resController.DownloadResourceFile(appModel.appId, appModel.resources[j].fileName, token);
                    if (stream == null)
                    {
                        // A null stream skips only this resource; the later ones of this app are
                        // still downloaded.
                        continue;
                    }
                    // Path.GetFileName drops any directory part of the server-side name, so
                    // "img/a.png" is written as "a.png" directly in the resources folder.
                    string filePath = Path.Combine(destPath, Path.GetFileName(appModel.resources[j].fileName));
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                    using (stream)
                    using (Stream fs = new FileStream(filePath, FileMode.Create))
                    {
                        // Copies in 1 KB chunks until Read returns 0; both streams are disposed by
                        // the using blocks even if a write fails.
                        byte[] bt = new byte[1024];
                        int bytesRead = stream.Read(bt, 0, bt.Length);
                        while (bytesRead > 0)
                        {
                            fs.Write(bt, 0, bytesRead);
                            bytesRead = stream.Read(bt, 0, bt.Length);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool UploadImage(string appId, string filePath)
        {
            ResponseModel responseModel = appController.UploadImage(appId, filePath, token);
            // Any code other than "200" writes the code and message to the console and returns
            // false; no exception is raised here.
            if (responseModel.code != "200")
            {
                Console.WriteLine("上传图片失败:" + responseModel.code + "," + responseModel.message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 创建订单application对象
        /// </summary>
        /// <param name="applicationModel"></param>
        public static void CreateAppModelOfOrder(ApplicationModel applicationModel)
        {
            // Recurses through nested orders. Each installed order is fetched by its appId and
            // versionNum. When the fetched application has a flow and a non-empty orderCode, the
            // custom-order object is called with the current application's appId and the fetched
            // model, and that order's own installed orders are then processed the same way. Orders
            // without a flow or code are not descended into, and failed queries are logged and
            // skipped.
            if (applicationModel.installedOrderList == null || applicationModel.installedOrderList.Count == 0)
            {
                return;
            }
            foreach (InstalledOrderModel installOrderModel in applicationModel.installedOrderList)
            {
                ResponseModel responseModel = appController.QueryByAppId(installOrderModel.appId,installOrderModel.versionNum,token);
                if (responseModel.code != "200")
                {
                    RPALog.Error("请求参数：" + installOrderModel.ToString()+",返回值："+responseModel.ToString(), null);
                    continue;
                }
                // The response data is turned into a string and deserialized as a full application
                // model.
                ApplicationModel orderApplicationModel = responseModel.data.ToString().FromJson<ApplicationModel>();
                if (orderApplicationModel.flow != null && orderApplicationModel.orderCode != null && !"".Equals(orderApplicationModel.orderCode))
                {
                    customOrderBll.createPythonFileForCustomOrder(applicationModel.appId, orderApplicationModel);
                    CreateAppModelOfOrder(orderApplicationModel);
                }
            }
        }
    }
}
