/*
 * Sends a plain-text, high-priority alert over SMTP with SSL from the given sender to a
 * comma-separated recipient list. The message reports the app, current local time, user id and
 * name, and error text. In test mode, fixed placeholder text replaces the app name and error text.
 * Errors thrown while sending return false.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;

namespace ValraNia.BLL.OperateHelper
{
    public class SendEmailHelper
    {
        /// <summary>
        /// 发送电子邮建
        /// </summary>
        /// <param name="toEmailAddress">接受人邮箱地址(以,分隔，群发)</param>
        /// <returns>true发送成功 false发送失败</returns>
        public static bool SendEmail(string host, int port,string fromEmailAddress, string passWord, string toEmailAddress, bool isTest, string appName, string userId, string userName, string errorText)
        {
            SmtpClient client = new SmtpClient();
            client.Host = host;
            client.Port=port;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.EnableSsl = true;
            client.UseDefaultCredentials = true;
            // Credentials must come after UseDefaultCredentials, whose setter replaces
            // Credentials; swapping the lines changes the login sent.
            client.Credentials = new System.Net.NetworkCredential(fromEmailAddress, passWord);
            MailMessage message = new MailMessage();
            message.SubjectEncoding = Encoding.UTF8;
            message.BodyEncoding = Encoding.UTF8;
            message.Priority = MailPriority.High;
            message.From = new MailAddress(fromEmailAddress, "运行状态监测通知");
            //添加接收人
            // The recipients are split on ',' alone, so spaces around addresses are passed on; empty
            // entries are dropped, but a malformed entry makes MailAddressCollection.Add throw
            // before the try block, so the method throws instead of returning false.
            string[] toEmailAddresses = toEmailAddress.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Array.ForEach(toEmailAddresses, ToMail =>
            {
                message.To.Add(ToMail);
            });
            // In test mode appName and errorText are ignored, but userId and userName are still
            // used.
            if (isTest == true)
            {
                message.Subject = $"闪电RPA任务执行异常预警 - 【测试应用】";
                message.Body = "执行应用：【测试应用】\r\n异常时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n执行账号： " + userId + "(" + userName + ")\r\n异常描述：测试错误描述";
            }
            else
            {
                message.Subject = $"闪电RPA任务执行异常预警 - 【{appName}】";
                message.Body = "执行应用：【" + appName + "】\r\n异常时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n执行账号： " + userId + "(" + userName + ")\r\n异常描述：" + errorText + " ";
            }
            message.IsBodyHtml = false;

            // Only Send is guarded; errors building the message above propagate to the caller.
            try
            {
                client.Send(message);
                return true;
            }
            catch(Exception ex)
            {
                return false;
            }
        }
    }
    
}
