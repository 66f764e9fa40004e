namespace TitleTool
{
    /// <summary>
    /// 容纳图层的容器
    /// </summary>
    public interface IItems<T>
    {
    }
}
