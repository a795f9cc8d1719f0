/*
 * Moves three named log4net rolling-file appenders into a per-client folder under My Documents and
 * exposes one logger for each: general info, errors with exceptions, and workflow task details.
 * The folder is chosen from ClentType.clientType when the static constructor runs on the first use
 * of RPALog, so any change to clientType must happen before that.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Repository;
using System.IO;

namespace ValraNia.Utils.Log
{
    public class RPALog
    {
        public static readonly ILog logInfo;
        public static readonly ILog logError;
        public static readonly ILog logTaskInfo;

        static RPALog()
        {
            ILoggerRepository repository = LogManager.GetRepository();
            var appenders = repository.GetAppenders();
            if (appenders == null)
            {
                return;
            }
            for (int i = 0; i < appenders.Length; i++)
            {
                // Only appenders with these three names are moved, and every other appender keeps
                // its configured path.
                if (appenders[i].Name.Equals("ErrorLog") || appenders[i].Name.Equals("InfoLog") || appenders[i].Name.Equals("TaskInfoLog"))
                {
                    var fileAppender = appenders[i] as RollingFileAppender;
                    // For a client type other than "rpa" or "magicbox", the File set by
                    // configuration stays in place, though options are still reactivated.
                    if (ClentType.clientType == "rpa")
                    {
                        fileAppender.File = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ValraNia\log\";
                    }
                    else if (ClentType.clientType == "magicbox")
                    {
                        fileAppender.File = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\MagicBox\log\";
                    }
                    // Setting File alone does not change the running appender, so ActivateOptions
                    // reapplies the settings and logging goes to the new folder.
                    fileAppender.ActivateOptions();
                }
            }
            logInfo = LogManager.GetLogger("InfoLog");
            logError = LogManager.GetLogger("ErrorLog");
            logTaskInfo = LogManager.GetLogger("TaskInfoLog");
        }

        /// <summary>
        /// 通用日志
        /// </summary>
        public static void Info(string message)
        {
            if (logInfo.IsInfoEnabled)
            {
                logInfo.Info(message);
            }
        }

        /// <summary>
        /// 异常日志
        /// </summary>
        public static void Error(string message, Exception ex = null)
        {
            if (logError.IsErrorEnabled)
            {
                logError.Error(message, ex);
            }
        }

        /// <summary>
        /// 工作流执行信息（任务名称、类型、变量）
        /// </summary>
        public static void TaskInfo(string message)
        {
            // Task details are written at Debug level, so they appear only when the TaskInfoLog
            // logger's level allows Debug.
            if (logTaskInfo.IsDebugEnabled)
            {
                logTaskInfo.Debug(message);
            }
        }
    }
}
