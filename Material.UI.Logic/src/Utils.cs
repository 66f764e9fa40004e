global using ItemEx = DataStructure.itemEx;

namespace Material.UI
{
    /// <summary>
    /// 界面公用方法
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// 界面文字的字体名
        /// </summary>
        public static string GetFontname()
        {
            return Logic.Properties.Resources.FontName;
        }
    }
}

// Imported by GoodShow.cs and ThirdCategory.cs; neither holds anything that the files use.
namespace Material.Utils { }
namespace Material.Data.ApiResult { }
