// Stand-in for S22.Imap (not served): ImapClient, AuthMethod, SearchCondition and FetchOptions,
// only the members the code calls, handing on to MailKit and returning System.Net.Mail.MailMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using MailKit;
using MailKit.Search;
using MailKit.Security;
using MimeKit;

namespace S22.Imap
{
    /// <summary>
    /// 认证方式（Login：IMAP LOGIN 命令）
    /// </summary>
    public enum AuthMethod { Login }

    /// <summary>
    /// 邮件下载方式（TextOnly：仅文本内容）
    /// </summary>
    public enum FetchOptions { TextOnly }

    /// <summary>
    /// 邮件搜索条件
    /// </summary>
    public class SearchCondition
    {
        internal SearchQuery Query;
        /// <summary>
        /// 未读邮件
        /// </summary>
        public static SearchCondition Unseen() => new SearchCondition { Query = SearchQuery.NotSeen };
    }

    /// <summary>
    /// IMAP 客户端：构造时连接并登录，Dispose 时断开
    /// </summary>
    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        public ImapClient(string hostname, int port, string username, string password, AuthMethod method, bool ssl)
        {
            // The server certificate is accepted as it is (the CI mail server has a self-signed one).
            client.ServerCertificateValidationCallback = (s, c, h, e) => true;
            client.Connect(hostname, port, ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
            // AuthMethod.Login: no SASL mechanism, so MailKit sends the plain LOGIN command.
            client.AuthenticationMechanisms.Clear();
            client.Authenticate(username, password);
        }

        /// <summary>
        /// 在邮箱中搜索，返回邮件 UID
        /// </summary>
        public IEnumerable<uint> Search(SearchCondition criteria, string mailbox = "INBOX")
        {
            return Open(mailbox).Search(criteria.Query).Select(u => u.Id).ToList();
        }

        /// <summary>
        /// 下载邮件；seen 为 true 时标记为已读
        /// </summary>
        public IEnumerable<MailMessage> GetMessages(IEnumerable<uint> uids, FetchOptions options, bool seen = true, string mailbox = "INBOX")
        {
            IMailFolder folder = Open(mailbox);
            List<MailMessage> list = new List<MailMessage>();
            foreach (uint uid in uids)
            {
                MimeMessage m = folder.GetMessage(new UniqueId(uid));
                if (seen)
                    folder.AddFlags(new UniqueId(uid), MessageFlags.Seen, true);
                MailMessage msg = new MailMessage { Subject = m.Subject, Body = m.TextBody ?? m.HtmlBody, IsBodyHtml = m.TextBody == null };
                MailboxAddress from = m.From.Mailboxes.FirstOrDefault();
                if (from != null)
                    msg.From = new MailAddress(from.Address, from.Name);
                foreach (MailboxAddress to in m.To.Mailboxes)
                    msg.To.Add(new MailAddress(to.Address, to.Name));
                list.Add(msg);
            }
            return list;
        }

        private IMailFolder Open(string mailbox)
        {
            IMailFolder folder = client.GetFolder(mailbox);
            if (!folder.IsOpen || folder.Access != FolderAccess.ReadWrite)
                folder.Open(FolderAccess.ReadWrite);
            return folder;
        }

        public void Dispose()
        {
            if (client.IsConnected)
                client.Disconnect(true);
            client.Dispose();
        }
    }
}
