using System;
namespace ValraNia.Models
{
    /// <summary>
    /// 监听任务返回类
    /// </summary>
    public class TaskMonitorModel
    {
        /// <summary>
        /// 惟一标识
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 企业运营者Id
        /// </summary>
        public int operatorId { get; set; }
        /// <summary>
        /// 应用id
        /// </summary>
        public string appId { get; set; }
        /// <summary>
        /// 邮箱地址的授权码
        /// </summary>
        public string authorizationCode { get; set; }
        /// <summary>
        /// 邮箱服务器
        /// </summary>
        public string emailServer { get; set; }
        /// <summary>
        /// POP3/SMTP服务器端口
        /// </summary>
        public string port { get; set; }
        /// <summary>
        /// 接收邮箱
        /// </summary>
        public string receiveEmail { get; set; }
        /// <summary>
        /// 发送邮箱
        /// </summary>
        public string sendEmail { get; set; }
        /// <summary>
        /// 发送方式 email 邮件    weixin 微信   qq qq
        /// </summary>
        public string sendType { get; set; }
        /// <summary>
        /// pop3/smtp 服务器
        /// </summary>
        public string smtp { get; set; }
        /// <summary>
        /// SSL状态 开启true 未开启false
        /// </summary>
        public string sslStatus { get; set; }
        /// <summary>
        /// 启动状态 开启true 未开启false
        /// </summary>
        public string startStatus { get; set; }
        /// <summary>
        /// 监听方式                   email 邮件    weixin 微信   qq qq
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public System.Object gmtCreate { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public System.Object gmtModify { get; set; }
    }

}
