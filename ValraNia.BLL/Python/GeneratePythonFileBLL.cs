/*
 * Writes the Python sources for one application into the directory of its package JSON: one .py
 * file per flow, named by flow id, plus a package.py for global variables. GenerateFlowFile
 * collects the main flow followed by the sub-processes and hands each to PythonProcessFile.
 * GeneratePackageFile hands the model's package to PythonPackageFile.
 */
using System.Collections.Generic;
using System.IO;

using ValraNia.Models;
using ValraNia.BLL.Global;
using ValraNia.BLL.OperateHelper;

namespace ValraNia.BLL.Python
{
    public class GeneratePythonFileBLL
    {
        /// <summary>
        /// Supplies the package JSON path; its directory receives every generated file.
        /// </summary>
        private PathHelper pathHelper = null;

        public GeneratePythonFileBLL(string url, LoginResponseModel _accountData, PathHelper _pathHelper)
        {
            this.pathHelper = _pathHelper;
        }

        /// <summary>
        /// 生成流程类py文件
        /// </summary>
        /// <param name="appModel"></param>
        /// <param name="errMessage"></param>
        public void GenerateFlowFile(ApplicationModel appModel, ref string errMessage)
        {
            string appId = appModel.appId;
            // The main flow comes first, so its file is written before any sub-process file.
            List<FlowModel> flowList = this.GetFlowList(appModel);
            for (int i = 0; i < flowList.Count; i++)
            {
                //先创建py文件
                string pyPath = Path.GetDirectoryName(this.pathHelper.GetPackageJsonPath(appModel.appId)) + "\\" + flowList[i].flowId + ".py";

                //生成流程对应的代码
                PythonProcessFile processFile = new PythonProcessFile(appId, flowList[i]);
                // PythonProcessFile builds all content in its constructor; this call writes the
                // file and also records that flow's step line map through WritePdbFile.
                processFile.CreatePythonFile(pyPath);
            }
        }

        /// <summary>
        /// 生成包面py文件
        /// </summary>
        /// <param name="appModel"></param>
        /// <param name="errorMessage"></param>
        public void GeneratePackageFile(ApplicationModel appModel, ref string errorMessage)
        {
            //先创建package.py文件
            string pyPath = Path.GetDirectoryName(this.pathHelper.GetPackageJsonPath(appModel.appId)) + "\\package.py";

            // 创建全局变量包py文件
            PythonPackageFile packageFile = new PythonPackageFile(appModel.flow.package);
            packageFile.CreatePythonFile(pyPath);
        }

        #region 私有方法

        /// <summary>
        /// Returns main followed by every entry of processes, in their list order; main is added
        /// even when it is null, which PythonProcessFile then skips.
        /// </summary>
        private List<FlowModel> GetFlowList(ApplicationModel model)
        {
            List<FlowModel> flowList = new List<FlowModel>();
            flowList.Add(model.flow.main);
            if (model.flow.processes.Count > 0)
            {
                for (int i = 0; i < model.flow.processes.Count; i++)
                {
                    flowList.Add(model.flow.processes[i]);
                }
            }

            return flowList;
        }

        #endregion
    }
}
