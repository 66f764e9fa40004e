// Stand-in for the product's hidden-string table of Material.UI.Search (012, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9).
// It holds no strings: every lookup gives an empty string. What depends on those strings is named in the README.
namespace btFy13pd5uf4WC4h18
{
    internal static class kgbOBx7BanbFa22Hp9
    {
        public static string ol99ukmDA(int index)
        {
            return string.Empty;
        }
    }
}
