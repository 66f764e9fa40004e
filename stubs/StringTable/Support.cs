// Stand-in for the product's hidden-string table (Support.StringTable, Material.Proxy). It holds no strings:
// every lookup gives an empty string. What depends on those strings is named in the README.
namespace Support
{
    internal static class StringTable
    {
        public static string Get(int index)
        {
            return string.Empty;
        }
    }
}
