// Stand-in for the product's hidden-string table of Material.UI.Search (StringTable.StringTable).
// It holds no strings: every lookup gives an empty string. What depends on those strings is named in the README.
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
