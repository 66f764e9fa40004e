/*
 * Names the image effects that can be chosen, with None meaning no effect.
 */
namespace TitleTool
{
    /// <summary>
    /// 图像效果
    /// </summary>
    public enum ImageEffectEnum
    {
        None,
        Cameo,
        Negative,
        Soften,
        Sharpen,
        Atomize,
        Sun,
        DarkWhite,
        Flip
    }
}
