using System;
using System.Collections.Generic;
using ValraNia.Models;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Windows.Automation;
using System.Threading;

namespace ValraNia.Runner.WinFormInstruction
{
    public class RunOrOpen0227 : BaseInstruction
    {
        public RunOrOpen0227(IBotRequestModel request)
        {
            this.request = request;
            this.parameters = this.request.parameter_object;
        }
        public IBotResponseModel Execute()
        {
            IBotResponseModel response = new IBotResponseModel();
            response.command = request.command;
            response.version = request.version;
            response.type = 1;
            response.request_serial_no = request.request_serial_no;
            response.result_serial_no = Guid.NewGuid().ToString();
            string pathOrCommand = parameters["pathOrCommand"].Value<string>();
            string processName = System.IO.Path.GetFileNameWithoutExtension(pathOrCommand);
            int afterRun = parameters["afterRun"].Value<int>();
            int windowFormat = parameters["windowFormat"].Value<int>();
            int isAdmin = parameters["isAdmin"].Value<int>();

            
            Dictionary<string, Object> parameter_object = new Dictionary<string, object>();
            Dictionary<string, Object> processInfo = new Dictionary<string, object>();//进程处理

            Process process = new Process();
            process.StartInfo.CreateNoWindow = false;
            // With UseShellExecute false, the path must name an executable. WindowStyle may have
            // no effect here, and documents or URLs cannot be opened this way.
            process.StartInfo.FileName = pathOrCommand;
            process.StartInfo.UseShellExecute = false;
            // The program's streams are not redirected: nothing here reads or writes them, and a
            // full pipe would block a program that writes much output.
            process.StartInfo.RedirectStandardError = false;
            process.StartInfo.RedirectStandardInput = false;
            process.StartInfo.RedirectStandardOutput = false;
            //windowFormat 窗口格式： 0：正常  1:最小化 2：最大化
            if (windowFormat == 0)
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            else if (windowFormat == 1)
                process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            else if (windowFormat == 2)
                process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;

            process.Start();
            // The fixed 2.5-second pause gives the started program time to appear in the process
            // list before it is searched for.
            Thread.Sleep(2500);
            //api  0：运行后返回（进程返回：pid、句柄、退出代码）
            if (afterRun == 0)
            {
                Process[] ps_all = Process.GetProcesses();
                foreach (Process p in ps_all)
                {
                    // Processes are matched by the program's file name in any letter case, with or
                    // without .exe, not through the Process just started, so another running
                    // instance with the same exe name may be picked.
                    if (IsNamed(p, processName))
                    {
                        processInfo.Add("pid", p.Id);
                        processInfo.Add("mainWindowHandle", p.MainWindowHandle);
                        processInfo.Add("exitCode", 0);
                        break;
                    }
                }
            }
            //api  1：返回进程信息
            else if (afterRun == 1)
            {
                Process matchedProcess = null;
                // Mode 1 waits for a matching process: with flag 0 it retries every 2.5 seconds
                // while the started program runs, and with flag 1 it tries about once a second up
                // to waitingTimeout+1 times.
                int waitingTimeoutFlag = parameters["waitingTimeoutFlag"].Value<int>();
                if (waitingTimeoutFlag == 0)
                {
                    while (matchedProcess == null && !process.HasExited)
                    {
                        Process[] ps_all = Process.GetProcesses();
                        foreach (Process p in ps_all)
                        {
                            if (IsNamed(p, processName))
                            {
                                matchedProcess = p;
                                break;
                            }
                        }
                        if (matchedProcess == null)
                        {
                            Thread.Sleep(2500);
                        }
                    }
                    // The started program has ended with no matching process left to report.
                    if (matchedProcess == null)
                    {
                        response.result_status = 1;
                        response.result_status_reason = "进程已退出";
                        return response;
                    }
                }
                else if (waitingTimeoutFlag == 1)
                {
                    int timeout = parameters["waitingTimeout"].Value<int>();
                    int num = 0;
                    while (num <= timeout && matchedProcess == null)
                    {
                        Process[] ps_all = Process.GetProcesses();
                        foreach (Process p in ps_all)
                        {
                            if (IsNamed(p, processName))
                            {
                                matchedProcess = p;
                                break;
                            }
                        }
                        num++;
                        if (matchedProcess == null)
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    // A timeout returns status 1 with no parameter_object set.
                    if (matchedProcess == null)
                    {
                        response.result_status = 1;
                        response.result_status_reason = "超时";
                        return response;
                    }
                }
                processInfo.Add("pid", matchedProcess.Id);
                processInfo.Add("mainWindowHandle", matchedProcess.MainWindowHandle);
                processInfo.Add("exitCode", 0);
                //2：进程启动后,直接等待程序退出
            }
            else if (afterRun == 2)
            {
                // Mode 2 blocks until no process with the matching name remains, checking once a
                // second. If nothing matches at the start, it returns at once with an empty
                // processInfo.
                int num = 0;
                Process matchedProcess = null;
                Process[] ps_all = Process.GetProcesses();
                foreach (Process p in ps_all)
                {
                    if (IsNamed(p, processName))
                    {
                        matchedProcess = p;
                        break;
                    }
                }
                if(matchedProcess!=null)
                {
                    processInfo.Add("pid", matchedProcess.Id);
                    processInfo.Add("mainWindowHandle", matchedProcess.MainWindowHandle);
                    processInfo.Add("exitCode", 0);
                }
                while (matchedProcess != null)
                {
                    matchedProcess = null;
                    Process[] ps = Process.GetProcesses();
                    foreach (Process p in ps)
                    {
                        if (IsNamed(p, processName))
                        {
                            matchedProcess = p;
                            break;
                        }
                    }
                    if (matchedProcess != null)
                    {
                        Thread.Sleep(1000);
                        num++;
                    }
                }
            }
            // Any afterRun value other than 0 to 2 leaves processInfo empty, and success is still
            // reported; exitCode is always 0.
            parameter_object.Add("processInfo", processInfo);
            response.parameter_object = parameter_object;
            response.result_status = 0;
            response.result_status_reason = "success";
            return response;
        }

        // A process that GetProcesses listed may have ended since: its name can no longer be read,
        // and it is passed over.
        private static bool IsNamed(Process p, string processName)
        {
            try
            {
                return p.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
