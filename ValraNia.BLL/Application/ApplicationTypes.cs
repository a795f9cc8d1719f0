namespace ValraNia.BLL.Application
{
    /// <summary>
    /// 应用类型（0：应用，1：订单）
    /// </summary>
    public enum AppType { application = 0, order = 1 }

    /// <summary>
    /// 资源操作类型
    /// </summary>
    public enum ActionResourceType { add, delete, rename }

    /// <summary>
    /// 流程订阅开关（默认 "0" 为关）
    /// </summary>
    public enum OrderSwitchType { execute = 1 }

    /// <summary>
    /// IBot 消息类型（1：响应）
    /// </summary>
    public enum TransmitType { response = 1 }

    /// <summary>
    /// 发布状态
    /// </summary>
    public static class PublishStatus
    {
        public const string unpublished = "0";
        public const string published = "1";
    }
}
