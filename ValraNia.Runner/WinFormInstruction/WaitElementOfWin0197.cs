/*
 * Implements a blocking "wait for element" instruction. It reads a serialized element selector and
 * wait options from the request's JSON parameters, then polls the desktop until the element
 * appears or disappears, optionally bounded by a timeout. Wait() builds a WinAutoObject and picks
 * a lookup route from it: UI Automation when Acc is null, IAccessible lookups otherwise, and Java
 * elements are rejected. The constructor must run first, since it loads the parameters that Wait
 * reads, and every outcome is reported through waitResult "true" or "false".
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Automation;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 等待元素(0197)
    /// </summary>
    public class WaitElementOfWin0197 : BaseInstruction
    {
        /// <summary>
        /// Stores the request in inherited fields. The cast throws InvalidCastException if
        /// parameter_object is not a JObject.
        /// </summary>
        public WaitElementOfWin0197(Models.IBotRequestModel request)
        {
            this.request = request;
            parameters = (JObject)request.parameter_object;
        }

        public Models.IBotResponseModel Wait()
        {
            Models.IBotResponseModel response = new Models.IBotResponseModel();
            response.command = request.command;
            response.version = request.version;
            response.type = 1;
            response.request_serial_no = request.request_serial_no;
            // The request serial echoes the caller's, so the caller can pair the response with its
            // request, while the result serial is a fresh GUID on each call.
            response.result_serial_no = Guid.NewGuid().ToString();

            WinAutoObject winautotarget = new WinAutoObject(parameters["elementObject"].Value<string>());

            // One lookup happens before any waiting, so an appear-wait on an element that is
            // already present skips its loop entirely.
            AutomationElement target = winautotarget.findUIATarget();

            //进度值1为等待成功，0为等待消失
            int waitState = parameters["waitState"].Value<int>();
            //是否设置了超时，0不设置，1设置超时
            int isSetTimeout = parameters["isSetTimeout"].Value<int>();

            // Acc on the selector object decides the route: null means UI Automation queries,
            // non-null means IAccessible queries.
            if (winautotarget.Acc == null)
            {
                // Java targets end the call at once with status -1 and waitResult "false", before
                // any polling.
                if (winautotarget.Java != null)
                {
                    response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                    {
                        { "waitResult", "false" }
                    };
                    response.result_status = -1;
                    response.result_status_reason = "指令不支持Java";
                    return response;
                }

                // A waitState other than 0 or 1 matches neither branch, and the response comes
                // back without parameter_object or result_status being set.
                if (waitState == 1)//等待成功
                {
                    if (isSetTimeout == 0)
                    {
                        // With no timeout this polls every 500 ms and never returns if the element
                        // never appears.
                        while (target == null)
                        {
                            System.Threading.Thread.Sleep(500);
                            target = winautotarget.findUIATarget();
                        }
                    }
                    else if (isSetTimeout == 1)
                    {
                        // The timeout is in seconds and is compared with wall-clock time truncated
                        // to whole seconds. For timeout 3, the loop checks at roughly 0, 1 and 2
                        // seconds elapsed, then breaks once seconds reaches 3. A timeout of 0 or
                        // less breaks on the first check, so only the initial lookup counts.
                        int timeout = parameters["timeout"].Value<int>();
                        DateTime startTime = DateTime.Now;
                        int seconds = 0;
                        while (target == null)
                        {
                            if (seconds >= timeout)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(1000);
                            target = winautotarget.findUIATarget();
                            // Elapsed time is read from the clock rather than by counting passes,
                            // so slow lookups still count toward the limit.
                            seconds = (int)(DateTime.Now - startTime).TotalSeconds;
                            Console.WriteLine("已等" + seconds + "秒");
                        }
                    }

                    // Both outcomes report status 0 with reason "success", so only waitResult
                    // tells a timeout apart. An isSetTimeout other than 0 or 1 skips waiting, and
                    // the result comes from the initial lookup.
                    if (target == null)
                    {
                        response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "waitResult", "false" }
                        };
                        response.result_status = 0;
                        response.result_status_reason = "success";
                    }
                    else
                    {
                        //已找到，等待完成
                        response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "waitResult", "true" }
                        };
                        response.result_status = 0;
                        response.result_status_reason = "success";
                    }
                }
                else if (waitState == 0)//等待消失
                {
                    if (isSetTimeout == 0)
                    {
                        // The target found earlier is not consulted here. Existence is queried
                        // afresh on each pass, every 500 ms, with no upper bound.
                        while (winautotarget.UIATargetExist())
                        {
                            //未消失，等待消失
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    else if (isSetTimeout == 1)
                    {
                        // Same wall-clock scheme as the appear-wait: one-second sleeps until the
                        // truncated elapsed seconds reach timeout.
                        int timeout = parameters["timeout"].Value<int>();
                        DateTime startTime = DateTime.Now;
                        int seconds = 0;
                        while (winautotarget.UIATargetExist())
                        {
                            if (seconds >= timeout)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(1000);
                            seconds = (int)(DateTime.Now - startTime).TotalSeconds;
                            Console.WriteLine("已等" + seconds + "秒");
                        }
                    }

                    // This is a new query, so the outcome reflects the moment of this check, not
                    // the loop's last pass. An element still present gives waitResult "false" with
                    // reason "超时".
                    if (winautotarget.UIATargetExist())
                    {
                        response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "waitResult", "false" }
                        };
                        response.result_status = 0;
                        response.result_status_reason = "超时";
                    }
                    else
                    {
                        //已消失
                        response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "waitResult", "true" }
                        };
                        response.result_status = 0;
                        response.result_status_reason = "success";
                    }
                }
            }
            else
            {
                // acc is looked up only when the UI Automation lookup already found the target.
                // Otherwise it starts null and the loop below does the lookups.
                Accessibility.IAccessible acc = null;
                if (target != null)
                {
                    acc = winautotarget.findACCTarget();
                }

                if (waitState == 1)//等待成功
                {
                    if (isSetTimeout == 0)
                    {
                        while (acc == null)
                        {
                            System.Threading.Thread.Sleep(500);
                            acc = winautotarget.findACCTarget();
                        }
                    }
                    else if (isSetTimeout == 1)
                    {
                        int timeout = parameters["timeout"].Value<int>();
                        // Here the timeout is enforced by counting 500 ms sleeps, up to timeout *
                        // 2 of them. For timeout 5 that is at most 10 retries: 5 s of sleeping
                        // plus lookup time. The real wait can therefore exceed the timeout, unlike
                        // the clock-based UIA path.
                        int count = 0;
                        while (acc == null)
                        {
                            if (count >= timeout * 2)
                            {
                                break;
                            }

                            System.Threading.Thread.Sleep(500);
                            acc = winautotarget.findACCTarget();
                            count++;
                        }
                    }

                    // In this route a missed element reports reason "超时" rather than "success",
                    // still with status 0.
                    if (acc == null)
                    {
                        response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "waitResult", "false" }
                        };
                        response.result_status = 0;
                        response.result_status_reason = "超时";
                    }
                    else
                    {
                        //已找到，等待完成
                        response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "waitResult", "true" }
                        };
                        response.result_status = 0;
                        response.result_status_reason = "success";
                    }
                }
                else if (waitState == 0)//等待消失
                {
                    if (isSetTimeout == 0)
                    {
                        // Without a timeout this loops every 500 ms for as long as the IAccessible
                        // element exists.
                        while (winautotarget.ACCTargetExist())
                        {
                            //未消失，等待消失
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    else if (isSetTimeout == 1)
                    {
                        int timeout = parameters["timeout"].Value<int>();
                        // Uses the same pass-count scheme as the appear-wait: at most timeout * 2
                        // checks, 500 ms apart.
                        int count = 0;
                        while (winautotarget.ACCTargetExist())
                        {
                            if (count >= timeout * 2)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(500);
                            count++;
                        }
                    }

                    // A fresh existence query decides the result, independent of why the loop
                    // ended.
                    if (winautotarget.ACCTargetExist())
                    {
                        response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "waitResult", "false" }
                        };
                        response.result_status = 0;
                        response.result_status_reason = "超时";
                    }
                    else
                    {
                        //已消失
                        response.parameter_object = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "waitResult", "true" }
                        };
                        response.result_status = 0;
                        response.result_status_reason = "success";
                    }
                }
            }

            // All non-Java paths converge here. The response always carries request's command,
            // version and serial, even when no branch filled in the wait result.
            return response;
        }
    }
}
