using System;
using System.Data;
namespace ValraNia.Models
{
    /// <summary>
    /// 消息传递参数
    /// </summary>
    public struct MsgParams
    {
        /// <summary>
        /// 服务地址
        /// </summary>
        public string url;
        /// <summary>
        /// id
        /// </summary>
        public string id;
        /// <summary>
        /// 项目包名
        /// </summary>
        public string project;
        /// <summary>
        /// 流程名称
        /// </summary>
        public string flow;
        /// <summary>
        /// 内容
        /// </summary>
        public string content;
        /// <summary>
        /// 原始名称
        /// </summary>
        public string oldName;
        /// <summary>
        /// 当前行号
        /// </summary>
        public string stepNo;
        /// <summary>
        /// 当前页
        /// </summary>
        public int currentPage;
        /// <summary>
        /// 分页数
        /// </summary>
        public int pageNum;
        /// <summary>
        /// 数据
        /// </summary>
        public DataTable dataTable;
        /// <summary>
        /// 处理事件
        /// </summary>
        public Action action;
        /// <summary>
        /// Byte-array twin of the string fields above; as a struct copy, this nests by value while
        /// its arrays are shared references.
        /// </summary>
        public ByteParams bParam;
    }

    /// <summary>
    /// 字节类型的参数
    /// </summary>
    public struct ByteParams
    {
        /// <summary>
        /// 服务地址
        /// </summary>
        public byte[] url;
        /// <summary>
        /// id
        /// </summary>
        public byte[] id;
        /// <summary>
        /// 项目包名
        /// </summary>
        public byte[] project;
        /// <summary>
        /// 流程名称
        /// </summary>
        public byte[] flow;
        /// <summary>
        /// Content as raw bytes, matching the content string field of MsgParams.
        /// </summary>
        public byte[] content;
        /// <summary>
        /// 原始名称
        /// </summary>
        public byte[] oldName;
        /// <summary>
        /// 当前行号
        /// </summary>
        public byte[] stepNo;
    }
}
