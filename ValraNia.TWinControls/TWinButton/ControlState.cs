namespace ValraNia.TWinControls.TWinButton
{
    /// <summary>
    /// 按钮状态
    /// </summary>
    public enum ControlState
    {
        Normal,
        Hover
    }
}
