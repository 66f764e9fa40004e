// Stand-in for the product's hidden strings of Material.UI.Logic: the table StringTable.StringTable and the
// resources Properties.Resources.CDN*. It holds no strings: every lookup gives an empty string. What depends on
// those strings is named in the README.
namespace StringTable
{
    internal static class StringTable
    {
        public static string Get(int index)
        {
            return string.Empty;
        }
    }
}

namespace Material.UI.Logic.Properties
{
    internal partial class Resources
    {
        internal static string CDN156 { get { return string.Empty; } }
        internal static string CDN298 { get { return string.Empty; } }
        internal static string CDN510 { get { return string.Empty; } }
        internal static string CDN518 { get { return string.Empty; } }
        internal static string CDN542 { get { return string.Empty; } }
        internal static string CDN552 { get { return string.Empty; } }
        internal static string CDN588 { get { return string.Empty; } }
        internal static string CDN760 { get { return string.Empty; } }
        internal static string CDN770 { get { return string.Empty; } }
        internal static string CDN2102 { get { return string.Empty; } }
        internal static string CDN2112 { get { return string.Empty; } }
        internal static string CDN2242 { get { return string.Empty; } }
        internal static string CDN2280 { get { return string.Empty; } }
    }
}
