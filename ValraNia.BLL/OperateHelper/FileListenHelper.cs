using ValraNia.Models;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace ValraNia.BLL.OperateHelper
{
    /// <summary>
    /// 文件监听相关操作辅助类
    /// </summary>
    public class FileListenHelper
    {
        private FileSystemWatcher watcher;
        private TaskFileModel fileModel = null;
        private string appId = string.Empty;
        private string appName = string.Empty;
        private string taskName = string.Empty;
        private int taskId;
        private string inputs;
        /// <summary>
        /// Maps each full path to the last write time seen, so that Changed events whose write time
        /// has not moved can be dropped.
        /// </summary>
        private Dictionary<string, System.DateTime> dicFileTimes = new Dictionary<string, System.DateTime>();

        /// <summary>
        /// 监听到有文件变动时的事件
        /// </summary>
        public event FileListenDelegate fileListenEvent;

        /// <summary>
        /// 构造函数，初始化文件监听相关操作类
        /// </summary>
        /// <param name="_fileModel"></param>
        public FileListenHelper(TaskFileModel _fileModel, string _appId, string _appName, string _taskName, int _taskId, string _inputs)
        {
            this.fileModel = _fileModel;
            appId = _appId;
            appName = _appName;
            taskName = _taskName;
            taskId = _taskId;
            inputs = _inputs;
            watcher = new FileSystemWatcher();
        }

        /// <summary>
        /// 文件监听
        /// </summary>
        public void FileListen()
        {
            // If the directory is missing, this returns without starting the watcher, and no
            // events are ever raised.
            if (!Directory.Exists(fileModel.filePath)) //检查监听目录是否存在
            {
                return;
            }
            watcher.Path = fileModel.filePath;
            // FileName covers create, delete and rename, and LastWrite covers Changed.
            // DirectoryName is not included, so folder events are not reported.
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
            watcher.IncludeSubdirectories = fileModel.isContainChildPath == "1" ? true : false; //isContainChildPath ，1：包含子路径
                                                                                                //创建文件监听事件
            watcher.Created += new FileSystemEventHandler(Watcher_Created);
            //文件修改监听事件
            watcher.Changed += new FileSystemEventHandler(Watcher_Changed);
            //文件重命名监听事件
            watcher.Renamed += new RenamedEventHandler(Watcher_Renamed);
            //文件删除监听事件
            watcher.Deleted += new FileSystemEventHandler(Watcher_Deleted);
            //启用事件监测
            watcher.EnableRaisingEvents = true;
        }
        /// <summary>
        /// 取消文件监听
        /// </summary>
        public void CancelListen()
        {
            // Removing new delegate instances works because delegates compare by target and
            // method. The watcher is then disposed: a cancelled helper is not listened with again.
            watcher.Created -= new FileSystemEventHandler(Watcher_Created);
            watcher.Changed -= new FileSystemEventHandler(Watcher_Changed);
            watcher.Renamed -= new RenamedEventHandler(Watcher_Renamed);
            watcher.Deleted -= new FileSystemEventHandler(Watcher_Deleted);
            watcher.Dispose();
        }



        /// <summary>
        /// 文件删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            // type is checked with Contains, so one string can enable several kinds; e.g. "0;2"
            // fires on both create and modify.
            if (fileModel.type.Contains("1")) //1：文件删除
            {
                bool isContains = IsContains(e.Name);
                if (isContains) //名称规则匹配文件格式
                {
                    string taskRunId = taskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // Invoke runs the handlers synchronously on the watcher's callback thread. A
                    // handler must be attached before any event arrives.
                    fileListenEvent.Invoke(new TaskRunInfo()
                    {
                        AppId = appId,
                        AppName = appName,
                        TaskName = taskName,
                        RunId = taskRunId,
                        inputs = inputs
                    });
                }
            }
        }

        /// <summary>
        /// 文件重命名时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Watcher_Renamed(object sender, RenamedEventArgs e)
        {
            if (fileModel.type.Contains("3")) //3：文件被重命名
            {
                bool isContains = this.IsContains(e.Name);
                bool isContainsOldName = this.IsContains(e.OldName);
                // A rename counts when either the old or the new name matches, so renaming a file
                // into or out of the pattern both trigger.
                if (isContains || isContainsOldName) //名称规则匹配文件格式
                {
                    string taskRunId = taskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    fileListenEvent.Invoke(new TaskRunInfo()
                    {
                        AppId = appId,
                        AppName = appName,
                        TaskName = taskName,
                        RunId = taskRunId,
                        inputs = inputs
                    });
                }
            }
        }

        /// <summary>
        /// 文件修改时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            FileInfo info = new FileInfo(e.FullPath);
            // The first Changed event for a path only records its time and still goes on to
            // trigger. Later events with an unchanged LastWriteTime are dropped. This check runs
            // before the type check, so the map is updated even when modify is not watched.
            // Entries are never removed, so the map grows with each distinct path.
            // Changed events come on several pool threads at once, so the map is kept under a lock.
            lock (dicFileTimes)
            {
                if (!dicFileTimes.Keys.Contains(e.FullPath))//检测漏洞：不是用实际修改时间，而是用系统发送事件的时间来作为文件修改时间
                                                            //检测漏洞：通过打开文件,触发watcher_Changed事件
                                                            //不是用实际修改时间，而是用系统发送事件的时间来作为文件修改时间解决方案：设置词典比较文件的最后修改时间
                {
                    dicFileTimes.Add(e.FullPath, info.LastWriteTime);
                }
                else
                {
                    if (dicFileTimes[e.FullPath].Equals(info.LastWriteTime))
                    {
                        return;
                    }
                    dicFileTimes[e.FullPath] = info.LastWriteTime;
                }
            }

            if (fileModel.type.Contains("2")) //2：文件被修改
            {
                bool isContains = IsContains(e.Name);
                if (isContains) //名称规则匹配文件格式
                {
                    string taskRunId = taskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    fileListenEvent.Invoke(new TaskRunInfo()
                    {
                        AppId = appId,
                        AppName = appName,
                        TaskName = taskName,
                        RunId = taskRunId,
                        inputs = inputs
                    });
                }
            }
        }

        /// <summary>
        /// 创建文件时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Watcher_Created(object sender, FileSystemEventArgs e)
        {
            if (fileModel.type.Contains("0")) //0：文件被创建
            {
                bool isContains = IsContains(e.Name);
                if (isContains) //名称规则匹配文件格式
                {
                    string taskRunId = taskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    fileListenEvent.Invoke(new TaskRunInfo()
                    {
                        AppId = appId,
                        AppName = appName,
                        TaskName = taskName,
                        RunId = taskRunId,
                        inputs = inputs
                    });
                }
            }
        }
        /// <summary>
        /// 判断文件名称规则是否满足监听因素
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool IsContains(string name)
        {
            // Rules are ';'-separated substrings matched case-sensitively. For example,
            // ".xlsx;report" matches "a.xlsx" and "report1.txt". The name is relative to the
            // watched folder, so with subfolders it includes the folder part, e.g. "sub\a.xlsx".
            string[] rules = fileModel.rule.Split(';');
            for (int i = 0; i < rules.Length; i++)
            {
                if (name.Contains(rules[i]))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
