/*
 * Restores or brings forward a window picked by the request's parameters and reports the outcome
 * in a response that echoes the request's command, version and serial number. Activate finds the
 * window through the inherited lookup. When the lookup yields the desktop element, it shows the
 * desktop through the shell. Otherwise it sets the window's visual state, falling back to invoking
 * the element. Status 0 marks success and 1 marks failure, with a matching reason text.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Reflection;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    public class ActivateWinformOfWin0204 : BaseInstruction
    {
        /// <summary>
        /// Both fields must be set before Activate runs, because the inherited lookup reads
        /// parameters and the response copies its fields from request.
        /// </summary>
        public ActivateWinformOfWin0204(IBotRequestModel request)
        {
            this.request = request;
            this.parameters = request.parameter_object;
        }

        public IBotResponseModel Activate()
        {
            IBotResponseModel response = new IBotResponseModel();
            response.command = this.request.command;
            response.version = this.request.version;
            response.type = 1;
            response.request_serial_no = this.request.request_serial_no;
            // A fresh GUID on each call lets responses be told apart even when the request serial
            // number repeats.
            response.result_serial_no = Guid.NewGuid().ToString();

            AutomationElement? win = GetMainWindowByParameters();
            if(win != null)
            {
                string className = win.Current.ClassName;
                // "#32769" is the class name the lookup also treats as the desktop, which has no
                // window to restore, so the shell's MinimizeAll is used instead.
                if ("#32769".Equals(className))
                {
                    //通过快捷键显示桌面
                    // 创建Shell.Application对象的Type实例  
                    Type shellApplicationType = Type.GetTypeFromProgID("Shell.Application");
                    // 创建Shell.Application的实例  
                    object shellApplicationInstance = Activator.CreateInstance(shellApplicationType);
                    // MinimizeAll keeps the desktop shown when the step runs again, where
                    // ToggleDesktop would hide it and restore the windows.
                    shellApplicationType.InvokeMember("MinimizeAll", BindingFlags.InvokeMethod, null, shellApplicationInstance, null);

                    response.result_status = 0;
                    response.result_status_reason = "success";
                    return response;
                }
                //不是桌面窗口则正常进行激活操作
                try
                {
                    WindowPattern? wp = win.GetCurrentPattern(WindowPattern.Pattern) as WindowPattern;
                    WindowVisualState windowVisualState = wp.Current.WindowVisualState;
                    // Only a minimized window changes state; a normal or maximized window has its
                    // own state set again, so a maximized window stays maximized.
                    if (windowVisualState == WindowVisualState.Minimized)
                    {
                        windowVisualState = WindowVisualState.Normal;
                    }
                    wp.SetWindowVisualState(windowVisualState);
                    
                }
                catch (Exception ex)
                {
                    // Reached when getting or using the window pattern throws. If invoking the
                    // element also fails, the step reports status 1 instead of success.
                    try
                    {
                        InvokePattern? ip = win.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        ip.Invoke();
                    }
                    catch (Exception ex2)
                    {
                        response.result_status = 1;
                        response.result_status_reason = "窗口不支持激活操作";
                        return response;
                    }
                }
                response.result_status = 0;
                response.result_status_reason = "success";
                return response;
            }
            else
            {
                // A null window also covers lookups that threw, since the base lookup logs its
                // exceptions and returns null.
                response.result_status = 1;
                response.result_status_reason = "窗口激活失败";
                return response;
            }
        }   
    }
}
