using System.Collections.Generic;

namespace ValraNia.Models
{
    #region 应用列表查询条件
    /// <summary>
    /// 我的应用列表查询条件
    /// </summary>
    public class ApplicationListModel
    {
        /// <summary>
        /// 应用名称
        /// </summary>
        public string appName { get; set; } = string.Empty;

        /// <summary>
        /// 第几页
        /// </summary>
        public int pageNo { get; set; } = 1;

        /// <summary>
        /// 每页条数
        /// </summary>
        public int pageSize { get; set; } = 15;

        /// <summary>
        /// 获取类型: 0：所有， 1：已上架，2：已下架，3：测试中
        /// </summary>
        public int type { get; set; } = 0;

        /// <summary>
        /// 0 我的应用 1 官方模板  2 企业应用 （企业应用需传type为0或1）
        /// </summary>
        public int appType { get; set; } = 0;
    }
    #endregion

    /// <summary>
    /// 应用model类
    /// </summary>
    public class ApplicationModel
    {
        /// <summary>
        /// 应用编号
        /// </summary>
        public string appId { get; set; }
        /// <summary>
        /// 应用名称
        /// </summary>
        public string appName { get; set; }
        /// <summary>
        /// 订阅编码
        /// </summary>
        public string orderCode { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 应用图标
        /// </summary>
        public string icon { get; set; }
        /// <summary>
        /// 概要
        /// </summary>
        public string commit { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createTime { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public string modifyTime { get; set; }
        /// <summary>
        /// 发布状态
        /// </summary>
        public string publishStatus { get; set; }
        /// <summary>
        /// 发布时间
        /// </summary>
        public string publishTime { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 作者
        /// </summary>
        public string author { get; set; }
        /// <summary>
        /// 说明文档
        /// </summary>
        public string instruction { get; set; }
        /// <summary>
        /// 应用id
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 版本编号
        /// </summary>
        public int versionNum { get; set; }
        /// <summary>
        /// 应用类型 0 企业应用 1 市场应用
        /// </summary>
        public string appType { get; set; } = "0";
        /// <summary>
        /// 订阅序列list
        /// </summary>
        public List<InstalledOrderModel> installedOrderList { get; set; } = new List<InstalledOrderModel>();
        /// <summary>
        /// 代码json
        /// </summary>
        public FlowParentModel flow { get; set; }
        /// <summary>
        /// 元素库json
        /// </summary>
        public string selectors { get; set; }
        /// <summary>
        /// 输入配置json
        /// </summary>
        public string inputs { get; set; }
        /// <summary>
        /// 发布资源库集合
        /// </summary>
        public List<ResourceModel> resources { get; set; } = new List<ResourceModel>();
        /// <summary>
        /// 应用状态 用于客户端展示 0 未安装 1 未发布 2 订阅期内 3 订阅已过期  ...
        /// </summary>
        public string runStatus { get; set; } = "0";

        /// <summary>
        /// 是否是企业应用 0 否 1 是
        /// </summary>
        public int enterpriseApp { get; set; }
    }

    /// <summary>
    /// 当前订阅应用信息
    /// </summary>
    public class InstalledOrderModel
    {
        /// <summary>
        /// 应用名称
        /// </summary>
        public string appName { get; set; }
        /// <summary>
        /// 订阅编号
        /// </summary>
        public string orderCode { get; set; }
        /// <summary>
        /// 应用编号
        /// </summary>
        public string appId { get; set; }
        /// <summary>
        /// 应用版本
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 应用版本号
        /// </summary>
        public int versionNum { get; set; }
        /// <summary>
        /// 最新版本
        /// </summary>
        public string latestVersion { get; set; }

        /// <summary>
        /// 源数据标志，查询到本地json文件中此值为空或为0，查询数据库值为1
        /// </summary>
        public string commit { get; set; }
        /// <summary>
        /// 最新版本编号
        /// </summary>
        public int latestVersionNum { get; set; }

        /// <summary>
        /// 最新自定义版本
        /// </summary>
        public string latestCustomVersion { get; set; }

        /// <summary>
        /// 订阅业务
        /// </summary>
        public List<OrderModel> orderList { get; set; } = new List<OrderModel>();
    }

    /// <summary>
    /// 已更新资源model
    /// </summary>
    public class ResourceModel
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string fileName { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public double fileSize { get; set; }
    }
}
