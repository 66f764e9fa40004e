namespace TitleTool
{
    /// <summary>
    /// 字体应用范围
    /// </summary>
    public enum AplyType
    {
        aplyOnly,
        aplyGroup,
        aplyAll,
        /// <summary>
        /// The main form's name for applying to the selected character only.
        /// </summary>
        aplySelect = aplyOnly
    }
}
