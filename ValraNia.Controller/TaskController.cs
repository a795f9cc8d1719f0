/*
 * Posts to the task list and task monitor endpoints and returns the ResponseModel. GetAllTasks has
 * two overloads: one sends an empty JSON object, and the other sends a caller-supplied body.
 */
using ValraNia.Models;

namespace ValraNia.Controller
{
    public class TaskController : BaseController
    {
        private string listAllUrl = string.Empty;
        private string listTaskMonitorUrl = string.Empty ;
        public TaskController(string url)
        {
            listAllUrl = url + "/task/listAll";
            listTaskMonitorUrl = url + "/task/monitor/list";
        }
        /// <summary>
        /// When GetAllTasks is called with a single string, C# picks this overload, so that string
        /// is taken as the token; sending a body needs both arguments.
        /// </summary>
        public ResponseModel GetAllTasks(string token = "")
        {
            return PostRequest(listAllUrl, "{}", token);
        }
        public ResponseModel GetAllTasks(string json, string token = "")
        {
            return PostRequest(listAllUrl, json, token);
        }
        public ResponseModel GetTaskMonitors(string token = "")
        {
            // The request body is an empty JSON object, as in the no-body GetAllTasks.
            return PostRequest(listTaskMonitorUrl, "{}", token);
        }
    }
}
