/*
 * Polls an IMAP mailbox on a timer and raises emailListenEvent with a task run record when an
 * unread message passes the configured filter. The constructor stores the task details and starts
 * the timer at once, so the first poll comes one interval later. Each tick calls IsSatisfied,
 * which connects over SSL, fetches the unseen INBOX messages and tests them against the
 * TaskEmailModel filter fields. CancelListen stops further ticks.
 */
using ValraNia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Timers;
using S22.Imap;
using System.Runtime.CompilerServices;

namespace ValraNia.BLL.OperateHelper
{
    /// <summary>
    /// 邮件监听相关操作辅助类
    /// </summary>
    public class EmailListenHelper
    {
        public event EmailListenDelegate emailListenEvent;
        private TaskEmailModel emailModel = null;
        Timer emailTimer = new Timer();
        private string appId = string.Empty;
        private string appName = string.Empty;
        private string taskName = string.Empty;
        private int taskId;
        private string inputs;

        /// <summary>
        /// 构造函数，初始化邮件监听相关操作类
        /// </summary>
        /// <param name="_emailModel"></param>
        public EmailListenHelper(TaskEmailModel _emailModel, string _appId, string _appName, string _taskName, int _taskId, string _inputs)
        {
            this.emailModel = _emailModel;
            appId = _appId;
            appName = _appName;
            taskName = _taskName;
            taskId = _taskId;
            inputs = _inputs;
            InitTimer();
        }

        /// <summary>
        /// 初始化计时器,设置监听时间
        /// </summary>
        private void InitTimer()
        {
            int minute = 0;
            // The minute field is text; "5" gives 5 * 60 * 1000 = 300000 ms, and text that does
            // not parse falls back to 30 seconds.
            if (Int32.TryParse(this.emailModel.minute, out minute))
            {
                emailTimer.Interval = minute * 60 * 1000; //监听时间，单位分钟
            }
            else
            {
                emailTimer.Interval = 30000; //监听时间，30秒
            }
            emailTimer.Enabled = true;
            emailTimer.Elapsed += EmailTimer_Elapsed;
            emailTimer.Start();
        }
        /// <summary>
        /// 取消邮件监听
        /// </summary>
        public void CancelListen()
        {
            // Only disables the timer; the Elapsed handler stays attached and the timer is not
            // disposed.
            emailTimer.Enabled = false;
        }

        private void EmailTimer_Elapsed(object sender,ElapsedEventArgs e)
        {
            if(this.IsSatisfied())
            {
                // The run id joins the task id and the local time to the second, so two triggers
                // of one task within the same second share an id.
                string taskRunId = this.taskId + "_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                TaskRunInfo taskInfo = new TaskRunInfo()
                {
                    AppId = appId,
                    AppName = appName,
                    TaskName = taskName,
                    RunId = taskRunId,
                    inputs = inputs
                };
                // BeginInvoke starts the subscribers without waiting, so the tick returns at once.
                emailListenEvent.BeginInvoke(taskInfo,null,null);
            }
        }
        private bool IsSatisfied()
        {
            using (ImapClient client = new ImapClient(emailModel.imap, Convert.ToInt32(emailModel.port), emailModel.emailAccount, emailModel.authorizationCode,
                    AuthMethod.Login, true))//使用SSL加密的方式连接邮件服务器
            {
                //获取未读邮件
                var uids = client.Search(S22.Imap.SearchCondition.Unseen(), "INBOX");
                // Passing true marks the fetched messages as read, so a later poll's Unseen search
                // no longer finds them, matched or not.
                var messages = client.GetMessages(uids, FetchOptions.TextOnly, true);//仅下载文本内容，并标记为已读
                foreach (var msg in messages)
                {
                    // With isScreen "0" the first unread message is enough; a value other than "0"
                    // or "1" never returns true.
                    if (this.emailModel.isScreen == "0")//0：不过筛选
                        return true;
                    if (this.emailModel.isScreen == "1")
                    {
                        string title = msg.Subject;
                        string body = msg.Body;
                        string sendPeople = msg.From.ToString();
                        List<string> recipients = msg.To.Select(p => p.Address).ToList();

                        // screenType "1" needs any one criterion that is set to hold, and "0"
                        // needs all of them; a criterion left empty does not decide. Subject, body
                        // and sender use substring matching, while the recipient must equal a
                        // whole To address.
                        if (this.emailModel.screenType == "1")//1：或
                        {
                            if ((this.emailModel.title != "" && title.Contains(this.emailModel.title)) || (this.emailModel.content != "" && body.Contains(this.emailModel.content)) || (this.emailModel.sendPeople != "" && sendPeople.Contains(this.emailModel.sendPeople)) || (this.emailModel.receiptPeople != "" && recipients.Contains(this.emailModel.receiptPeople)))
                            {
                                return true;
                            }
                        }
                        else if (this.emailModel.screenType == "0")//0：且
                        {
                            // Contains with an empty criterion is true for any text, which lets an
                            // empty title, content or sender pass; the recipient needs its
                            // explicit empty check because List.Contains compares whole strings.
                            if (title.Contains(this.emailModel.title) && body.Contains(this.emailModel.content) && sendPeople.Contains(this.emailModel.sendPeople) && (this.emailModel.receiptPeople == "" || recipients.Contains(this.emailModel.receiptPeople)))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached when there is no unseen message or none passes the filter.
            return false;
        }
    }
}
