/*
 * Edits the flows kept in an application's local package JSON: one main flow plus a list of
 * sub-processes. Every public method reads the file afresh through GetAppModelByAppId, changes the
 * loaded model in memory and hands it back through a ref parameter. None of them writes the file,
 * so an edit is not seen by the next call unless it has been saved to disk in between. Flows are
 * matched by flowId, and only sub-processes can be created or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ValraNia.BLL.OperateHelper;
using ValraNia.Models;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace ValraNia.BLL.Flow
{
    /// <summary>
    /// 流程控制器
    /// </summary>
    public class FlowBLL
    {
        /// <summary>
        /// 文件处理助手类
        /// </summary>
        private PathHelper pathHelper = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FlowBLL(PathHelper _pathHelper)
        {
            pathHelper = _pathHelper;
        }
        /// <summary>
        ///  获取本地应用模型
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        public List<FlowModel> GetFlows(string appId)
        {
            // The main flow is always first in the returned list, followed by the sub-processes in
            // stored order.
            var appModel = GetAppModelByAppId(appId);
            List<FlowModel> flowModels = new List<FlowModel>();
            flowModels.Add(appModel.flow.main);
            if (appModel.flow.processes.Count>0)
            {
                for (int i = 0; i < appModel.flow.processes.Count; i++)
                {
                    flowModels.Add(appModel.flow.processes[i]);
                }
            }
            return flowModels;
        }

        /// <summary>
        /// 创建流程
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="flowId"></param>
        /// <param name="applicationModel"></param>
        public void CreateSubFlow(string appId, ref string flowId, ref ApplicationModel applicationModel)
        {
            var appModel = GetAppModelByAppId(appId);
            FlowModel newflowModel = new FlowModel();
            List<int> indexs = new List<int>();
            for (int i = 0; i < appModel.flow.processes.Count; i++)
            {
                // Takes the text after the last 's' as the sub-flow number: in "process3" the last
                // 's' is at index 6, so the substring from 7 is "3". An id with no 's' is parsed
                // whole, and text that fails to parse counts as 0.
                int index = appModel.flow.processes[i].flowId.LastIndexOf('s')+1;
                string fId = appModel.flow.processes[i].flowId.Substring(index);
                int id;
                int.TryParse(fId, out id);
                indexs.Add(id);
            }
            int maxIndex = 0;
            // With ids "process1" and "process3" the maximum is 3, so the new flow is "process4",
            // named "子流程4"; with no sub-processes it is "process1".
            if (indexs.Count > 0)
            {
                maxIndex = indexs.Max()+1;
            }
            else
            {
                maxIndex = 1;
            }
            newflowModel.flowId = "process" + maxIndex;
            newflowModel.flowName="子流程"+maxIndex;
            // New sub-flows get type "1" and start with empty step and variable lists.
            newflowModel.flowType = "1";
            newflowModel.flowSteps = new List<FlowStep>();
            newflowModel.flowVariables = new List<FlowVariableModel>();
            appModel.flow.processes.Add(newflowModel);
            flowId = newflowModel.flowId;
            applicationModel = appModel;
        }
        /// <summary>
        /// 重命名流程
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="flowId"></param>
        /// <param name="applicationModel"></param>
        public void ReNameSubFlow(string appId,string flowId,string newName, ref string oldName, ref ApplicationModel applicationModel)
        {
            var appModel = GetAppModelByAppId(appId);
            // The main flow is checked first; if no flow matches, the model comes back unchanged
            // and oldName keeps the caller's value.
            if (appModel.flow.main.flowId.Equals(flowId))
            {
                oldName = appModel.flow.main.flowName;
                appModel.flow.main.flowName = newName;
            }
            else
            {
                for (int i = 0; i < appModel.flow.processes.Count; i++)
                {
                    if (appModel.flow.processes[i].flowId.Equals(flowId))
                    {
                        oldName = appModel.flow.processes[i].flowName;
                        appModel.flow.processes[i].flowName = newName;
                        break;
                    }
                }
            }
            applicationModel = appModel;
        }
        /// <summary>
        /// 删除流程
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="flowId"></param>
        /// <param name="applicationModel"></param>
        public void DeleteSubFlow(string appId, string flowId, ref ApplicationModel applicationModel)
        {
            var appModel = GetAppModelByAppId(appId);
            // Only the sub-process list is searched, so the main flow cannot be removed, and only
            // the first match is deleted.
            for (int i = 0; i < appModel.flow.processes.Count; i++)
            {
                if (appModel.flow.processes[i].flowId.Equals(flowId)){
                    appModel.flow.processes.RemoveAt(i);
                    break;
                }
            }
            applicationModel = appModel;
        }
        /// <summary>
        /// 保存流程
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="content"></param>
        public void SaveSubFlow(string appId, string content, ref ApplicationModel applicationModel)
        {
            var appModel = GetAppModelByAppId(appId);
            // The saved flow replaces the stored one wholesale, so any field absent from content
            // is lost. A null variable list becomes an empty one before storing, and if no flowId
            // matches nothing is replaced.
            FlowModel item = content.FromJson<FlowModel>();
            if (appModel.flow.main.flowId.Equals(item.flowId))
            {
                if (item.flowVariables == null)
                {
                    item.flowVariables = new List<FlowVariableModel>();
                }
                appModel.flow.main = item;
            }
            else
            {
                for (int i = 0; i < appModel.flow.processes.Count; i++)
                {
                    if (item.flowId.Equals(appModel.flow.processes[i].flowId))
                    {
                        if (item.flowVariables == null)
                        {
                            item.flowVariables = new List<FlowVariableModel>();
                        }
                        appModel.flow.processes[i] = item;
                        break;
                    }
                }
            }
            applicationModel = appModel;
        }
        /// <summary>
        ///  获取本地应用模型
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        private ValraNia.Models.ApplicationModel GetAppModelByAppId(string appId)
        {   
            // Each call reads and deserializes the whole package file for the given appId.
            var jsonFile = pathHelper.GetPackageJsonPath(appId);
            var appJsonConent = JsonFileUtil.ReadJsonFile(jsonFile);
            return appJsonConent.FromJson<ApplicationModel>();
        }
        /// <summary>
        /// 更新本地应用json文件
        /// </summary>
        /// <param name="appModel"></param>
        private void UpateLocalApplicationJson(ApplicationModel appModel)
        {
            // Overwrites the package file chosen by the model's own appId with the serialized
            // model.
            var jsonFile = pathHelper.GetPackageJsonPath(appModel.appId);
            JsonFileUtil.WriteJsonToFile(jsonFile, appModel);
        }
    }
}
