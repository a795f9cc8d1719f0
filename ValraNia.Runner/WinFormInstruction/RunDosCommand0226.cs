using System;
using System.Collections.Generic;
using ValraNia.Models;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.IO;
using System.Windows.Automation;

namespace ValraNia.Runner.WinFormInstruction
{
    public class RunDosCommand0226 : BaseInstruction
    {
        public RunDosCommand0226(IBotRequestModel request)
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
            string dosCommand = parameters["dosCommand"].Value<string>();
            string workFolder = parameters["workFolder"].Value<string>();

            Process process = new Process();
            // The command is passed to cmd.exe through standard input rather than as an argument,
            // and a trailing exit ends the shell so that ReadToEnd can return.
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            if (!string.IsNullOrEmpty(workFolder))
            {
                // Surrounding spaces and quotes are removed from the folder; if the folder does
                // not exist, the working directory stays at this process's current directory and
                // no error is raised.
                string folder = workFolder.Trim().Trim('"');
                if (Directory.Exists(folder))
                {
                    process.StartInfo.WorkingDirectory = folder;
                }
            }
            process.Start();
            process.StandardInput.WriteLine(dosCommand);
            process.StandardInput.WriteLine("exit");
            // Standard error is read alongside standard output, so neither pipe can fill and block
            // cmd; reading to the end blocks until cmd exits. If a command waits for more input,
            // this call never returns.
            var errorTask = process.StandardError.ReadToEndAsync();
            string outputInfo = process.StandardOutput.ReadToEnd();
            string errInfo = errorTask.Result;
            process.WaitForExit();
            int exitCode = process.ExitCode;
            process.Close();
            Dictionary<string, Object> parameter_object = new Dictionary<string, object> {
                    { "exitCode", exitCode},
                    {"outputInfo",outputInfo },
                    {"errInfo" ,errInfo }
                };
            response.parameter_object = parameter_object;
            response.result_status = 0;
            response.result_status_reason = "success";

            return response;
        }
    }
}
