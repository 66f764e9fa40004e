namespace TitleTool.Properties
{
    /// <summary>
    /// 强类型资源类（Properties/Resources.resx）
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("TitleTool.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap back_open
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("back_open"); }
        }
    }
}
