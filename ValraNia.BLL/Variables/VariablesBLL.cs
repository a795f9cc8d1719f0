/*
 * Reads and edits the global variables of an application stored in its package JSON file. Every
 * method reloads the model from disk through GetAppModelByAppId, changes the variable list in
 * memory and hands the changed model back through a ref parameter. None of these methods writes
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraNia.BLL.OperateHelper;
using ValraNia.Models;
using ValraNia.Utils.Utils;
using ValraNia.Utils.Extensions;
using ValraNia.BLL.Global;

namespace ValraNia.BLL.Variables
{
    public class VariablesBLL
    {
        private PathHelper pathHelper = null;

        public VariablesBLL(PathHelper _pathHelper)
        {
            this.pathHelper = _pathHelper;
        }

        /// <summary>
        /// 获取所有全局变量列表
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        public List<GlobalVariableModel> GetAllGlobalVariables(string appId)
        {
            ApplicationModel appModel = GetAppModelByAppId(appId);

            // Reads fresh from disk on every call, so earlier in-memory edits are not visible
            // here.
            return appModel.flow.package.variables;
        }

        /// <summary>
        /// 创建全局变量
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="variableJson"></param>
        /// <param name="applicationModel"></param>
        public void CreateGlobalVariable(string appId, string variableJson, ref ApplicationModel applicationModel)
        {
            ApplicationModel appModel = GetAppModelByAppId(appId);
            GlobalVariableModel varModel = variableJson.FromJson<GlobalVariableModel>();
            // Appended at the end without a name check, unlike the rename path of
            // UpdateGlobalVariable.
            appModel.flow.package.variables.Add(varModel);

            applicationModel = appModel;
        }

        /// <summary>
        /// 删除全局变量
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="variableName"></param>
        /// <param name="applicationModel"></param>
        public void DeleteGlobalVariable(string appId, string variableName, ref ApplicationModel applicationModel)
        {
            ApplicationModel appModel = GetAppModelByAppId(appId);
            // Only the first variable with that name is removed; with an empty list
            // applicationModel is not assigned, while no match assigns the unchanged model.
            if (appModel.flow.package.variables.Count > 0)
            {
                for (int i = 0; i < appModel.flow.package.variables.Count; i++)
                {
                    if (appModel.flow.package.variables[i].name == variableName)
                    {
                        appModel.flow.package.variables.RemoveAt(i);
                        break;
                    }
                }

                applicationModel = appModel;
            }
        }

        /// <summary>
        /// 更新全局变量
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="variableJson"></param>
        /// <param name="applicationModel"></param>
        public void UpdateGlobalVariable(string appId, string oldName, string variableJson, ref ApplicationModel applicationModel, ref bool isSucceed)
        {
            ApplicationModel appModel = GetAppModelByAppId(appId);
            GlobalVariableModel newVar = variableJson.FromJson<GlobalVariableModel>();
            // oldName must match an existing variable, because oldIndex is used as a list index
            // below.
            int oldIndex = -1;
            // Maps every other variable's name to its index; when two of those share a name the
            // later index is kept.
            Dictionary<string, int> map = new Dictionary<string, int>();
            for(int i = 0; i< appModel.flow.package.variables.Count; i++)
            {
                if (appModel.flow.package.variables[i].name == oldName)
                {
                    oldIndex = i;
                }
                else
                {
                    map[appModel.flow.package.variables[i].name] = i;
                }
            }

            // Keeping the name always replaces the entry; a rename is refused, leaving the list
            // unchanged, when another variable already has the new name, e.g. renaming a to b
            // while b exists sets isSucceed false.
            if (oldName == newVar.name)
            {
                appModel.flow.package.variables[oldIndex] = newVar;
                isSucceed = true;
            }
            else
            {
                if (map.Keys.Contains(newVar.name))
                {
                    isSucceed = false;
                }
                else
                {
                    appModel.flow.package.variables[oldIndex] = newVar;
                    isSucceed = true;
                }
            }

            // The model is handed back even when isSucceed is false.
            applicationModel = appModel;
        }

        /// <summary>
        /// The path comes from PathHelper and the whole file is deserialized on each call.
        /// </summary>
        private ApplicationModel GetAppModelByAppId(string appId)
        {
            string jsonPath = this.pathHelper.GetPackageJsonPath(appId);
            string jsonContent = JsonFileUtil.ReadJsonFile(jsonPath);
            return jsonContent.FromJson<ApplicationModel>();
        }
    }
}
