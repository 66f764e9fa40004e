namespace Material.Data
{
    /// <summary>
    /// 与编辑器交互的消息类型（UiFunctions.SendMessage 的前 4 个字节）
    /// </summary>
    public enum InteractType
    {
        /// <summary>素材已保存，通知编辑器刷新引用</summary>
        UpdateLink
    }
}
