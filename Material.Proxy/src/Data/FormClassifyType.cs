/*
 * Names category codes for each history display mode. FullFrame and TextPath are the same "half"
 * value, so comparing against either matches the same categories.
 */
namespace Material.Data
{
    /// <summary>
    /// 历史记录里按分类类型代码（Category.CateName）区分显示方式：
    /// Text/QrCode 背景类，FullFrame/TextPath 立绘（half），Music/BackMusic 音效与背景音乐。
    /// </summary>
    public static class FormClassifyType
    {
        public const string Text = "background";
        public const string QrCode = "oui";
        public const string FullFrame = "half";
        public const string TextPath = "half";
        public const string Music = "se";
        public const string BackMusic = "bgm";
    }
}
