/*
 * Writes the Python scripts that runs execute later: one script per flow and one package script
 * for global variables, each placed in the folder holding the app's package JSON file.
 */
using ValraNia.BLL.OperateHelper;
using ValraNia.Models;
using ValraNia.BLL.Python;
using System.IO;
namespace ValraNia.BLL.Python
{
    /// <summary>
    /// 归档生成流程时生成python文件,然后执行的时候直接读取python文件执行
    /// </summary>
    public class GeneratePythonFileLocalBLL
    {
        private PathHelper pathHelper = null; //客户端相关路径
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_pathHelper"></param>
        public GeneratePythonFileLocalBLL(PathHelper _pathHelper)
        {
            this.pathHelper = _pathHelper;

        }
        //生成流程数据
        public void GenerateFlowPython(string appId, FlowModel flowModel)
        {
            // The file is named after the flow id, so regenerating a flow overwrites the same
            // script; flowId abc gives that folder plus \abc.py.
            string pythonFilePath = System.IO.Path.GetDirectoryName(this.pathHelper.GetPackageJsonPath(appId)) + "\\" + flowModel.flowId + ".py";
            PythonProcessFile pythonFile = new PythonProcessFile(appId, flowModel);
            pythonFile.CreatePythonFile(pythonFilePath);
        }
        //生成全局变量数据
        public void GenerateGlobalVariablePython(string appId, PackageModel package)
        {
            // Each app has one fixed package.py beside its flow scripts.
            string pythonFilePath = System.IO.Path.GetDirectoryName(this.pathHelper.GetPackageJsonPath(appId)) + "\\package.py";
            PythonPackageFile pythonFile = new PythonPackageFile(package);
            pythonFile.CreatePythonFile(pythonFilePath);
        }
    }
}
