namespace TitleTool
{
    /// <summary>
    /// 图层类型
    /// </summary>
    public enum ItemContainerType
    {
        Default,
        BackgroundImg,
        ButtonImg,
        HalfImg,
        TextImg,
        logoImg,
        /// <summary>
        /// The editor's name for the background layer.
        /// </summary>
        Bg = BackgroundImg
    }
}
